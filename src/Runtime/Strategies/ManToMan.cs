/*
 * Uses the base class's position-based pairing by sorted stats and reports no events; its undo
 * adds nothing beyond the base clearing.
 */
using System.Collections.Generic;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime.Strategies
{
    public class ManToMan : RStrategy
    {
        public ManToMan() { }
        
        public override List<EventData> AssignMatchups(GameState gameState)
        {
            AssignStandardMatchups(gameState);
            return new List<EventData>();
        }

        protected override List<EventData> UndoInternal(GameState gameState)
        {
            return new List<EventData>();
        }
    }
}
