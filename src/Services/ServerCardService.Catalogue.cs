using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Services
{
    /// <summary>
    /// The card catalogue: Cards.json, shipped inside the library, keyed by card id.
    /// </summary>
    public partial class ServerCardService
    {
        private const string CATALOGUE_RESOURCE = "OBDALIA.DorraVio.Services.Cards.json";

        private static readonly JsonSerializerOptions s_jsonOptions = new JsonSerializerOptions()
        {
            Converters = { new JsonStringEnumConverter() }
        };

        private static Dictionary<string, JsonElement> s_catalogue;

        /// <summary>
        /// Gives a new card filled from the catalogue entry, or null for an id the catalogue lacks.
        /// </summary>
        public override TCardInheritor GetCard<TCardInheritor>(string cardId)
        {
            JsonElement entry;
            if (!GetCatalogue().TryGetValue(cardId, out entry))
            {
                return null;
            }

            TCardInheritor card = entry.Deserialize<TCardInheritor>(s_jsonOptions);
            card.Id = cardId;
            return card;
        }

        private static Dictionary<string, JsonElement> GetCatalogue()
        {
            if (s_catalogue == null)
            {
                using (Stream stream = typeof(ServerCardService).Assembly.GetManifestResourceStream(CATALOGUE_RESOURCE))
                {
                    s_catalogue = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(stream);
                }
            }
            return s_catalogue;
        }
    }
}
