/*
 * Serializable data model for an ability: a class name, a targeted flag, and metadata that the
 * constructor creates so it is never null initially.
 */
using System;
using OBDALIA.CCGEngine.Models;
using OBDALIA.CCGEngine.Runtime;

namespace OBDALIA.DorraVio.Models
{
    [Serializable]
    public class Ability : DataModel
    {
        public string ClassName { get; set; }
        public Metadata Metadata { get; set; }
        public bool Targeted { get; set; }

        public Ability()
        {
            Metadata = new Metadata();
        }
    }
}
