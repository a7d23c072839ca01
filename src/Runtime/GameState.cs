/*
 * Holds the live state of a two-player match and derives each faceoff's participants and figures
 * from it. Load must run before the rest: it builds the court, resets the quarter and faceoff
 * index, empties the meter-hit lists and matchup pairings, and indexes the deck cards of each
 * player by id. A faceoff is resolved by taking the non-assigner's card at the faceoff slot and
 * following MatchupPairings to the opposing card. Shot count, block count and meter data are all
 * read from that pair, with the assigner's card as offense. Lookup helpers find players, cards and
 * abilities by id and return null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDALIA.CCGEngine.Runtime;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Runtime
{
    [Serializable]
    public class GameState : OBDALIA.CCGEngine.Runtime.GameState<RGamePlayer, GamePlayer>
    {
        public Court Court { get; set; }
        public GameEngineDirectives Directives;
        public GamePhase Phase { get; set; }
        /// <summary>
        /// Slot index on the side of the player who is not the matchup assigner; Load sets it to
        /// -1, which GetPlayersForFaceoff treats as out of range, so no faceoff is active.
        /// </summary>
        public int FaceoffIndex { get; set; }
        public int Quarter { get; set; }
        public string WinnerRGamePlayerId { get; set; }
        public bool LoserConceded { get; set; }
        public float ShotCountScale = 1;

        public Dictionary<string, List<Buff>> _playerBuffs { get; set; }
        public Dictionary<string, RActionCardInstance> ActionCards { get; set; }
        public Dictionary<string, RPlayerCardInstance> PlayerCards { get; set; }
        public string CurrentStrategy;

        /// <summary>
        /// Decides the sides of every faceoff: the card owned by this player is read as offense,
        /// and the other card as defense.
        /// </summary>
        public string MatchupAssignerRGamePlayerId { get; set; }
        /// <summary>
        /// Indexed by the slot of Players[0]; each entry holds the paired slot of Players[1], or -1
        /// when unpaired. For example, {2, -1, ...} pairs slot 0 of Players[0] with slot 2 of
        /// Players[1].
        /// </summary>
        public int[] MatchupPairings { get; set; }
        public List<MeterHit> DefensiveMeterHits { get; set; }
        public List<MeterHit> OffensiveMeterHits { get; set; }
        public List<MeterHit> ForcedDefensiveMeterHits { get; set; }
        public List<MeterHit> ForcedOffensiveMeterHits { get; set; }

        public int ShotCount
        {
            get
            {
                return GetShotCountForFaceoffIndex(FaceoffIndex);
            }
        }

        public int GetShotCountForFaceoffIndex(int faceoffIndex)
        {
            RPlayerCardInstance[] players = GetPlayersForFaceoff(faceoffIndex);
            // No resolvable faceoff or no assigner yields zero shots rather than an error.
            if (players == null || players.Length == 0 || string.IsNullOrEmpty(MatchupAssignerRGamePlayerId))
            {
                return 0;
            }

            // The shot count is the assigner card's Offense. If the faceoff slot is empty and only
            // one card came back, that card may not be the assigner's, so this can still return 0.
            RPlayerCardInstance assigner = players.FirstOrDefault(x => x.Player.Id == MatchupAssignerRGamePlayerId);
            if (assigner == null)
            {
                return 0;
            }

            return assigner.Offense;
        }

        public int BlockCount
        {
            get
            {
                return GetBlockCountForFaceoffIndex(FaceoffIndex);
            }
        }

        public int GetBlockCountForFaceoffIndex(int faceoffIndex)
        {
            RPlayerCardInstance[] players = GetPlayersForFaceoff(faceoffIndex);
            if (players == null || players.Length == 0 || string.IsNullOrEmpty(MatchupAssignerRGamePlayerId))
            {
                return 0;
            }

            // The defender is whichever returned card is not owned by the assigner; its Defense is
            // the block count.
            RPlayerCardInstance defender = players.FirstOrDefault(x => x.Player.Id != MatchupAssignerRGamePlayerId);
            if (defender == null)
            {
                return 0;
            }

            return defender.Defense;
        }

        public override void Load(string matchId, RGamePlayer playerOne, RGamePlayer playerTwo)
        {
            base.Load(matchId, playerOne, playerTwo);

            Court = new Court(playerOne, playerTwo);

            FaceoffIndex = -1;
            Quarter = 0;
            OffensiveMeterHits = new List<MeterHit>();
            DefensiveMeterHits = new List<MeterHit>();
            ForcedDefensiveMeterHits = new List<MeterHit>();
            ForcedOffensiveMeterHits = new List<MeterHit>();

            _playerBuffs = new Dictionary<string, List<Buff>>();

            MatchupPairings = new int[] { -1, -1, -1, -1, -1 };

            // Both players start with the same per-quarter action point allowance.
            playerOne.ActionPoints = RGamePlayer.ACTION_POINTS_PER_QUARTER;
            playerTwo.ActionPoints = RGamePlayer.ACTION_POINTS_PER_QUARTER;

            ActionablePlayers = new List<RGamePlayer>() { playerOne, playerTwo };
            ActionCards = new Dictionary<string, RActionCardInstance>();
            PlayerCards = new Dictionary<string, RPlayerCardInstance>();

            // Dictionary.Add throws on a repeated key, so card ids must be unique across both
            // players' decks.
            foreach (RGamePlayer player in this.Players)
            {
                foreach (RActionCardInstance card in player.ActionDeck.Items)
                    ActionCards.Add(card.Id, card);

                foreach (RPlayerCardInstance card in player.PlayerDeck.Items)
                    PlayerCards.Add(card.Id, card);
            }
        }

        /// <summary>
        /// Gets the meter data for a specific faceoff index.
        /// </summary>
        /// <param name="index">The faceoff index to get meter data for.</param>
		public MeterMeta GetMeterDataForFaceoffIndex(int index)
        {
            // Expects the index to resolve to both an assigner card and an opposing card, since
            // both are dereferenced below.
            MeterMeta meterData = new MeterMeta();

            RPlayerCardInstance[] players = GetPlayersForFaceoff(index);
            RPlayerCardInstance offPlayer = players.FirstOrDefault(x => x.Player.Id == MatchupAssignerRGamePlayerId);
            RPlayerCardInstance defPlayer = players.FirstOrDefault(x => x.Id != offPlayer.Id);

            float defNormalRange = defPlayer.DefenseRange;
            meterData.DefenseNormalRange.BaseRange = defNormalRange;
            // ActionCards records only the buff delta. For example, a base of 0.3 buffed to 0.35
            // stores 0.05, and Range becomes 0.35.
            defNormalRange = Buff.GetBuffedValue(defNormalRange, defPlayer.SustainedBuffs, BuffType.METER_DEFENSE_NORMAL);
            meterData.DefenseNormalRange.ActionCards = defNormalRange - meterData.DefenseNormalRange.BaseRange;
            meterData.DefenseNormalRange.Range = defNormalRange;

            // Offense uses two ranges: the bonus range from the card's three-point value and the
            // normal range from its two-point value.
            meterData.OffenseBonusRange.BaseRange = offPlayer.Instance.Card.ThreePointRange;
            meterData.OffenseNormalRange.BaseRange = offPlayer.Instance.Card.TwoPointRange;
            float bonusRange = Buff.GetBuffedValue(meterData.OffenseBonusRange.BaseRange, offPlayer.SustainedBuffs, BuffType.METER_OFFENSE_BONUS);
            meterData.OffenseBonusRange.ActionCards = bonusRange - meterData.OffenseBonusRange.BaseRange;
            // A buffed range below zero is floored at 0, but ActionCards still keeps the full,
            // possibly larger, negative delta.
            meterData.OffenseBonusRange.Range = bonusRange < 0 ? 0 : bonusRange;
            float normalRange = Buff.GetBuffedValue(meterData.OffenseNormalRange.BaseRange, offPlayer.SustainedBuffs, BuffType.METER_OFFENSE_NORMAL);
            meterData.OffenseNormalRange.ActionCards = normalRange - meterData.OffenseNormalRange.BaseRange;
            meterData.OffenseNormalRange.Range = normalRange < 0 ? 0 : normalRange;

            float offenseTotalRange = meterData.OffenseBonusRange.Range + meterData.OffenseNormalRange.Range;

            // When the two offense ranges exceed the whole meter of 1, half the excess is taken
            // from each. For example, bonus 0.4 and normal 0.8 give a total of 1.2 and a diff of
            // 0.1, leaving 0.3 and 0.7, with Clamped set to -0.1 on both.
            if (offenseTotalRange > 1)
            {
                float diff = (offenseTotalRange - 1) * 0.50f;

                meterData.OffenseBonusRange.Range -= diff;
                meterData.OffenseNormalRange.Range -= diff;
                meterData.OffenseBonusRange.Clamped = meterData.OffenseNormalRange.Clamped = -diff;
            }

            meterData.OffenseMeterSpeedMultiplier = offPlayer.MeterSpeedModifier;
            meterData.DefenseMeterSpeedMultiplier = defPlayer.MeterSpeedModifier;

            return meterData;
        }

        private float Clamp(float value, float minValue, float maxValue)
        {
	        // The lower bound is applied first, so if minValue exceeds maxValue the result is
	        // maxValue.
	        value = value < minValue ? minValue : value;
	        value = value > maxValue ? maxValue : value;
	        return value;
        }

        private float GetScaledValue(float defaultValue, float rangeValue, float scale, float cap)
        {
            // Scales defaultValue by the fraction rangeValue/cap, then by scale, flooring at 0.
            // For example, range 0.5, cap 1, default 10 and scale 1 give 5.
            float value = (rangeValue / cap) * defaultValue * scale;
            value = value < 0 ? 0 : value;
            return value;
        }

        /// <summary>
        /// Gets the defense and offense player for the current faceoff index.
        /// </summary>
        public RPlayerCardInstance[] GetPlayersForCurrentFaceoff()
        {
            return GetPlayersForFaceoff(FaceoffIndex);
        }

        /// <summary>
        /// Gets the defense and offense player for the specified faceoff index.
        /// </summary>
        public RPlayerCardInstance[] GetPlayersForFaceoff(int faceoffIndex)
        {
            // Indexes outside the court's slots, including the -1 set by Load, yield an empty
            // array.
            if (faceoffIndex < 0 || faceoffIndex > Court.NUM_SLOTS - 1)
                return (new RPlayerCardInstance[0]);

            // The faceoff slot is looked up on the non-assigner's side, and the assigner's card is
            // reached through the pairing.
            RGamePlayer defender = Players.FirstOrDefault(x => x.Id != MatchupAssignerRGamePlayerId);

            RPlayerCardInstance p1 = Court.GetPlayerAtSlot(defender, faceoffIndex);

            RPlayerCardInstance p2 = GetMatchupForPlayer(p1);

            // Returns zero, one or two cards: the slot card first, then its matchup. An empty slot
            // or a missing pairing shortens the array.
            List<RPlayerCardInstance> players = new List<RPlayerCardInstance>();

            if (p1 != null)
                players.Add(p1);

            if (p2 != null)
                players.Add(p2);

            return players.ToArray();
        }

        /// <summary>
        /// Resolves the matchup between players.
        /// </summary>
        public RPlayerCardInstance GetMatchupForPlayer(RPlayerCardInstance player)
        {
            if (player == null)
                return null;

            CourtSlot slot = Court.GetSlotForPlayerCardInstance(player);

            if (slot != null)
            {
                // For Players[0] the pairing is a direct index by slot; for any other owner the
                // array is searched for the first entry pointing at this slot. Either way, a card
                // not on the court or without a pairing yields null.
                if (player.Player.Id == Players[0].Id)
                {
                    int assignment = MatchupPairings[slot.Index];
                    if (assignment > -1)
                    {
                        return Court.GetPlayerAtSlot(Players[1], assignment);
                    }
                }
                else
                {
                    for (int i = 0; i < MatchupPairings.Length; i++)
                    {
                        if (MatchupPairings[i] == slot.Index)
                        {
                            return Court.GetPlayerAtSlot(Players[0], i);
                        }
                    }
                }
            }

            return null;
        }

        public void RemoveMatchupForPlayer(RPlayerCardInstance player)
        {
            CourtSlot slot = Court.GetSlotForPlayerCardInstance(player);
            RPlayerCardInstance matchup = null;
            if (slot != null)
            {
                // Clears the same link that GetMatchupForPlayer would follow, leaving -1 so the
                // slot reads as unpaired.
                if (player.Player.Id == Players[0].Id)
                {
                    int assignment = MatchupPairings[slot.Index];
                    if (assignment > -1)
                    {
                        matchup = Court.GetPlayerAtSlot(Players[1], assignment);
                        MatchupPairings[slot.Index] = -1;
                    }
                }
                else
                {
                    // From the Players[1] side, only the first matching entry whose Players[0]
                    // slot holds a card is cleared; a match with an empty slot is skipped and the
                    // search continues.
                    for (int i = 0; i < MatchupPairings.Length; i++)
                    {
                        if (MatchupPairings[i] == slot.Index)
                        {
                            matchup = Court.GetPlayerAtSlot(Players[0], i);
                            if (matchup != null)
                            {
                                MatchupPairings[i] = -1;
                                break;
                            }
                        }
                    }
                }
            }
        }

        public void AdvanceQuarter()
        {
            // No upper bound is enforced here; callers decide when the quarters run out.
            Quarter = Quarter + 1;
        }

        public RGamePlayer GetGamePlayerById(string id)
        {
            // Linear scan; returns the first player with a matching id, or null.
            foreach (RGamePlayer gamePlayer in Players)
            {
                if (gamePlayer.Id == id)
                    return gamePlayer;
            }
            return null;
        }

        public RPlayerCardInstance GetRPlayerCardInstanceById(string id)
        {
            // Null and empty ids return null before reaching TryGetValue, which would throw on a
            // null key.
            if (string.IsNullOrEmpty(id))
                return null;

            RPlayerCardInstance playerCard = null;
            if (PlayerCards.TryGetValue(id, out playerCard))
                return playerCard;
            return null;
        }

        public RActionCardInstance GetRActionCardInstanceById(string id)
        {
            if (string.IsNullOrEmpty(id))
                return null;

            RActionCardInstance actionCard = null;
            if (ActionCards.TryGetValue(id, out actionCard))
                return actionCard;
            return null;
        }

        public RAbility GetRAbilityById(string id)
        {
            // Player cards are searched before action cards, and the first ability with the id
            // wins. The order in which cards within each dictionary are visited follows dictionary
            // enumeration.
            foreach (KeyValuePair<string, RPlayerCardInstance> playerCard in this.PlayerCards)
            {
                RAbility ability = playerCard.Value.RuntimeAbilities.FirstOrDefault(x => x.Id == id);
                if (ability != null)
                    return ability;
            }

            foreach (KeyValuePair<string, RActionCardInstance> actionCard in this.ActionCards)
            {
                RAbility ability = actionCard.Value.RuntimeAbilities.FirstOrDefault(x => x.Id == id);
                if (ability != null)
                    return ability;
            }

            return null;
        }
    }
}
