using System;

namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// Deck of action cards.
    /// </summary>
    [Serializable]
    public class ActionCardDeck : CardDeck<ActionCardInstance, ActionCard>
    {
    }
}
