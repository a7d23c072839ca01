/*
 * Benches a court card and swaps in a replacement from the owner's deck. First it strips every
 * attached runtime ability and gathers their removal effects into a PlayerAboutToBeBenched event.
 * It raises that event, empties the card's court slot, returns the card to its owner's deck and
 * raises a court-to-deck location change. It then takes the first deck card with the same Position
 * into the slot and raises a deck-to-court change. The result is a single PlayerBenched effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;

namespace OBDALIA.DorraVio.Runtime.Abilities
{
    public class Bench : RAbility
    {
        public override int GetPossessionLifetime(GameState gameState)
        {
            return 1;
        }

        public override List<AbilityEffect> OnActivateAbility(GameState gameState, RPlayerCardInstance target)
        {
            PlayerAboutToBeBenched aboutEvent = new PlayerAboutToBeBenched();
            aboutEvent.RPlayerCardInstanceId = target.Id;
            // The attached abilities are copied with ToList so that RemoveAbility can change the
            // card's collection while the loop runs. The same copy is later handed to
            // PlayerBenched as the list of removed abilities.
            List<RAbility> abilities = target.AttachedRuntimeAbilities.ToList<RAbility>();
            foreach (RAbility ra in abilities)
            {
                List<AbilityEffect> list = target.RemoveAbility(gameState, ra);
                // A null result from RemoveAbility contributes nothing to the event.
                if (list != null)
                {
                    aboutEvent.DebuffEffects.AddRange(list);                 
                }
            }
            // The collected debuff effects are sorted in place with AbilityEffect.SortBySource
            // before listeners see them.
            aboutEvent.DebuffEffects.Sort(AbilityEffect.SortBySource);

            // This event is raised while the card is still in its slot, before any location change
            // is made.
            GameEngine.OnEngineEvent(gameState, aboutEvent);

            CourtSlot courtSlot = gameState.Court.GetSlotForPlayerCardInstance(target);
            courtSlot.PlayerCard = null;
            target.Player.PlayerDeck.AddCardInstance(target);

            PlayerCardLocationChanged locEvent = new PlayerCardLocationChanged();
            locEvent.RCardInstanceId = target.Id;
            locEvent.PreviousLocation = CardLocation.COURT;
            // The slot index is read here from the slot the card just left. The same slot object
            // later receives the replacement, so both location events carry the same index.
            locEvent.PreviousSlotIndex = courtSlot.Index;
            locEvent.NewLocation = CardLocation.DECK;

            GameEngine.OnEngineEvent(gameState, locEvent);

            Position pos = target.Position;
            // The replacement is the first deck item whose Position equals the benched card's
            // Position. This is null if no deck item matches.
            RPlayerCardInstance newPlayerCard = target.Player.PlayerDeck.Items.FirstOrDefault(x => x.Position == pos);
            // The slot is filled and the deck-to-court event is raised only when TakeCardInstance
            // reports success. Otherwise the slot stays null.
            if (target.Player.PlayerDeck.TakeCardInstance(newPlayerCard))
            {
                courtSlot.PlayerCard = newPlayerCard;
                PlayerCardLocationChanged locEvent2 = new PlayerCardLocationChanged();
                locEvent2.RCardInstanceId = newPlayerCard.Id;
                locEvent2.PreviousLocation = CardLocation.DECK;
                locEvent2.NewLocation = CardLocation.COURT;
                locEvent2.NewSlotIndex = courtSlot.Index;
                GameEngine.OnEngineEvent(gameState, locEvent2);
            }

            List<AbilityEffect> effects = new List<AbilityEffect>();
            effects.Add(new PlayerBenched(this, target, newPlayerCard, abilities));
            return effects;
        }

        public override List<AbilityEffect> OnRemoveAbility(GameState gameState, RPlayerCardInstance target)
        {
            return null;
        }

        /// <summary>
        /// Returns null, so benching produces no undo effects.
        /// </summary>
        public override List<AbilityEffect> OnUndoAbility(GameState gameState, RPlayerCardInstance target, List<AbilityEffect> originalEffects)
        {
            return null;
        }
    }

}
