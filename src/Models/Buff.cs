/*
 * Models a stat change from a card: a flat Delta or a Multiplier applied to one BuffType and aimed
 * at an AbilityTarget. LoadFromAbility builds one from an Ability's metadata. GetBuffedValue folds
 * a list of buffs over a starting value and asks each matching buff for its delta on the running
 * total. Each buff gets a fresh GUID Id and starts out ADDITIVE.
 */
using System;
using System.Collections.Generic;
using OBDALIA.DorraVio.Events.Cards;
using OBDALIA.DorraVio.Services;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Models
{
    [Serializable]
    public class Buff
    {
        public enum BuffOp
        {
            ADDITIVE = 0,
            MULTIPLY = 1
        }
        public Buff(string sourceCardInstanceId, bool isPlayerCard) 
        {
            SourceCardId = sourceCardInstanceId;
            SourceIsPlayer = isPlayerCard;
            this.Id = Guid.NewGuid().ToString();
            Op = BuffOp.ADDITIVE;
        }
        public string Id { get; set; }
        public BuffType Type { get; set; }
        public AbilityTarget Target { get; set; }
        public float Delta { get; set; }
        public float Multiplier { get; set; }
        public BuffOp Op { get; set; }

        public string SourceCardId { get; set; }
        public bool SourceIsPlayer { get; set; }

        /// <summary>
        /// Additive buffs return Delta whatever the start. Multiplicative ones return the change
        /// the multiplier makes: a start of 10 with Multiplier 1.5 gives 15 - 10 = 5.
        /// </summary>
        public float GetBuffDelta(int startingValue)
        {
            float delta = 0;
            if (Op == BuffOp.ADDITIVE)
            {
                delta = this.Delta;
            }
            else if (Op == BuffOp.MULTIPLY)
            {
                var newVal = (startingValue * this.Multiplier);
                delta = newVal - startingValue;
            }

            return delta;
        }

        /// <summary>
        /// Float twin of the int overload; both GetBuffedValue methods call this one, so each step
        /// works on the running float total.
        /// </summary>
        public float GetBuffDelta(float startingValue)
        {
            float delta = 0;
            if (Op == BuffOp.ADDITIVE)
            {
                delta = this.Delta;
            }
            else if (Op == BuffOp.MULTIPLY)
            {
                var newVal = (startingValue * this.Multiplier);
                delta = newVal - startingValue;
            }

            return delta;
        }

        /// <summary>
        /// Picks the target's Offense or Defense by Type; a null target or any other type gives 0.
        /// </summary>
        public float GetBuffDelta(RPlayerCardInstance target)
        {
            if (target == null) return 0f;

            if (Type == BuffType.OFFENSE)
                return GetBuffDelta(target.Offense);
            else if (Type == BuffType.DEFENSE)
                return GetBuffDelta(target.Defense);
            return 0f;
        }

        /// <summary>
        /// A negative start is clamped to 0. Matching buffs then apply in list order on the running
        /// total, with the result clamped at 0 after each step, and an empty list returns the
        /// clamped start. Order matters: from 10, +4 then x2 gives 14 then 28, while x2 then +4
        /// gives 20 then 24.
        /// </summary>
        public static float GetBuffedValue(int startingValue, List<Buff> buffs, BuffType type)
        {
            float ret = startingValue >= 0 ? startingValue : 0;
            foreach (var buff in buffs)
            {
                if (buff.Type == type)
                {
                    // ret is a float, so this resolves to the float overload of GetBuffDelta.
                    var delta = buff.GetBuffDelta(ret);
                    ret += delta;

                    ret = (ret < 0f) ? 0f : ret;
                }
            }

            return ret;
        }

        public static float GetBuffedValue(float startingValue, List<Buff> buffs, BuffType type)
        {
            var ret = (startingValue >= 0f) ? startingValue : 0f;
            foreach (var buff in buffs)
            {
                if (buff.Type == type)
                {
                    var delta = buff.GetBuffDelta(ret);
                    ret += delta;

                    ret = (ret < 0f) ? 0f : ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// Type and target must be present in the enum metadata, or an ArgumentException names the
        /// ability. Op is optional, and a missing or unparsable op keeps the constructor's
        /// ADDITIVE.
        /// </summary>
        public static Buff LoadFromAbility(Ability ability, string sourceCardInstanceId, bool sourceIsPlayerCard)
        {
            Buff buff = new Buff(sourceCardInstanceId, sourceIsPlayerCard);

            BuffType buffType;
            if (ability.Metadata.GetMetadata<BuffType>("type", out buffType))
                buff.Type = buffType;
            else
                throw new ArgumentException("No type was defined for buff ability [" + ability.Id + "]");

            AbilityTarget target;
            if (ability.Metadata.GetMetadata<AbilityTarget>("target", out target))
                buff.Target = target;
            else
                throw new ArgumentException("No target was defined for buff ability [" + ability.Id + "]");

            BuffOp op;
            if (ability.Metadata.GetMetadata<BuffOp>("op", out op))
                buff.Op = op;

            int deltaInt;
            float deltaFloat;
            float multiplier;

            // apply buff op
            if (buff.Op == BuffOp.ADDITIVE)
            {
                // Delta is looked up as an int first, then as a float; if neither entry exists,
                // Delta stays 0.
                if (ability.Metadata.GetMetadata("delta", out deltaInt))
                    buff.Delta = deltaInt;
                else if (ability.Metadata.GetMetadata("delta", out deltaFloat))
                    buff.Delta = deltaFloat;
            }
            else if (buff.Op == BuffOp.MULTIPLY)
            {
                // Without a multiplier entry Multiplier stays 0, so GetBuffDelta then returns
                // minus the starting value.
                if (ability.Metadata.GetMetadata("multiplier", out multiplier))
                    buff.Multiplier = multiplier;
            }

            return buff;
        }
    }
}
