using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Services
{
    /// <summary>
    /// Service for retrieving cards
    /// </summary>
    public interface  ICardService<TCard> where TCard : Card
    {
        /// <summary>
        /// Gets a card for a particular cardId
        /// </summary>
        TCardInheritor GetCard<TCardInheritor>(string cardId) where TCardInheritor : TCard, new();
    }
}
