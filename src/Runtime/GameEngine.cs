/*
 * Runs a two-player card basketball match as a state machine that is driven by queued player
 * actions. ProcessActions or ProcessAction loads a queue. ProcessNextPlayerAction then pops each
 * action and hands it, by its runtime type, to a ProcessPlayerAction overload found by reflection.
 * It recurses until the queue is empty, the phase is END, or Error is set. Handlers change the
 * shared GameState and report every change through the static OnEngineEvent, which forwards to the
 * receiver registered for that GameState and blocks while the receiver asks for sleep time. Once
 * every actionable player has sent AdvanceToNextPhase, AdvanceTurn moves through START, JUMP_BALL
 * and PREP_MATCHUP, then through a PRE_FACEOFF to END_FACEOFF cycle for each court slot, then on
 * to the next quarter or END.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Events;
using OBDALIA.DorraVio.Events.Abilities;
using OBDALIA.DorraVio.Events.Cards;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime
{
	public class GameEngine : CCGEngine.Runtime.GameEngine<GameState, RGamePlayer, GamePlayer>
	{
		/// <summary>
		/// Shared by every engine instance and keyed by the GameState object. An entry is added
		/// when a run starts with a receiver and removed when that run finishes, so events raised
		/// outside a run have nowhere to go.
		/// </summary>
		private static Dictionary<GameState, IEngineEventReceivable> s_receivers;

		public GameState GameState { get; private set; }

		/// <summary>
		/// Set to true only when a run finishes, either by draining the queue, reaching END, or
		/// hitting an error; nothing here sets it back to false.
		/// </summary>
		public bool Done { get; private set; }
		public bool HasError
		{
			get
			{
				if (String.IsNullOrEmpty(Error))
				{
					return false;
				}
				return true;
			}
		}
		public string Error { get; private set; }
		/// <summary>
		/// Starts at -1 and rises by one for each action that leaves no error, across all runs.
		/// After three successful actions it is 2.
		/// </summary>
		public int LastPlayerActionProcessed { get; private set; }

		GameEngineDirectives _directives;
		/// <summary>
		/// Id of the first action in the current batch; it is echoed in EngineFinished and then
		/// cleared.
		/// </summary>
		string _firstAction;

		/// <summary>
		/// Keyed by the full type name of each handler's single parameter, so lookup matches an
		/// action's exact runtime type only.
		/// </summary>
		Dictionary<string, System.Reflection.MethodInfo> _actionHandlers;
		/// <summary>
		/// Pending actions, consumed from the front.
		/// </summary>
		List<MELTANIAPlayerAction> _actions;

		public GameEngine(GameState gameState, GameEngineDirectives directives = null)
		{
			if (s_receivers == null)
			{
				s_receivers = new Dictionary<GameState, IEngineEventReceivable>();
			}
			if (directives == null)
			{
				directives = new GameEngineDirectives();
			}
			_directives = directives;
			_actions = new List<MELTANIAPlayerAction>();
			GameState = gameState;
			// The same directives object is shared with the GameState, so changes made through
			// either reference are seen by both.
			GameState.Directives = directives;
			LastPlayerActionProcessed = -1;

			_actionHandlers = new Dictionary<string, System.Reflection.MethodInfo>();

			// Find all the handlers for PlayerActions
			var methods = this.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			// Only non-public instance methods named ProcessPlayerAction with exactly one
			// parameter are registered. ProcessPlayActionCard is private but has a different name,
			// so it is never dispatched to directly.
			foreach (var method in methods)
			{
				if (method.Name == "ProcessPlayerAction")
				{
					var parameters = method.GetParameters();
					if (parameters.Length == 1)
					{
						var type = parameters[0].ParameterType;
						_actionHandlers[type.ToString()] = method;
					}
				}
			}
		}

		/// <summary>
		/// Events are silently dropped when no receiver is registered for this GameState. After
		/// delivering an event, the calling thread sleeps for as long as the receiver keeps
		/// returning a positive delay, so game logic pauses until the receiver reports zero.
		/// </summary>
		public static void OnEngineEvent(GameState gameState, EventData evt)
		{
			if (s_receivers.TryGetValue(gameState, out var receiver))
			{
				if (receiver == null)
				{
					return;
				}
				receiver.OnEngineEvent(evt);
				var millis = receiver.GetMillisecondsToSleep();
				while (millis > 0)
				{
					System.Threading.Thread.Sleep(millis);
					millis = receiver.GetMillisecondsToSleep();
				}
			}
		}

		/// <summary>
		/// For OFFENSE this picks the faceoff card owned by the matchup assigner, and for DEFENSE
		/// the card owned by the other player. Its METER_SPEED buffs are applied to a base of 1,
		/// and any other play type returns 1 unchanged.
		/// </summary>
		public float GetMeterSpeedMultiplierForFaceoffIndex(int index, PlayType type)
		{
			var players = GameState.GetPlayersForFaceoff(index);
			RPlayerCardInstance player = null;
			if (type == PlayType.OFFENSE)
			{
				player = players.FirstOrDefault(x => x.Player.Id == GameState.MatchupAssignerRGamePlayerId);
			}
			else if (type == PlayType.DEFENSE)
			{
				player = players.FirstOrDefault(x => x.Player.Id != GameState.MatchupAssignerRGamePlayerId);
			}
			else
			{
				return 1f;
			}

			return Buff.GetBuffedValue(1f, player.SustainedBuffs, BuffType.METER_SPEED);
		}
		public MeterMeta GetMeterDataForFaceoffIndex(int index)
		{
			return GameState.GetMeterDataForFaceoffIndex(index);
		}

		/// <summary>
		/// The list is copied, so the caller's list is never consumed. A null list keeps whatever
		/// is left in the queue, and a null receiver keeps the one already registered. Processing
		/// is synchronous and returns only after the run finishes.
		/// </summary>
		public void ProcessActions(List<MELTANIAPlayerAction> actions, IEngineEventReceivable eventReceiver)
		{
			if (actions != null)
			{
				_actions = actions.ToList();
			}
			if (eventReceiver != null)
			{
				s_receivers[GameState] = eventReceiver;
			}
			_firstAction = _actions.Count > 0 ? _actions[0].Id : null;
			ProcessNextPlayerAction();
		}
		/// <summary>
		/// A null action keeps the existing queue, and _actions[0] then requires that queue to be
		/// non-empty.
		/// </summary>
		public void ProcessAction(MELTANIAPlayerAction action, IEngineEventReceivable eventReceiver)
		{
			if (action != null)
			{
				_actions = new List<MELTANIAPlayerAction> { action };
			}
			if (eventReceiver != null)
			{
				s_receivers[GameState] = eventReceiver;
			}
			_firstAction = _actions[0].Id;
			ProcessNextPlayerAction();
		}

		/// <summary>
		/// Each successful action recurses into the next one, so a batch of n actions nests n calls
		/// deep.
		/// </summary>
		void ProcessNextPlayerAction()
		{
			// Reaching END stops the run even if actions remain; those stay in _actions.
			if (_actions.Count == 0 || GameState.Phase == GamePhase.END)
			{
				// EngineFinished is sent before the receiver is unregistered, so the receiver
				// still gets it.
				var engineFinished = new EngineFinished() { ActionId = _firstAction };
				OnEngineEvent(GameState, engineFinished);
				if (s_receivers.ContainsKey(GameState))
				{
					s_receivers.Remove(GameState);
				}
				_firstAction = null;
				Done = true;
			}
			else
			{
				var action = _actions[0];
				_actions.RemoveAt(0);
				// PlayTargetedActionCard goes to its own overload, not to the PlayActionCard one,
				// because lookup uses the exact runtime type name.
				if (_actionHandlers.TryGetValue(action.GetType().ToString(), out var method))
				{
					try
					{
						// An exception from the handler arrives wrapped in
						// TargetInvocationException by reflection. It propagates out of the engine
						// without sending EngineFinished or setting Done.
						method.Invoke(this, new object[] { action });
					}
					catch (Exception err)
					{
						throw err;
					}
				}
				else
				{
					Error = "No handler found for player action [" + action.GetType().ToString() + "]";
				}

				// Handlers report failure by setting Error rather than throwing, so this check
				// after every action is what stops the batch.
				if (HasError)
				{
					var engineFinished = new EngineFinished() { ActionId = _firstAction };
					OnEngineEvent(GameState, engineFinished);
					if (s_receivers.ContainsKey(GameState))
					{
						s_receivers.Remove(GameState);
					}
					_firstAction = null;
					Done = true;
				}
				else
				{
					LastPlayerActionProcessed++;
					ProcessNextPlayerAction();
				}
			}
		}
		#region PlayerAction Handlers
		void ProcessPlayerAction(DefenseChoseStrategy action)
		{
			AssignMatchups(action.StrategyId);
		}
		/// <summary>
		/// If a forced hit is queued and differs from the reported meter, the forced hit is
		/// recorded instead and consumed. Otherwise only NORMAL and BONUS are queued, so a plain
		/// MISS adds nothing for the shot check to consume.
		/// </summary>
		void ProcessPlayerAction(PlayerHitDefenseMeter action)
		{
			OnEngineEvent(GameState, new DefenseMeterHit() { RGamePlayerId = action.RGamePlayerId, Meter = action.Meter });
			if (GameState.ForcedDefensiveMeterHits.Count > 0 && GameState.ForcedDefensiveMeterHits[0] != action.Meter)
			{
				GameState.DefensiveMeterHits.Add(GameState.ForcedDefensiveMeterHits[0]);
				GameState.ForcedDefensiveMeterHits.RemoveAt(0);
			}
			else if (action.Meter == MeterHit.NORMAL || action.Meter == MeterHit.BONUS)
			{
				GameState.DefensiveMeterHits.Add(action.Meter);
			}
		}
		void ProcessPlayerAction(PlayerHitOffenseMeter action)
		{
			OnEngineEvent(GameState, new OffenseMeterHit() { RGamePlayerId = action.RGamePlayerId, Meter = action.Meter });
			CheckForShotResolution(action.Meter);
		}
		/// <summary>
		/// Each offensive hit is matched against the oldest queued defensive hit. For example, a
		/// NORMAL shot against a queued BONUS is blocked and scores 0, and that defensive hit is
		/// removed. A BONUS shot with an empty defensive queue adds 3 to the matchup assigner's
		/// score. A MISS leaves the defensive queue untouched.
		/// </summary>
		void CheckForShotResolution(MeterHit hit)
		{
			if (GameState.ForcedOffensiveMeterHits.Count > 0 && GameState.ForcedOffensiveMeterHits[0] != hit)
			{
				hit = GameState.ForcedOffensiveMeterHits[0];
				GameState.ForcedOffensiveMeterHits.RemoveAt(0);
			}

			bool playBlocked = false;
			if (hit != MeterHit.MISS && GameState.DefensiveMeterHits.Count > 0)
			{
				playBlocked = GameState.DefensiveMeterHits[0] != MeterHit.MISS;
				GameState.DefensiveMeterHits.RemoveAt(0);
			}
			var baseScore = 0;
			switch (hit)
			{
				case MeterHit.BONUS:
					baseScore = 3;
					break;
				case MeterHit.NORMAL:
					baseScore = 2;
					break;
			}

			if (baseScore > 0 && !playBlocked)
			{
				var player = GameState.GetGamePlayerById(GameState.MatchupAssignerRGamePlayerId);
				// Points always go to the matchup assigner, who is the offensive side in this
				// engine.
				player.Score += baseScore;
			}
			OnEngineEvent(GameState, new ShotResolved() { BaseScore = baseScore, ScoreMultiplier = 1f, PlayBlocked = playBlocked, Score = playBlocked ? 0 : baseScore });
		}
		void ProcessPlayerAction(PlayTargetedActionCard action)
		{
			ProcessPlayActionCard(action, action.RPlayerCardInstanceId);
		}
		/// <summary>
		/// Untargeted cards aim at the acting player's card in the current faceoff. The id stays
		/// empty before the first faceoff (index below 0) or when that player has no card in it.
		/// </summary>
		void ProcessPlayerAction(PlayActionCard action)
		{
			var rPlayerCardInstanceId = string.Empty;
			if (GameState.FaceoffIndex >= 0)
			{
				var rPlayerCardInstance = GameState.GetPlayersForCurrentFaceoff().FirstOrDefault(x => x.Player.Id == action.RGamePlayerId);
				if (rPlayerCardInstance != null)
				{
					rPlayerCardInstanceId = rPlayerCardInstance.Id;
				}
			}
			ProcessPlayActionCard(action, rPlayerCardInstanceId);
		}
		private void ProcessPlayActionCard(PlayActionCard action, string rPlayerCardInstanceId)
		{
			var card = GameState.GetRActionCardInstanceById(action.RCardInstanceId);
			if (card == null)
			{
				Error = "Action Card not found for PlayActionCard [" + action.RCardInstanceId + "]";
				return;
			}

			// Second-half-only cards played before quarter 3 are discarded with no effect and no
			// error, so the batch continues.
			if (card.Instance.Card.SecondHalfOnly && GameState.Quarter < 3)
			{
				card.Player.ActionHand.TakeCardInstance(card);
				card.Player.ActionDiscardPile.AddCardInstance(card);
				var actionCardLocationChanged = new ActionCardLocationChanged()
				{
					RCardInstanceId = card.Id,
					PreviousLocation = CardLocation.HAND,
					NewLocation = CardLocation.DISCARD,
				};
				OnEngineEvent(GameState, actionCardLocationChanged);
				return;
			}

			var activationEvent = new ActionCardActivated();
			activationEvent.Quarter = GameState.Quarter;
			activationEvent.FaceoffIndex = GameState.FaceoffIndex;
			activationEvent.RCardInstanceId = card.Id;
			// The shot count is taken before abilities run so a change caused by them can be
			// announced afterwards.
			var shotCount = GameState.ShotCount;

			// Kept as a fallback so a card whose targets all return no effects still produces an
			// activation event; only the last such ability is kept.
			NoEffect noAbilityEffect = null;
			foreach (var ability in card.RuntimeAbilities)
			{
				var targets = ability.GetTargets(GameState, rPlayerCardInstanceId);
				foreach (var target in targets)
				{
					var abilityEffects = target.AttachAbility(GameState, ability);
					if (abilityEffects != null)
					{
						activationEvent.AbilityEffects.AddRange(abilityEffects);
					}
					else
					{
						noAbilityEffect = new NoEffect(ability);
					}
				}
			}

			if (activationEvent.AbilityEffects.Count == 0 && noAbilityEffect != null)
			{
				activationEvent.AbilityEffects.Add(noAbilityEffect);
			}

			// No targets at all means no effects. Error is then set and the card stays in hand,
			// which ends the batch.
			if (activationEvent.AbilityEffects.Count > 0)
			{
				activationEvent.AbilityEffects.Sort(AbilityEffect.SortBySource);
				OnEngineEvent(GameState, activationEvent);
			}
			else
			{
				Error = "No AbilityEffects generated by action card " + card.Name + " [" + card.Id + "]";
				return;
			}

			var newShotCount = GameState.ShotCount;
			if (shotCount != newShotCount)
			{
				OnShotCountUpdated(newShotCount);
			}

			// FACEOFF cards go to the discard pile. PREP cards go back to the deck and are
			// replaced by one PREP card of the same play type, without recycling the discard pile.
			// Other card types stay in hand.
			if (card.Type == ActionCardType.FACEOFF)
			{
				card.Player.ActionHand.TakeCardInstance(card);
				card.Player.ActionDiscardPile.AddCardInstance(card);
				var actionCardLocationChanged = new ActionCardLocationChanged()
				{
					RCardInstanceId = card.Id,
					PreviousLocation = CardLocation.HAND,
					NewLocation = CardLocation.DISCARD,
				};
				OnEngineEvent(GameState, actionCardLocationChanged);
			}
			else if (card.Type == ActionCardType.PREP)
			{
				card.Player.ActionHand.TakeCardInstance(card);
				card.Player.ActionDeck.AddCardInstance(card);
				var actionCardLocationChanged = new ActionCardLocationChanged()
				{
					RCardInstanceId = card.Id,
					PreviousLocation = CardLocation.HAND,
					NewLocation = CardLocation.DECK,
				};
				OnEngineEvent(GameState, actionCardLocationChanged);

				DrawActionCards(card.Player, card.Type, card.PlayType, 1, false);
			}
		}
		/// <summary>
		/// An AdvanceToNextPhase sent for a different phase than the current one sets Error and
		/// ends the batch.
		/// </summary>
		void ProcessPlayerAction(AdvanceToNextPhase action)
		{
			if (action.Phase != GameState.Phase)
			{
				Error = "CurrentPhase in AdvanceToNextPhase does not match game state's current phase [" + action.Phase + " vs " + GameState.Phase + "]";
			}
			else
			{
				var player = GameState.GetGamePlayerById(action.RGamePlayerId);
				MarkPlayerReady(player);
			}
		}
		/// <summary>
		/// After GameOver, the phase is END, so ProcessNextPlayerAction finishes the run on its
		/// next step even if actions remain.
		/// </summary>
		void ProcessPlayerAction(PlayerConceded action)
		{
			var quitter = GameState.GetGamePlayerById(action.RGamePlayerId);
			if (quitter == null)
			{
				Error = "RGamePlayer not specified on PlayerConceded action!";
			}
			else
			{
				var winner = GameState.Players.FirstOrDefault(x => x.Id != quitter.Id);
				GameState.ActionablePlayers.Clear();
				GameState.WinnerRGamePlayerId = winner.Id;
				GameState.LoserConceded = true;
				var gameOver = new GameOver()
				{
					WinnerRGamePlayerId = winner.Id,
					LoserRGamePlayerId = quitter.Id,
					LoserConceded = true
				};
				OnEngineEvent(GameState, gameOver);
				SetPhaseAdvanced(GamePhase.END);
			}
		}
		#endregion
		/// <summary>
		/// AdvanceTurn fires only when the last actionable player is removed. With two players, the
		/// first ready call emits one remaining id, and the second emits an empty array and then
		/// advances.
		/// </summary>
		void MarkPlayerReady(RGamePlayer player)
		{
			if (player == null)
			{
				throw new ArgumentNullException("Player is null in GameEngine.MarkPlayerReady()");
			}

			// If the player isn't 'actionable', then this is wrong
			GameState.ActionablePlayers.RemoveAll(x => x.Id == player.Id);

			var actionablePlayerIds = (from p in GameState.ActionablePlayers select p.Id).ToArray();
			var actionablePlayersChanged = new ActionablePlayersChanged() { ActionableRGamePlayerIds = actionablePlayerIds };
			OnEngineEvent(GameState, actionablePlayersChanged);

			if (GameState.ActionablePlayers.Count > 0)
			{
				// Still more players waiting for an action, do nothing else
			}
			else
			{
				// All players are ready, advance the turn
				AdvanceTurn();
			}

		}

		#region Support methods

		// Go through the Action Deck and repopulate each game player's hand
		// Takes any cards that were already in the hand and moves them to the discard pile
		//		before running the replenish.
		void ReplenishActionHands()
		{
			foreach (var player in GameState.Players)
			{
				// The player at index 0 uses Player1Directives and every other player uses
				// Player2Directives; players with action cards disabled are skipped entirely.
				var directives = player.Id == GameState.Players[0].Id ? _directives.Player1Directives : _directives.Player2Directives;
				if (!directives.AllowActionCards)
				{
					continue;
				}

				// A copy is iterated because taking cards modifies the hand during the loop.
				var cards = player.ActionHand.Items.ToList();
				foreach (var card in cards)
				{
					if (player.ActionHand.TakeCardInstance(card))
					{
						player.ActionDiscardPile.AddCardInstance(card);
						var actionCardLocationChanged = new ActionCardLocationChanged()
						{
							RCardInstanceId = card.Id,
							PreviousLocation = CardLocation.HAND,
							NewLocation = CardLocation.DISCARD,
						};
						OnEngineEvent(GameState, actionCardLocationChanged);
					}
				}
			}
			FillActionHands();
		}
		/// <summary>
		/// Tops each hand up with FACEOFF cards. The count subtracts every card in hand, whatever
		/// its type. If the FACEOFF limit were 5 and the hand held 2 cards, 3 would be drawn. The
		/// matchup assigner draws OFFENSE cards and the other player DEFENSE cards.
		/// </summary>
		void FillActionHands()
		{
			foreach (var player in GameState.Players)
			{
				var directives = player.Id == GameState.Players[0].Id ? _directives.Player1Directives : _directives.Player2Directives;
				if (!directives.AllowActionCards)
				{
					continue;
				}

				var playType = player.Id == GameState.MatchupAssignerRGamePlayerId ? PlayType.OFFENSE : PlayType.DEFENSE;
				var max = RActionCardHand.MAX_HAND_SIZES[ActionCardType.FACEOFF];
				var count = max - player.ActionHand.Items.Count;

				if (count > 0)
				{
					DrawActionCards(player, ActionCardType.FACEOFF, playType, count, true);
				}
			}
		}
		/// <summary>
		/// Each pass either draws one matching card, or recycles discards back into the deck and
		/// tries again without counting, or gives up on one card. Recycled discards match on type
		/// only, so a second pass that still finds no card of the right play type finds no discards
		/// to take and decrements. This keeps the loop finite.
		/// </summary>
		void DrawActionCards(RGamePlayer player, ActionCardType type, PlayType playType, int amount, bool shuffleDiscard)
		{
			// Works on the GameState's own player object for that id rather than on the object
			// passed in.
			var rgp = GameState.GetGamePlayerById(player.Id);
			var deck = rgp.ActionDeck;
			while (amount > 0)
			{
				RActionCardInstance card = null;
				if (playType == PlayType.NONE)
				{
					// PlayType.NONE means any play type of the requested card type is accepted.
					card = rgp.ActionDeck.Items.FirstOrDefault(x => x.Type == type);
				}
				else
				{
					card = rgp.ActionDeck.Items.FirstOrDefault(x => x.Type == type && x.PlayType == playType);
				}

				if (card != null)
				{
					rgp.ActionDeck.TakeCardInstance(card);
					rgp.ActionHand.AddCardInstance(card);
					var actionCardLocationChanged = new ActionCardLocationChanged()
					{
						RCardInstanceId = card.Id,
						PreviousLocation = CardLocation.DECK,
						NewLocation = CardLocation.HAND,
					};
					OnEngineEvent(GameState, actionCardLocationChanged);
					amount--;
				}
				else if (shuffleDiscard && rgp.ActionDiscardPile.Items.Count > 0)
				{
					var discards = rgp.ActionDiscardPile.Items.ToList();
					var taken = false;
					foreach (var c in discards)
					{
						// take a card only if it is of the desired type
						if (c.Type == type && rgp.ActionDiscardPile.TakeCardInstance(c))
						{
							deck.AddCardInstance(c);
							var actionCardLocationChanged = new ActionCardLocationChanged()
							{
								RCardInstanceId = c.Id,
								PreviousLocation = CardLocation.DISCARD,
								NewLocation = CardLocation.DECK,
							};
							OnEngineEvent(GameState, actionCardLocationChanged);
							taken = true;
						}
					}
					// If at least one card was taken, shuffle, continue while
					if (taken && _directives.ShuffleDecks)
					{
						// Shuffles only when ShuffleDecks is on, passing the current phase name
						// along with the state.
						deck.Shuffle(GameState, GameState.Phase.ToString());
					}
					else if (!taken)
					{
						amount--;
					}
				}
				else
				{
					// Deck was empty and has nothing in discard
					amount--;
				}
			}
		}
		/// <summary>
		/// Only empty slots are filled, so calling this again after a partial deal tops the court
		/// up. A slot stays empty when no card of the needed position can be taken from the deck.
		/// </summary>
		void AssignPlayersToCourt()
		{
			foreach (var player in GameState.Players)
			{
				var slots = GameState.Court.GetSlotsForPlayer(player);
				for (int i = 0; i < slots.Length; ++i)
				{
					var slot = slots[i];
					if (slot.PlayerCard == null)
					{
						// Even slot indexes take a FORWARD card and odd ones a GUARD card.
						var position = (i % 2 == 0) ? Position.FORWARD : Position.GUARD;
						var card = player.PlayerDeck.Items.FirstOrDefault(x => x.Position == position);
						if (player.PlayerDeck.TakeCardInstance(card))
						{
							GameState.Court.AssignPlayerToSlot(card, slot.Index);
							var playerCardLocationChanged = new PlayerCardLocationChanged()
							{
								RCardInstanceId = card.Id,
								PreviousLocation = CardLocation.DECK,
								NewLocation = CardLocation.COURT,
								NewSlotIndex = slot.Index
							};
							OnEngineEvent(GameState, playerCardLocationChanged);
						}
					}
				}
			}
		}
		/// <summary>
		/// Court cards go back to the deck rather than the hand. When followed by
		/// AssignPlayersToCourt, this redeals the whole lineup.
		/// </summary>
		void RemovePlayersFromCourt()
		{
			foreach (var player in GameState.Players)
			{
				var slots = GameState.Court.GetSlotsForPlayer(player);
				foreach (var slot in slots)
				{
					if (slot.PlayerCard != null)
					{
						var card = slot.PlayerCard;
						player.PlayerDeck.AddCardInstance(card);
						slot.PlayerCard = null;
						var playerCardLocationChanged = new PlayerCardLocationChanged()
						{
							RCardInstanceId = card.Id,
							PreviousLocation = CardLocation.COURT,
							PreviousSlotIndex = slot.Index,
							NewLocation = CardLocation.DECK,
						};
						OnEngineEvent(GameState, playerCardLocationChanged);
					}
				}
			}
		}
		/// <summary>
		/// Draws up to amount cards of one position and stops at the first failed take, so a short
		/// deck yields fewer cards.
		/// </summary>
		private void DrawPlayerCards(GameState gameState, RGamePlayer player, int amount, Position position)
		{
			for (int i = 0; i < amount; ++i)
			{
				var card = player.PlayerDeck.Items.FirstOrDefault(x => x.Position == position);
				if (player.PlayerDeck.TakeCardInstance(card))
				{
					player.PlayerHand.AddCardInstance(card);
					var playerCardLocationChanged = new PlayerCardLocationChanged()
					{
						RCardInstanceId = card.Id,
						PreviousLocation = CardLocation.DECK,
						NewLocation = CardLocation.HAND
					};
					OnEngineEvent(GameState, playerCardLocationChanged);
				}
				else
				{
					break;
				}
			}
		}
		/// <summary>
		/// The engine's own per-quarter cleanup runs after GameState.AdvanceQuarter. It undoes the
		/// active strategy, hands the assigner role to the other player, clears every pairing to
		/// -1, ages abilities on all player cards, and refills action hands.
		/// </summary>
		private void AdvanceQuarter()
		{
			GameState.AdvanceQuarter();
			if (!String.IsNullOrEmpty(GameState.CurrentStrategy))
			{
				var currentStrategy = OBDALIA.DorraVio.Runtime.Strategies.RStrategy.GetStrategyById(GameState.CurrentStrategy);
				currentStrategy.UndoStrategy(GameState);
			}
			GameState.CurrentStrategy = string.Empty;
			// Skipped when no assigner is set yet. Otherwise offense alternates every quarter.
			if (!string.IsNullOrEmpty(GameState.MatchupAssignerRGamePlayerId))
			{
				var player = GameState.GetGamePlayerById(GameState.MatchupAssignerRGamePlayerId);
				GameState.MatchupAssignerRGamePlayerId = GameState.Players.FirstOrDefault(x => x.Id != player.Id).Id;
			}
			for (int i = 0; i < GameState.MatchupPairings.Length; ++i)
			{
				GameState.MatchupPairings[i] = -1;
			}
			var nextQuarter = new NewQuarter() { Quarter = GameState.Quarter };
			foreach (var pc in GameState.PlayerCards)
			{
				nextQuarter.DebuffEffects.AddRange(pc.Value.AgeAbilities(GameState));
			}
			nextQuarter.DebuffEffects.Sort(AbilityEffect.SortBySource);
			OnEngineEvent(GameState, nextQuarter);
			ReplenishActionHands();
		}
		/// <summary>
		/// Phases not listed here, such as END, leave the state unchanged.
		/// </summary>
		void AdvanceTurn()
		{
			switch (GameState.Phase)
			{
				case GamePhase.START:
					if (_directives.ShuffleDecks)
					{
						for (int i = 0; i < GameState.Players.Count; ++i)
						{
							var player = GameState.Players[i];
							var directives = i == 0 ? _directives.Player1Directives : _directives.Player2Directives;
							if (directives.ShuffleActionDeck)
								player.ActionDeck.Shuffle(GameState, GamePhase.START.ToString());
							if (directives.ShufflePlayerDeck)
								player.PlayerDeck.Shuffle(GameState, GamePhase.START.ToString());
						}
					}
					// Seeded from the game id, so replaying the same game gives the same coin
					// flip.
					var rand = new Random(GameState.GetSeed(GameState.Id));
					var coinflip = rand.Next(2);
					var startingPlayer = GameState.Players[coinflip].Id;
					// AdvanceQuarter below swaps the assigner, so the player stored here is not
					// the one who starts. PLAYER_ONE stores Players[1], which makes Players[0] the
					// assigner and the reported jump ball winner.
					if (_directives.FirstToPlay == GameEngineDirectives.JumpballWinner.PLAYER_ONE)
					{
						startingPlayer = GameState.Players[1].Id;
					}
					else if (_directives.FirstToPlay == GameEngineDirectives.JumpballWinner.PLAYER_TWO)
					{
						startingPlayer = GameState.Players[0].Id;
					}
					GameState.MatchupAssignerRGamePlayerId = startingPlayer;
					// The quarter advances before the court is dealt, so the first hands are
					// filled while the court is still empty.
					AdvanceQuarter();
					AssignPlayersToCourt();
					SetPhaseAdvanced(GamePhase.JUMP_BALL);
					var jumpBall = new JumpBall() { WinnerRGamePlayerId = GameState.MatchupAssignerRGamePlayerId };
					OnEngineEvent(GameState, jumpBall);
					ResetActionablePlayers();
					break;
				case GamePhase.JUMP_BALL:
					SetPhaseAdvanced(GamePhase.PREP_MATCHUP);
					ResetActionablePlayers();
					break;
				case GamePhase.PREP_MATCHUP:
					// Called with no strategy, this keeps matchups already set by a
					// DefenseChoseStrategy action in this phase. If none were set, it applies the
					// default strategy.
					AssignMatchups();
					AdvanceFaceoff();
					break;
				case GamePhase.END_FACEOFF:
					AdvanceFaceoff();
					break;
				case GamePhase.PRE_FACEOFF:
					SetPhaseAdvanced(GamePhase.FACEOFF_CARDS);
					ResetActionablePlayers();
					break;
				case GamePhase.FACEOFF_CARDS:
					// With no shots left, the two meter phases are skipped and the faceoff ends at
					// once.
					if (GameState.ShotCount <= 0)
					{
						SetPhaseAdvanced(GamePhase.END_FACEOFF);
					}
					else
					{
						SetPhaseAdvanced(GamePhase.FACEOFF_DEFENSE);
					}
					ResetActionablePlayers();
					break;
				case GamePhase.FACEOFF_DEFENSE:
					SetPhaseAdvanced(GamePhase.FACEOFF_OFFENSE);
					ResetActionablePlayers();
					break;
				case GamePhase.FACEOFF_OFFENSE:
					SetPhaseAdvanced(GamePhase.END_FACEOFF);
					ResetActionablePlayers();
					break;
			}
		}
		/// <summary>
		/// Applies a matchup strategy, then reorders the defending player's cards so each one
		/// stands in the same slot index as the opponent it guards. Pairings become the identity,
		/// with slot i facing slot i.
		/// </summary>
		private void AssignMatchups(string strategyId = null)
		{
			// Without an explicit strategy, an already assigned pairing (first entry 0 or more) is
			// left alone.
			if (String.IsNullOrEmpty(strategyId) && GameState.MatchupPairings[0] >= 0) return;

			strategyId = !string.IsNullOrEmpty(strategyId) ? strategyId : Strategies.RStrategy.TEST_ID;
			if (!string.IsNullOrEmpty(GameState.CurrentStrategy) && GameState.CurrentStrategy == strategyId)
			{
				// Strategies can stay in place between, but should be undone by each player changing it
				return;
			}

			// The previous strategy's effects are undone first, and its reset events are sent
			// before the new strategy's events.
			if (!string.IsNullOrEmpty(GameState.CurrentStrategy))
			{
				if (GameState.CurrentStrategy == strategyId)
				{
					return;
				}
				var currentStrategy = Strategies.RStrategy.GetStrategyById(GameState.CurrentStrategy);
				var resets = currentStrategy.UndoStrategy(GameState);
				// Send the reset effects to the OnEngineEvent and wait for animations to complete
				foreach (var e in resets)
				{
					OnEngineEvent(GameState, e);
				}
			}
			GameState.CurrentStrategy = strategyId;
			var strategyChosen = new StrategyChosen() { StrategyId = strategyId };
			OnEngineEvent(GameState, strategyChosen);
			var strategy = Strategies.RStrategy.GetStrategyById(strategyId);
			var changes = strategy.AssignMatchups(GameState);
			foreach (var e in changes) {
				OnEngineEvent(GameState, e);
			}

			var defense = GameState.Players.FirstOrDefault(x => x.Id != GameState.MatchupAssignerRGamePlayerId);

			var initialSlots = new Dictionary<string, int>();
			var initialMatchups = new Dictionary<string, RPlayerCardInstance>();

			// Record each defender's initial slot and matchup.
			for (var i = 0; i < Court.NUM_SLOTS; ++i)
			{
				// Every defender's slot and opponent are recorded before any swap, so each swap
				// uses the pairing as the strategy left it.
				var playerCardInstance = GameState.Court.GetPlayerAtSlot(defense, i);
				initialSlots[playerCardInstance.Id] = i;
				initialMatchups[playerCardInstance.Id] = GameState.GetMatchupForPlayer(playerCardInstance);
			}
			for (var i = 0; i < Court.NUM_SLOTS; ++i)
			{
				var playerCardInstance = GameState.Court.GetPlayerAtSlot(defense, i);
				MoveToOpponentCourtSlot(playerCardInstance, initialMatchups[playerCardInstance.Id]);
			}
			// Send index change events for players that moved
			for (var i = 0; i < Court.NUM_SLOTS; ++i)
			{
				// Only defenders whose final slot differs from the recorded one produce a location
				// event.
				var playerCardInstance = GameState.Court.GetPlayerAtSlot(defense, i);
				if (initialSlots[playerCardInstance.Id] != i)
				{
					var playerCardLocationChanged = new PlayerCardLocationChanged()
					{
						RCardInstanceId = playerCardInstance.Id,
						PreviousLocation = CardLocation.COURT,
						PreviousSlotIndex = initialSlots[playerCardInstance.Id],
						NewLocation = CardLocation.COURT,
						NewSlotIndex = i
					};
					OnEngineEvent(GameState, playerCardLocationChanged);
				}
				GameState.MatchupPairings[i] = i;
			}
		}
		/// <summary>
		/// Moves the card into the slot on its own side that has the opponent's index and puts the
		/// displaced card in its old slot. A defender at slot 2 guarding an opponent at slot 4
		/// moves to 4, and the card that was at 4 moves to 2.
		/// </summary>
		void MoveToOpponentCourtSlot(RPlayerCardInstance player, RPlayerCardInstance opponent)
		{
			// Get the slots
			if (player == null) return;
			var playerSlot = GameState.Court.GetSlotForPlayerCardInstance(player);
			var opponentSlot = GameState.Court.GetSlotForPlayerCardInstance(opponent);
			// swap the cards in slots
			if (playerSlot.Index != opponentSlot.Index)
			{
				var target = GameState.Court.GetSlotAtIndex(player.Player, opponentSlot.Index);
				var placeholder = target.PlayerCard;
				target.PlayerCard = player;
				playerSlot.PlayerCard = placeholder;
			}
		}
		void AssignMissingMatchups()
		{
			// Sized to the court slot count; a MatchupPairings value outside 0..4 would
			// throw here.
			var assigned = new bool[Court.NUM_SLOTS];
			for (int i = 0; i < GameState.MatchupPairings.Length; ++i)
			{
				if (GameState.MatchupPairings[i] > -1)
				{
					assigned[GameState.MatchupPairings[i]] = true;
				}
			}
			// deterministic pseudorandom assignment: unassigned indices are paired randomly with unassigned opponents
			var seedId = GameState.Id + GameState.MatchupAssignerRGamePlayerId + GameState.Quarter.ToString();
			var rand = new Random(GameState.GetSeed(seedId));
			var player = GameState.Players[0];
			for (int i = 0; i < GameState.MatchupPairings.Length; ++i)
			{
				if (GameState.MatchupPairings[i] < 0)
				{
					var unassigned = new List<int>();
					for (int j = 0; j < assigned.Length; j++)
					{
						if (!assigned[j])
						{
							unassigned.Add(j);
						}
					}
					if (unassigned.Count > 0)
					{
						var sel = unassigned[rand.Next(unassigned.Count)];
						GameState.MatchupPairings[i] = sel;
						assigned[sel] = true;
						var assignMatchup = new AssignMatchup();
						// Events name the first player's card at slot i and whichever card
						// GetMatchupForPlayer pairs it with.
						var pci1 = GameState.Court.GetPlayerAtSlot(player, i);
						var pci2 = GameState.GetMatchupForPlayer(pci1);
						assignMatchup.RPlayerCardInstanceId1 = pci1.Id;
						assignMatchup.RPlayerCardInstanceId2 = pci2.Id;
						OnEngineEvent(GameState, assignMatchup);
					}
				}
			}
		}
		/// <summary>
		/// Clears every meter hit queue, including forced ones, so nothing carries into the next
		/// faceoff. It then moves to the next court slot or, after the last slot, to the next
		/// quarter or the end of the game.
		/// </summary>
		void AdvanceFaceoff()
		{
			var gs = GameState;
			gs.DefensiveMeterHits = new List<MeterHit>();
			gs.OffensiveMeterHits = new List<MeterHit>();

			// Clear 'forced' meter hits
			gs.ForcedDefensiveMeterHits = new List<MeterHit>();
			gs.ForcedOffensiveMeterHits = new List<MeterHit>();

			gs.FaceoffIndex++;
			if (gs.FaceoffIndex < Court.NUM_SLOTS)
			{
				SetPhaseAdvanced(GamePhase.PRE_FACEOFF);
				OnShotCountUpdated(GameState.ShotCount);
				OnMetersUpdated(MeterUpdate.INITIAL);
			}
			else
			{
				// Check for overtime
				var score1 = gs.Players[0].Score;
				var score2 = gs.Players[1].Score;
				bool endGame = false;
				if (gs.Quarter >= _directives.Quarters)
				{
					// This is zero or negative once the limit is reached, and the game may end
					// only when it is even. With 4 quarters, quarter 4 gives 0 and ends; quarter 5
					// gives -1 and plays on; quarter 6 gives -2 and ends. Overtime therefore runs
					// in pairs of quarters.
					var quartersBeyond = _directives.Quarters - gs.Quarter;
					// if quarter NOT even, it is NOT over
					endGame = (quartersBeyond % 2 == 0);
				}
				if (endGame)
				{
					// A tie continues into another quarter only when overtime is allowed.
					if (score1 == score2 && _directives.AllowOvertime)
					{
						gs.FaceoffIndex = -1;
						AdvanceQuarter();
						// Cards are removed from the court and dealt again after advancing into an
						// odd quarter.
						if (this.GameState.Quarter % 2 != 0)
						{
							RemovePlayersFromCourt();
							AssignPlayersToCourt();
						}
						SetPhaseAdvanced(GamePhase.PREP_MATCHUP);
					}
					else
					{
						// A tie without overtime falls to the else side of each comparison, making
						// Players[1] the winner.
						gs.WinnerRGamePlayerId = score1 > score2 ? gs.Players[0].Id : gs.Players[1].Id;
						var gameOver = new GameOver()
						{
							LoserConceded = false,
							LoserRGamePlayerId = score1 > score2 ? gs.Players[1].Id : gs.Players[0].Id,
							WinnerRGamePlayerId = score1 > score2 ? gs.Players[0].Id : gs.Players[1].Id
						};
						OnEngineEvent(gs, gameOver);
						SetPhaseAdvanced(GamePhase.END);
					}
				}
				else
				{
					gs.FaceoffIndex = -1;
					AdvanceQuarter();
					if (this.GameState.Quarter % 2 != 0)
					{
						RemovePlayersFromCourt();
						AssignPlayersToCourt();
					}
					SetPhaseAdvanced(GamePhase.PREP_MATCHUP);
				}
			}
			// Runs on every path, including END, so both players are listed as actionable again.
			ResetActionablePlayers();
		}
		/// <summary>
		/// Assumes exactly two players; both must send a ready action before the next phase.
		/// </summary>
		void ResetActionablePlayers()
		{
			GameState.ActionablePlayers = new List<RGamePlayer>()
			{
				GameState.Players[0],
				GameState.Players[1]
			};
			var actionablePlayerIds = (from p in GameState.ActionablePlayers select p.Id).ToArray();
			var actionablePlayersChanged = new ActionablePlayersChanged() { ActionableRGamePlayerIds = actionablePlayerIds };
			OnEngineEvent(GameState, actionablePlayersChanged);
		}
		void SetPhaseAdvanced(GamePhase phase)
		{
			// The phase is changed before the event is sent, so the receiver reads the new phase
			// from GameState.
			GameState.Phase = phase;
			OnEngineEvent(GameState, new PhaseAdvanced() { Phase = phase });
		}
		void OnMetersUpdated(MeterUpdate reason)
		{
			OnEngineEvent(GameState, new MetersUpdated(reason));
		}
		void OnShotCountUpdated(int shotCount)
		{
			OnEngineEvent(GameState, new ShotCountUpdated(shotCount));
		}

		#endregion
	}
}
