using OBDALIA.CCGEngine.Models;
using OBDALIA.Utils;

namespace OBDALIA.DorraVio.Models
{
    /// <summary>
    /// MELTANIA team.
    /// </summary>
    public class Team : DataModel
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the full name.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Gets or sets the city name.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the state name.
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the abbreviation.
        /// </summary>
        public string Abbreviation { get; set; }

        /// <summary>
        /// Gets or sets the conference.
        /// </summary>
        public Conference Conference { get; set; }

        /// <summary>
        /// Gets or sets the colors.
        /// </summary>
        public Color[] Colors { get; set; }
    }
}
