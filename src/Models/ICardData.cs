namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// Masks common elements of a card.
    /// </summary>
    public interface ICardData
    {
        /// <summary>
        /// Common card fields shared by player and action cards.
        /// </summary>
        string Name { get; }
        string Description { get; }
        string Media { get; }
        int Cost { get; }
        int Rarity { get; }
        Ability[] Abilities { get; }
        CardSet Set { get; }
        string SetId { get; }
    }
}
