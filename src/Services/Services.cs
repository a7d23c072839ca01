/*
 * Static holder for the card service: Cards returns null until Initialize stores one, and a later
 * Initialize replaces it.
 */
namespace OBDALIA.DorraVio.Services
{
    public static class Services
    {
        public static void Initialize(BaseCardService cardsService)
        {
            _cardsService = cardsService;
        }
        private static BaseCardService _cardsService;
        public static BaseCardService Cards { get { return _cardsService; } }
    }
}
