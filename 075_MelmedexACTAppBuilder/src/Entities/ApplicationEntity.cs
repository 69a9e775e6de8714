/*
 * Wraps a custom application tag as an IDE entity, keeping the tag in a CXmlTag component and
 * keeping the entity name and tag name in step.
 */
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Panels.Editor;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.Core;

namespace Melmedex.ACT.AppBuilder.Entities
{
    [IDEEntity("Application", "images/ide/wizard.png")]
    class ApplicationEntity : IDEEntity
    {
        public ApplicationEntity(IIDEEditor parent, CustomApplication tag, IDEProperties properties = null) : base(parent)
        {
            AddComponent(new CXmlTag(tag));
            // When creation properties are supplied, their "name" overrides the tag's name.
            // Otherwise the entity takes its name from the tag.
            if(properties != null) 
            {
                Name = properties.GetValue<string>("name");
                tag.Name = Name;
                return;
            }
            Name = tag.Name;
        }
    }
}
