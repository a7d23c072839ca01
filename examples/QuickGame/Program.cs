/*
 * Sets up two players with the same decks, loads them into a game state and runs the engine until
 * the phase is END. Each pass of the loop builds one batch of actions for the current phase. The
 * attacker plays its first action card in FACEOFF_CARDS, and the defender or the attacker sends
 * the next meter result in the defense or offense phase. Every actionable player then asks to
 * advance, and the engine reports the resulting events to a receiver that prints each one by
 * reflection. An engine error ends the run with exit code 1; otherwise the quarter, the scores and
 * the winner are printed and 0 is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Cards;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Services;

namespace QuickGame
{
    /// <summary>
    /// Plays one whole game, doing only the caller's part: two players' decks, the actions each
    /// phase asks for, and a receiver that prints every event the engine answers with.
    /// Usage: dotnet run --project examples/QuickGame [-- METER_HIT ...] (MISS, NORMAL or BONUS).
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Catalogue ids: NewPlayer turns each id into one card instance, so both sides get
        /// identical decks.
        /// </summary>
        private static readonly string[] PLAYER_CARD_IDS = { "pc-f01", "pc-f02", "pc-f03", "pc-f04", "pc-f05", "pc-f06", "pc-g01", "pc-g02", "pc-g03", "pc-g04" };
        private static readonly string[] ACTION_CARD_IDS = { "ac-o01", "ac-o02", "ac-o03", "ac-d01", "ac-d02", "ac-p01", "ac-p02" };
        /// <summary>
        /// Used only when no arguments are given; the loop cycles through it by index modulo its
        /// length.
        /// </summary>
        private static readonly MeterHit[] DEFAULT_METER_HITS = { MeterHit.NORMAL, MeterHit.MISS, MeterHit.BONUS, MeterHit.MISS, MeterHit.NORMAL, MeterHit.BONUS, MeterHit.MISS };

        public static int Main(string[] args)
        {
            // The card service is registered before any player, state or engine is built.
            Services.Initialize(new ServerCardService());

            RGamePlayer one = new RGamePlayer();
            one.Load(NewPlayer("Home"));
            RGamePlayer two = new RGamePlayer();
            two.Load(NewPlayer("Away"));

            GameState state = new GameState();
            state.Load("quick-game", one, two);
            GameEngine engine = new GameEngine(state, new GameEngineDirectives());
            PrintingReceiver receiver = new PrintingReceiver();

            // The meter results are taken in turn from the command line, else from a fixed pattern.
            MeterHit[] meterHits = args.Length > 0 ? args.Select(x => Enum.Parse<MeterHit>(x, true)).ToArray() : DEFAULT_METER_HITS;
            // One counter shared by both meter phases. With the seven default hits, the eighth
            // request wraps to index 0 again. Arguments are parsed ignoring case, so "miss" works,
            // and an unknown name makes Enum.Parse throw.
            int nextHit = 0;

            while (state.Phase != GamePhase.END)
            {
                // The attacker is whichever player MatchupAssignerRGamePlayerId names; the
                // defender is the other of the two players.
                RGamePlayer attacker = state.GetGamePlayerById(state.MatchupAssignerRGamePlayerId);
                RGamePlayer defender = state.Players.FirstOrDefault(x => x != attacker);
                List<MELTANIAPlayerAction> actions = new List<MELTANIAPlayerAction>();

                // When the attacker's action hand is empty, no card is played and only the advance
                // requests go out.
                if (state.Phase == GamePhase.FACEOFF_CARDS && attacker.ActionHand.Items.Count > 0)
                {
                    // The first card in hand is played for the faceoff index the state is on now.
                    actions.Add(new PlayActionCard(attacker.ActionHand.Items[0].Id, state.FaceoffIndex) { RGamePlayerId = attacker.Id });
                }
                else if (state.Phase == GamePhase.FACEOFF_DEFENSE)
                {
                    actions.Add(new PlayerHitDefenseMeter() { RGamePlayerId = defender.Id, Meter = meterHits[nextHit++ % meterHits.Length] });
                }
                else if (state.Phase == GamePhase.FACEOFF_OFFENSE)
                {
                    actions.Add(new PlayerHitOffenseMeter() { RGamePlayerId = attacker.Id, Meter = meterHits[nextHit++ % meterHits.Length] });
                }

                // Each player the state lists as actionable asks to leave the phase seen now. The
                // list is copied before use.
                foreach (RGamePlayer player in state.ActionablePlayers.ToList())
                {
                    actions.Add(new AdvanceToNextPhase(player.Id) { Phase = state.Phase });
                }

                // The whole batch goes in one call, and the events come back through the receiver.
                engine.ProcessActions(actions, receiver);
                // On an engine error, the message is printed and the run stops with a nonzero exit
                // code.
                if (engine.HasError)
                {
                    Console.WriteLine("Error: " + engine.Error);
                    return 1;
                }
            }

            Console.WriteLine("Quarter " + state.Quarter + ": " + one.GamePlayer.Name + " " + one.Score + ", " + two.GamePlayer.Name + " " + two.Score);
            Console.WriteLine("Winner: " + state.GetGamePlayerById(state.WinnerRGamePlayerId).GamePlayer.Name);
            return 0;
        }

        /// <summary>
        /// Gives the profile one player deck and one action deck. Each card instance gets a fresh
        /// Guid id and a CardIds array holding one catalogue id.
        /// </summary>
        private static GamePlayer NewPlayer(string name)
        {
            GamePlayer player = GamePlayer.New();
            player.Name = name;
            PlayerCardDeck playerDeck = new PlayerCardDeck() { Id = Guid.NewGuid().ToString(), Name = name + " starters" };
            playerDeck.Load(PLAYER_CARD_IDS.Select(x => new PlayerCardInstance() { Id = Guid.NewGuid().ToString(), CardIds = new[] { x } }).ToList());
            player.AddPlayerDeck(playerDeck);
            ActionCardDeck actionDeck = new ActionCardDeck() { Id = Guid.NewGuid().ToString(), Name = name + " plays" };
            actionDeck.Load(ACTION_CARD_IDS.Select(x => new ActionCardInstance() { Id = Guid.NewGuid().ToString(), CardIds = new[] { x } }).ToList());
            player.AddActionDeck(actionDeck);
            return player;
        }

        /// <summary>
        /// Prints each event's type and its values.
        /// </summary>
        private class PrintingReceiver : IEngineEventReceivable
        {
            /// <summary>
            /// Writes the event's type name followed by name=value for each of its public
            /// properties.
            /// </summary>
            public void OnEngineEvent(EventData evtData)
            {
                IEnumerable<string> values = evtData.GetType().GetProperties().Select(x => x.Name + "=" + Show(x.GetValue(evtData)));
                Console.WriteLine(evtData.GetType().Name + " " + string.Join(", ", values));
            }

            public int GetMillisecondsToSleep()
            {
                // Returning 0 means no pause between events.
                return 0;
            }

            /// <summary>
            /// A string is IEnumerable, so it is excluded here to print whole. Items in a list
            /// print as themselves if they are strings, or by their type name otherwise. Null
            /// prints as "null".
            /// </summary>
            private static string Show(object value)
            {
                // Lists show their items, and effects by their type.
                if (value is IEnumerable items && !(value is string))
                {
                    return "[" + string.Join(" ", items.Cast<object>().Select(x => x is string ? x : x.GetType().Name)) + "]";
                }
                return value == null ? "null" : value.ToString();
            }
        }
    }
}
