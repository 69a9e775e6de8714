/*
 * Top-level "Home" entity with no parent: it holds the IDEApp and an assignable Manager, and takes
 * its image from the entity info registered for its type.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.Core;

namespace Melmedex.ACT.AppBuilder.Entities
{
    [IDEEntity("Home", "images/ide/home.png")]
    public class IDERootEntity : IDEEntity
    {
        public IDERootEntity(IDEApp ide) : base(null)
        {
            IDEApp = ide;
            Name = "Home";
            Image = IDEEntityInfos.GetEntityInfo(GetType()).DefaultImage;
        }

        public Manager Manager
        {
            get; set;
        }
    }
}
