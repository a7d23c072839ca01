/*
 * Checks the card model layer without running a game. Covers catalogue lookup through
 * ServerCardService, the PlayerCard range formulas, typed lookups in Metadata, the running-total
 * rule of Buff.GetBuffedValue and how Buff.LoadFromAbility reads ability metadata. Only the first
 * test calls Services.Initialize, because it builds instances from card ids. The other tests build
 * their models directly.
 */
using System;
using System.Collections.Generic;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Services;
using Xunit;

namespace OBDALIA.DorraVio.Tests
{
    /// <summary>
    /// Job 1, card definitions from the catalogue, and the card, metadata and buff rules they rest on.
    /// </summary>
    public class CardTests
    {
        [Fact]
        public void CardInstancesResolveTheirDefinitionsFromTheShippedCatalogue()
        {
            // Runs before the instances below are read, since they resolve their Card from card
            // ids.
            Services.Services.Initialize(new ServerCardService());

            PlayerCardInstance forward = new PlayerCardInstance() { CardIds = new[] { "pc-f01" } };
            Assert.Equal("pc-f01", forward.Card.Id);
            Assert.Equal("Toma Brevik", forward.Name);
            Assert.Equal(Position.FORWARD, forward.Position);
            Assert.Equal(8, forward.Offense);
            Assert.Equal(4, forward.Defense);
            // Two 0.55 and three 0.33 split FgPct 0.52, then rarity 4 scales by 0.9 + 0.1 * 4 / 6.
            Assert.Equal(0.55f / 0.88f * 0.52f * (0.9f + 0.4f / 6f), forward.TwoPointRange, 5);
            Assert.Equal(0.33f / 0.88f * 0.52f * (0.9f + 0.4f / 6f), forward.ThreePointRange, 5);
            Assert.Equal(0.06f, forward.DefenseRange, 5);

            ActionCardInstance prep = new ActionCardInstance() { CardIds = new[] { "ac-p01" } };
            Assert.Equal(ActionCardType.PREP, prep.Type);
            Assert.Equal(PlayType.OFFENSE, prep.PlayType);
            Assert.Equal("TestAbility", Assert.Single(prep.Abilities).ClassName);
            Assert.True(new ActionCardInstance() { CardIds = new[] { "ac-o03" } }.SecondHalfOnly);

            // An id missing from the catalogue gives a null Card rather than an exception.
            Assert.Null(new PlayerCardInstance() { CardIds = new[] { "no-such-card" } }.Card);
        }

        [Fact]
        public void PlayerCardRangesSplitFieldGoalsAndClampDefense()
        {
            // Worked example: 0.5 / (0.5 + 0.3) * 0.48 = 0.30 and 0.3 / 0.8 * 0.48 = 0.18. Rarity
            // 6 makes the scale 0.9 + 0.1 * 6 / 6 = 1.
            PlayerCard card = new PlayerCard() { TwoPtPct = 0.5f, ThreePtPct = 0.3f, FgPct = 0.48f, Rarity = 6 };
            Assert.Equal(0.30f, card.TwoPointRange, 5);
            Assert.Equal(0.18f, card.ThreePointRange, 5);
            card.Rarity = 0;
            // Rarity 0 leaves the scale at 0.9, so 0.30 * 0.9 = 0.27.
            Assert.Equal(0.27f, card.TwoPointRange, 5);

            // Missing percentages fall back to 0.20 and 0.05.
            PlayerCard unknown = new PlayerCard() { FgPct = 0.5f, Rarity = 6 };
            // With the fallbacks the split is 0.20 / 0.25 * 0.5 = 0.4 and 0.05 / 0.25 * 0.5 = 0.1.
            Assert.Equal(0.4f, unknown.TwoPointRange, 5);
            Assert.Equal(0.1f, unknown.ThreePointRange, 5);

            // DefenseRange stays between 0.05 and 0.08: negative defense gives the floor, 10
            // already reaches the cap and 25 stays on it.
            Assert.Equal(0.05f, new PlayerCard() { Defense = -3 }.DefenseRange, 5);
            Assert.Equal(0.08f, new PlayerCard() { Defense = 10 }.DefenseRange, 5);
            Assert.Equal(0.08f, new PlayerCard() { Defense = 25 }.DefenseRange, 5);
        }

