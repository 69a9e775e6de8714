/*
 * Plain "Resources" container entity that adds no behaviour beyond the base entity.
 */
using Melmedex.ACT.AppBuilder.Attributes;

namespace Melmedex.ACT.AppBuilder.Entities
{
    [IDEEntity("Resources", "images/ide/extension.png")]
    internal class ResourcesEntity : IDEEntity
    {
        public ResourcesEntity(IIDEEditor parent) : base(parent)
        {
        }
    }
}
