/*
 * Presents a SimLoad through IUserLoad. Each property reads or writes the wrapped load directly,
 * so changes land on the underlying entity.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.UserObject
{
    /// <summary>
    /// Implements <see cref="IUserLoad" />.
    /// </summary>
    public class UserLoad : UserEntity, IUserLoad
    {
        public UserLoad(SimLoad load) : base(load) { }

        protected SimLoad Entity { get { return (SimLoad)base.Entity; } }

        /// <summary>
        /// Color is stored as the entity's IntColor.
        /// </summary>
        public int Color { get { return Entity.IntColor; } set{ Entity.IntColor = value; } }

        public bool IsLoad { get { return Entity.IsLoad; } }

        public bool IsSupport { get { return Entity.IsSupport; } }

        public bool Suppressed { get { return Entity.Suppressed; } set { Entity.Suppressed = value; } }

        /// <summary>
        /// The child is created by the wrapped load, which already returns it as IUserLoad.
        /// </summary>
        public IUserLoad CreateChild(string name)
        {
           return Entity.CreateChild(name);
        }
    }
}
