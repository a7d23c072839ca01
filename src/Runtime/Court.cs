/*
 * Tracks the court slots that each of two runtime players can fill with player cards, keyed by
 * player Id. The two-player constructor builds five indexed slots for each side, and later calls
 * look up a side by Id and read or set the card in a slot. Index checks differ by method:
 * GetSlotAtIndex and AssignPlayerToSlot throw for indexes outside 0 to 4, while GetPlayerAtSlot
 * and HasPlayerAtSlot return null or false.
 */
namespace OBDALIA.DorraVio.Runtime {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using OBDALIA.CCGEngine.Runtime;

    [Serializable]
    public class Court {
        public const int NUM_SLOTS = 5;

        private Dictionary<string, CourtSlot[]> _slotsByPlayer;
        public Dictionary<string, CourtSlot[]> _slots {
            get { return _slotsByPlayer; }
            set { _slotsByPlayer = value; }
        }

        public Court() { }

        public Court(RGamePlayer playerOne, RGamePlayer playerTwo) {
            _slots = new Dictionary<string, CourtSlot[]>();
            _slots[playerOne.Id] = new CourtSlot[Court.NUM_SLOTS];
            _slots[playerTwo.Id] = new CourtSlot[Court.NUM_SLOTS];

            for(int i = 0; i < NUM_SLOTS; ++i) {
                _slots[playerOne.Id][i] = new CourtSlot(){Index = i};
                _slots[playerTwo.Id][i] = new CourtSlot(){Index = i};
            }
        }

        /// <summary>
        /// Scans only the card owner's side and matches by card Id, returning null when that card
        /// is not on the court.
        /// </summary>
        public CourtSlot GetSlotForPlayerCardInstance(RPlayerCardInstance playerCard) {
            foreach(var slot in _slots[playerCard.Player.Id]) {
                if(slot.PlayerCard != null && slot.PlayerCard.Id == playerCard.Id) {
                    return slot;
                }
            }
            return null;
        }

        public CourtSlot GetSlotById(string id) {
            foreach(var slots in _slots.Values) {
                foreach(var slot in slots) {
                    if(slot.Id == id) return slot;
                }
            }
            return null;
        }

        public CourtSlot GetSlotAtIndex(RGamePlayer owner, int slotIndex) {
            if(slotIndex < 0 || slotIndex > NUM_SLOTS - 1) {
                throw new IndexOutOfRangeException("Attempting to access a slot that is out of range ["+slotIndex+"]");
            }
            // An owner whose Id was not passed to the constructor makes the dictionary indexer
            // throw KeyNotFoundException.
            return _slots[owner.Id][slotIndex];
        }

        public CourtSlot[] GetSlotsForPlayer(RGamePlayer owner) {
            // ToArray returns a new array, so callers cannot rearrange the court's slots, but the
            // CourtSlot objects inside it are shared.
            return _slots[owner.Id].ToArray();
        }

        public void AssignPlayerToSlot(RPlayerCardInstance player, int slotIndex) {
            if(slotIndex < 0 || slotIndex > NUM_SLOTS - 1) {
                throw new IndexOutOfRangeException("Attempting to assign a player to a slot that is out of range ["+slotIndex+"]");
            }
            // The side is taken from the card's own Player, and any card already in that slot is
            // overwritten.
            _slots[player.Player.Id][slotIndex].PlayerCard = player;
        }

        public RPlayerCardInstance GetPlayerAtSlot(RGamePlayer owner, int slotIndex) {
            if(slotIndex < 0 || slotIndex > NUM_SLOTS - 1) return null;
            return _slots[owner.Id][slotIndex].PlayerCard;
        }
        public bool HasPlayerAtSlot(RGamePlayer owner, int slotIndex) {
            return slotIndex >= 0 && slotIndex < NUM_SLOTS && _slots[owner.Id][slotIndex].PlayerCard != null;
        }
    }
}
