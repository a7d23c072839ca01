/*
 * Card service whose GetAbility builds a new Ability on each call, with a fresh GUID Id and the
 * fixed ClassName TestAbility.
 */
using System;
using OBDALIA.DorraVio.Models;

namespace OBDALIA.DorraVio.Services
{
    public partial class ServerCardService : BaseCardService
    {
        private Random _rnd = new Random();

        public ServerCardService() : base()
        {

        }

        public override Ability GetAbility(string id)
        {
            Ability ability = new Ability();
            ability.Id = Guid.NewGuid().ToString();
            ability.ClassName = "TestAbility";
            return ability;
        }
    }
}
