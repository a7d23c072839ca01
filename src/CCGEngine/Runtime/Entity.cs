using System;

namespace OBDALIA.CCGEngine.Runtime
{
    /// <summary>
    /// Anything that exists during a match; each gets a new Id when made.
    /// </summary>
    [Serializable]
    public abstract class Entity
    {
        protected Entity()
        {
            Id = Guid.NewGuid().ToString();
        }

        public string Id { get; set; }
    }
}
