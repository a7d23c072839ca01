/*
 * Base for card abilities bound to one card instance that work out which player cards an effect
 * reaches. Load must run first: it stores the card id and the Ability and reads the target kind
 * and random flag from metadata. GetTargets turns Target into court cards relative to a given
 * card, drops nulls, applies a position filter and may keep one at random. Subclasses produce
 * effects in OnActivateAbility and OnRemoveAbility, and undo falls back to removal. IsPlayerCard
 * decides whether the owning card is looked up as a player card or an action card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Events.Abilities;
using OBDALIA.DorraVio.Events.Cards;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Services;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public abstract class RAbility : Entity
    {
        /// <summary>
        /// Id of the card that owns the ability; IsPlayerCard decides which collection
        /// GetOurGamePlayer searches for it.
        /// </summary>
        public string RCardInstanceId { get; set; }
        public bool IsPlayerCard { get; set; }
        public AbilityTarget Target { get; set; }
        public bool PickRandomFromTargets { get; set; }
        public Ability _ability { get; set; }

        public abstract List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target);
        public abstract List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target);

        /// <summary>
        /// A missing or unparsable target falls back to SELF, not the first enum value GetMetadata
        /// leaves behind. Random selection turns on only when the value is exactly 1.
        /// </summary>
        public virtual void Load(string rCardInstanceId, Ability ability, bool isPlayerCard)
        {
            RCardInstanceId = rCardInstanceId;
            _ability = ability;
            IsPlayerCard = isPlayerCard;

            AbilityTarget abilityTarget;
            if (_ability.Metadata.GetMetadata<AbilityTarget>("target", out abilityTarget))
                Target = abilityTarget;
            else
                Target = AbilityTarget.SELF;

            // pick random
            int randomParameter;
            if (_ability.Metadata.GetMetadata("random", out randomParameter))
                PickRandomFromTargets = randomParameter == 1;
            else
                PickRandomFromTargets = false;

        }

        /// <summary>
        /// The base version ignores gameState and returns the stored "possessions" int unchanged.
        /// </summary>
        public virtual int GetPossessionLifetime(GameState gameState)
        {
            int possessionsLifetime;
            if (_ability.Metadata.GetMetadata("possessions", out possessionsLifetime))
                return possessionsLifetime;
            else
                return -1; // never remove on possession
        }

        /// <summary>
        /// Subclasses can override this to use originalEffects; the base ignores them and returns
        /// whatever OnRemoveAbility produces.
        /// </summary>
        public virtual List<AbilityEffect> OnUndoAbility(GameState gameState, RPlayerCardInstance target, List<AbilityEffect> originalEffects)
        {
            // remove the ability by default
            return OnRemoveAbility(gameState, target);
        }

        /// <summary>
        /// Targets are found relative to rPlayerCardInstanceId, which may differ from the owning
        /// card, while the team comes from the owner through GetOurGamePlayer.
        /// </summary>
        public virtual List<RPlayerCardInstance> GetTargets(GameState gameState, string rPlayerCardInstanceId)
        {
            List<RPlayerCardInstance> targets = new List<RPlayerCardInstance>();
            var self = gameState.GetRPlayerCardInstanceById(rPlayerCardInstanceId);

            switch (Target)
            {
                case AbilityTarget.SELF:
                    // self may be null here; the null filter below drops it and leaves an empty
                    // list.
                    targets.Add(self);
                    break;

                case AbilityTarget.LEFT:
                    targets.Add(GetNeighborToLeft(gameState, rPlayerCardInstanceId));
                    break;

                case AbilityTarget.RIGHT:
                    targets.Add(GetNeighborToRight(gameState, rPlayerCardInstanceId));
                    break;

                // Yields the single card matched against self, and nothing when self is not found.
                case AbilityTarget.OPPONENT:
                    // get who I'm going up against
                    if (self != null)
                        targets.Add(gameState.GetMatchupForPlayer(self));
                    break;

                // Includes every occupied slot on the owner's side, the source card included;
                // empty slots add nulls that the filter below removes.
                case AbilityTarget.TEAM:
                    // get our entire team
                    var ourPlayer = GetOurGamePlayer(gameState);

                    // go thru each ourPlayer slot & add each card
                    for (int i = 0; i < Court.NUM_SLOTS; i++)
                    {
                        var courtSlot = gameState.Court.GetSlotAtIndex(ourPlayer, i);
                        targets.Add(courtSlot.PlayerCard);
                    }
                    break;

                // Skips empty slots and the source, compared by Id; if self is not found, nobody
                // is excluded.
                case AbilityTarget.TEAMMATES:
                    // get our entire team
                    var ourPlayerMates = GetOurGamePlayer(gameState);

                    // go thru each ourPlayer slot & add each card
                    for (int i = 0; i < Court.NUM_SLOTS; i++)
                    {
                        var courtSlot = gameState.Court.GetSlotAtIndex(ourPlayerMates, i);
                        if (courtSlot.PlayerCard != null)
                        {
                            // don't include the source
                            if (self == null || courtSlot.PlayerCard.Id != self.Id)
                                targets.Add(courtSlot.PlayerCard);
                        }
                    }
                    break;

                // The opposing player is the first in Players whose Id differs from ours; with
                // none, the list stays empty.
                case AbilityTarget.OPPONENTS:
                    // get the entire defending team
                    RGamePlayer player = GetOurGamePlayer(gameState);
                    var opponent = gameState.Players.FirstOrDefault(x => x.Id != player.Id);
                    if (opponent != null)
                    {
                        // go thru each opponets slot & add the enemy team
                        for (int i = 0; i < Court.NUM_SLOTS; i++)
                        {
                            var courtSlot = gameState.Court.GetSlotAtIndex(opponent, i);
                            targets.Add(courtSlot.PlayerCard);
                        }
                    }
                    break;
            }

            // remove all the null's
            targets = targets.Where(x => x != null).ToList();

            // check for any targetting filters
            int filterForwardOnly;
            // forwards_only is checked first: when that key exists, guards_only is never read,
            // even if forwards_only is 0. For example, forwards_only=0 with guards_only=1 leaves
            // the list unfiltered; only values above 0 turn either filter on.
            if (_ability.Metadata.GetMetadata("forwards_only", out filterForwardOnly))
            {
                if (filterForwardOnly > 0)
                {
                    // remove the non-forwards
                    targets = targets.Where(x => x.Position == Position.FORWARD).ToList();
                }
            }
            else
            {
                int filterGuardsOnly;
                if (_ability.Metadata.GetMetadata("guards_only", out filterGuardsOnly))
                {
                    if (filterGuardsOnly > 0)
                        targets = targets.Where(x => x.Position == Position.GUARD).ToList();      // remove the non-guards
                }
            }

            // pick a random target?
            if (PickRandomFromTargets && targets.Count > 0)
            {
                // The seed comes from GetSeed on the ability Id, card id, game Id and quarter
                // joined into one string, not from the system clock.
                Random rnd = new Random(gameState.GetSeed(Id + RCardInstanceId + gameState.Id + gameState.Quarter.ToString()));
                // Next(count) returns an index from 0 to count - 1; the pick comes after the
                // position filter, so it only chooses among filtered cards.
                var selectedTarget = targets[rnd.Next(targets.Count)];
                List<RPlayerCardInstance> randomTargets = new List<RPlayerCardInstance>();
                randomTargets.Add(selectedTarget);
                targets = randomTargets;
            }

            return targets;

        }

        /// <summary>
        /// Finds the owning card as a player card or as an action card, as IsPlayerCard says, and
        /// returns that card's Player.
        /// </summary>
        public RGamePlayer GetOurGamePlayer(GameState gameState)
        {
            if (IsPlayerCard)
            {
                var playerCard = GetSelfAsPlayer(gameState);
                return playerCard.Player;
            }
            else
            {
                var actionCard = GetSelfAsAction(gameState);
                return actionCard.Player;
            }
        }

        public RPlayerCardInstance GetSelfAsPlayer(GameState gameState)
        {
            return gameState.GetRPlayerCardInstanceById(RCardInstanceId);
        }

        public RActionCardInstance GetSelfAsAction(GameState gameState)
        {
            return gameState.GetRActionCardInstanceById(RCardInstanceId);
        }

        /// <summary>
        /// Takes the slot of the given card but reads the neighbour from the owner's side of the
        /// court. Index 0 has no left neighbour, and index 2 gives slot 1. If no slot is found for
        /// the card, the result is null.
        /// </summary>
        public CourtSlot GetCourtSlotToLeft(GameState gameState, string rPlayerCardInstanceId)
        {
            RGamePlayer player = GetOurGamePlayer(gameState);
            var self = gameState.GetRPlayerCardInstanceById(rPlayerCardInstanceId);
            var mySlot = gameState.Court.GetSlotForPlayerCardInstance(self);
            if (mySlot != null)
            {
                int leftIndex = mySlot.Index - 1;
                if (leftIndex < 0) return null;
                return gameState.Court.GetSlotAtIndex(player, leftIndex);
            }
            return null;
        }

        /// <summary>
        /// Mirror of GetCourtSlotToLeft, using index + 1 bounded by Court.NUM_SLOTS.
        /// </summary>
        public CourtSlot GetCourtSlotToRight(GameState gameState, string rPlayerCardInstanceId)
        {
            RGamePlayer player = GetOurGamePlayer(gameState);
            var self = gameState.GetRPlayerCardInstanceById(rPlayerCardInstanceId);
            var mySlot = gameState.Court.GetSlotForPlayerCardInstance(self);
            if (mySlot != null)
            {
                int rightIndex = mySlot.Index + 1;
                // The last slot has no right neighbour.
                if (rightIndex >= Court.NUM_SLOTS) return null;
                return gameState.Court.GetSlotAtIndex(player, rightIndex);
            }
            return null;
        }

        /// <summary>
        /// Null when there is no slot to the right or that slot is empty.
        /// </summary>
        public RPlayerCardInstance GetNeighborToRight(GameState gameState, string rPlayerCardInstanceId)
        {
            var courtSlot = GetCourtSlotToRight(gameState, rPlayerCardInstanceId);
            if (courtSlot != null)
            {
                return courtSlot.PlayerCard;
            }
            return null;
        }

        /// <summary>
        /// Null when there is no slot to the left or that slot is empty.
        /// </summary>
        public RPlayerCardInstance GetNeighborToLeft(GameState gameState, string rPlayerCardInstanceId)
        {
            var courtSlot = GetCourtSlotToLeft(gameState, rPlayerCardInstanceId);
            if (courtSlot != null)
            {
                return courtSlot.PlayerCard;
            }
            return null;
        }
    }
}