        [Fact]
        public void MetadataKeepsEachTypeApartAndFallsBackToTheFirstEnumValue()
        {
            Metadata metadata = new Metadata();
            metadata.Ints["amount"] = 2;
            metadata.Floats["amount"] = 0.5f;
            metadata.Enums["type"] = "meter_speed";
            metadata.Enums["target"] = "nowhere";

            int amount;
            float share;
            string text;
            // One key can hold an int and a float at once because each type has its own store. A
            // string lookup under the same key fails, since nothing was stored there for that
            // type.
            Assert.True(metadata.GetMetadata("amount", out amount));
            Assert.Equal(2, amount);
            Assert.True(metadata.GetMetadata("amount", out share));
            Assert.Equal(0.5f, share);
            Assert.False(metadata.GetMetadata("amount", out text));

            BuffType type;
            // Enum names parse regardless of case, so "meter_speed" becomes METER_SPEED.
            Assert.True(metadata.GetMetadata<BuffType>("type", out type));
            Assert.Equal(BuffType.METER_SPEED, type);
            AbilityTarget target;
            // A name that does not parse returns false and sets the first enum member, here SELF.
            // A missing key does the same with OFFENSE.
            Assert.False(metadata.GetMetadata<AbilityTarget>("target", out target));
            Assert.Equal(AbilityTarget.SELF, target);
            Assert.False(metadata.GetMetadata<BuffType>("missing", out type));
            Assert.Equal(BuffType.OFFENSE, type);

            long notAnEnum;
            // Asking the generic overload for a type that is not an enum throws ArgumentException
            // instead of returning false.
            Assert.Throws<ArgumentException>(() => metadata.GetMetadata<long>("amount", out notAnEnum));
        }

        [Fact]
        public void BuffsApplyInOrderOnTheRunningTotalAndClampAtZero()
        {
            Buff plusTwo = new Buff("source", false) { Type = BuffType.OFFENSE, Delta = 2 };
            Buff twice = new Buff("source", false) { Type = BuffType.OFFENSE, Op = Buff.BuffOp.MULTIPLY, Multiplier = 2 };
            Buff defense = new Buff("source", false) { Type = BuffType.DEFENSE, Delta = 100 };

            // Worked example: OFFENSE buffs apply in list order, (10 + 2) * 2 = 24. The DEFENSE
            // buff is skipped because its type does not match.
            Assert.Equal(24f, Buff.GetBuffedValue(10, new List<Buff>() { plusTwo, twice, defense }, BuffType.OFFENSE));
            // In reversed order the result is 10 * 2 + 2 = 22, so list order changes the result.
            Assert.Equal(22f, Buff.GetBuffedValue(10, new List<Buff>() { twice, plusTwo }, BuffType.OFFENSE));

            // The clamp after each buff drops the deficit, so a later +2 starts again from 0.
            Buff minusFifteen = new Buff("source", false) { Type = BuffType.OFFENSE, Delta = -15 };
            // Worked example: 10 - 15 clamps to 0, then +2 gives 2 and not -3.
            Assert.Equal(2f, Buff.GetBuffedValue(10, new List<Buff>() { minusFifteen, plusTwo }, BuffType.OFFENSE));
            // With no buffs the base value itself is still clamped, so -4 becomes 0.
            Assert.Equal(0f, Buff.GetBuffedValue(-4f, new List<Buff>(), BuffType.OFFENSE));
        }

        [Fact]
        public void BuffsLoadFromAbilityMetadataAndNeedATypeAndTarget()
        {
            Ability ability = new Ability() { Id = "ability" };
            ability.Metadata.Enums["type"] = "DEFENSE";
            ability.Metadata.Enums["target"] = "TEAM";
            ability.Metadata.Ints["delta"] = 3;
            ability.Metadata.Floats["delta"] = 0.5f;

            // Op defaults to ADDITIVE when no "op" entry exists. Delta comes from the int entry
            // (3), not the float entry (0.5).
            Buff buff = Buff.LoadFromAbility(ability, "card", true);
            Assert.Equal(BuffType.DEFENSE, buff.Type);
            Assert.Equal(AbilityTarget.TEAM, buff.Target);
            Assert.Equal(Buff.BuffOp.ADDITIVE, buff.Op);
            Assert.Equal(3f, buff.Delta);

            ability.Metadata.Enums["op"] = "MULTIPLY";
            ability.Metadata.Floats["multiplier"] = 1.5f;
            // With op set to MULTIPLY, the loader takes Multiplier from the "multiplier" float
            // entry.
            Assert.Equal(1.5f, Buff.LoadFromAbility(ability, "card", true).Multiplier);

            ability.Metadata.Enums.Remove("target");
            // Once the target entry is gone, loading throws ArgumentException.
            Assert.Throws<ArgumentException>(() => Buff.LoadFromAbility(ability, "card", true));
        }
    }
}
