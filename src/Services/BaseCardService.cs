/*
 * Abstract card service: subclasses fetch a card by id as a requested Card subtype, and an Ability
 * by id.
 */
using OBDALIA.DorraVio.Events.Abilities;
using OBDALIA.DorraVio.Models;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Services
{
    public abstract class BaseCardService : ICardService<Card>
    {
        public abstract TCardInheritor GetCard<TCardInheritor>(string cardId) where TCardInheritor : Card, new();
        public abstract Ability GetAbility(string id);
    }
}
