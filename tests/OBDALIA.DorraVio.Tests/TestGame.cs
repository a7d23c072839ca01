using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;
using OBDALIA.DorraVio.Events.Cards;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;
using OBDALIA.DorraVio.Services;
using Xunit;

// Services.Cards is one static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// A game set up as the example sets it up, driven by actions, with a receiver that records
    /// every event.
    /// </summary>
    internal class TestGame
    {
        public static readonly string[] PLAYER_CARD_IDS = { "pc-f01", "pc-f02", "pc-f03", "pc-f04", "pc-f05", "pc-f06", "pc-g01", "pc-g02", "pc-g03", "pc-g04" };
        public static readonly string[] ACTION_CARD_IDS = { "ac-o01", "ac-o02", "ac-o03", "ac-d01", "ac-d02", "ac-p01", "ac-p02" };

        public GameState State { get; private set; }
        public GameEngine Engine { get; private set; }
        public RGamePlayer One { get; private set; }
        public RGamePlayer Two { get; private set; }
        public RecordingReceiver Receiver { get; private set; }

        public TestGame(string matchId = "test-game", GameEngineDirectives directives = null, BaseCardService cards = null, string[] actionCardIds = null)
        {
            Services.Services.Initialize(cards ?? new ServerCardService());
            One = new RGamePlayer();
            One.Load(NewPlayer(PLAYER_CARD_IDS, actionCardIds ?? ACTION_CARD_IDS));
            Two = new RGamePlayer();
            Two.Load(NewPlayer(PLAYER_CARD_IDS, actionCardIds ?? ACTION_CARD_IDS));
            State = new GameState();
            State.Load(matchId, One, Two);
            Engine = new GameEngine(State, directives ?? new GameEngineDirectives());
            Receiver = new RecordingReceiver();
        }

        /// <summary>
        /// A game whose players each also hold one of every card of the given service.
        /// </summary>
        public TestGame(AbilityCardService cards) : this("test-game", null, cards, ACTION_CARD_IDS.Concat(cards.CardIds).ToArray())
        {
        }

        public static GamePlayer NewPlayer(string[] playerCardIds, string[] actionCardIds)
        {
            GamePlayer player = GamePlayer.New();
            PlayerCardDeck playerDeck = new PlayerCardDeck() { Id = Guid.NewGuid().ToString() };
            playerDeck.Load(playerCardIds.Select(x => new PlayerCardInstance() { Id = Guid.NewGuid().ToString(), CardIds = new[] { x } }).ToList());
            player.AddPlayerDeck(playerDeck);
            ActionCardDeck actionDeck = new ActionCardDeck() { Id = Guid.NewGuid().ToString() };
            actionDeck.Load(actionCardIds.Select(x => new ActionCardInstance() { Id = Guid.NewGuid().ToString(), CardIds = new[] { x } }).ToList());
            player.AddActionDeck(actionDeck);
            return player;
        }

        public RGamePlayer Attacker
        {
            get { return State.GetGamePlayerById(State.MatchupAssignerRGamePlayerId); }
        }

        public RGamePlayer Defender
        {
            get { return State.Players.First(x => x != Attacker); }
        }

        /// <summary>
        /// Takes the owner's card to its hand and plays it, on the given player card when one is
        /// named.
        /// </summary>
        public void Play(RGamePlayer owner, string cardId, RPlayerCardInstance target = null)
        {
            RActionCardInstance card = State.ActionCards.Values.First(x => x.Player == owner && x.Instance.CardIds[0] == cardId);
            owner.ActionDeck.TakeCardInstance(card);
            owner.ActionDiscardPile.TakeCardInstance(card);
            owner.ActionHand.TakeCardInstance(card);
            owner.ActionHand.AddCardInstance(card);
            if (target == null)
            {
                Send(new PlayActionCard(card.Id, 0) { RGamePlayerId = owner.Id });
            }
            else
            {
                Send(new PlayTargetedActionCard() { RGamePlayerId = owner.Id, RCardInstanceId = card.Id, RPlayerCardInstanceId = target.Id });
            }
        }

        /// <summary>
        /// Plays the card and gives the effects of its activation.
        /// </summary>
        public List<AbilityEffect> Effects(RGamePlayer owner, string cardId, RPlayerCardInstance target = null)
        {
            Play(owner, cardId, target);
            Assert.False(Engine.HasError, Engine.Error);
            return Receiver.Last<ActionCardActivated>().AbilityEffects;
        }

        /// <summary>
        /// The player's card in the current faceoff.
        /// </summary>
        public RPlayerCardInstance FaceoffCard(RGamePlayer player)
        {
            return State.GetPlayersForCurrentFaceoff().Single(x => x.Player == player);
        }

        public void Send(params MELTANIAPlayerAction[] actions)
        {
            Engine.ProcessActions(actions.ToList(), Receiver);
        }

        /// <summary>
        /// Sends an AdvanceToNextPhase for the current phase from each actionable player.
        /// </summary>
        public void Advance()
        {
            Send(State.ActionablePlayers.Select(x => new AdvanceToNextPhase(x.Id) { Phase = State.Phase }).ToArray());
        }

        public void AdvanceTo(GamePhase phase)
        {
            while (State.Phase != phase && State.Phase != GamePhase.END && !Engine.HasError)
            {
                Advance();
            }
            Assert.False(Engine.HasError, Engine.Error);
        }

        /// <summary>
        /// Plays the meter phases of the current faceoff and gives the shot's result.
        /// </summary>
        public ShotResolved Shoot(MeterHit defense, MeterHit offense)
        {
            AdvanceTo(GamePhase.FACEOFF_DEFENSE);
            Send(new PlayerHitDefenseMeter() { RGamePlayerId = Defender.Id, Meter = defense });
            Advance();
            Send(new PlayerHitOffenseMeter() { RGamePlayerId = Attacker.Id, Meter = offense });
            Advance();
            return Receiver.Last<ShotResolved>();
        }

        /// <summary>
        /// Plays faceoffs with the given defense and offense hits until the phase is END or the
        /// quarter is reached.
        /// </summary>
        public void PlayUntil(int quarter, MeterHit defense, MeterHit offense)
        {
            while (State.Phase != GamePhase.END && State.Quarter < quarter)
            {
                if (State.Phase == GamePhase.FACEOFF_DEFENSE || State.Phase == GamePhase.FACEOFF_OFFENSE)
                {
                    Shoot(defense, offense);
                }
                else
                {
                    Advance();
                }
                Assert.False(Engine.HasError, Engine.Error);
            }
        }
    }

    /// <summary>
    /// Records each event, and asks the engine to wait while SleepsLeft is above 0.
    /// </summary>
    internal class RecordingReceiver : IEngineEventReceivable
    {
        public List<EventData> Events = new List<EventData>();
        public int SleepsLeft;
        public int SleepsAsked;

        public void OnEngineEvent(EventData evtData)
        {
            Events.Add(evtData);
        }

        public int GetMillisecondsToSleep()
        {
            SleepsAsked++;
            return SleepsLeft-- > 0 ? 1 : 0;
        }

        public List<T> All<T>() where T : EventData
        {
            return Events.OfType<T>().ToList();
        }

        public T Last<T>() where T : EventData
        {
            return Events.OfType<T>().LastOrDefault();
        }
    }
}
