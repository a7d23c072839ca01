using System;

namespace OBDALIA.CCGEngine.Models
{
    /// <summary>
    /// Base of every stored model: anything saved with a player or a catalogue has an Id.
    /// </summary>
    [Serializable]
    public abstract class DataModel
    {
        public string Id { get; set; }
    }
}
