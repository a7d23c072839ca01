/*
 * Defines a player record on the engine's DataModel with first and last names stored as plain
 * strings, and a Game type that binds the engine's game model to this namespace's GamePlayer.
 */
namespace OBDALIA.DorraVio.Models {
    using System;
    using OBDALIA.CCGEngine;
    using OBDALIA.CCGEngine.Models;

    [Serializable]
    public class Player : DataModel {

        private string _firstName;
        public string FirstName {
            get { return _firstName; }
            set { _firstName = value; }
        }

        private string _lastName;
        public string LastName {
            get { return _lastName; }
            set { _lastName = value; }
        }

        public Player() { }
    }

    public class Game : OBDALIA.CCGEngine.Models.Game<GamePlayer> {
        public Game() { }
    }
}
