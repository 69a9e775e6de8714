/*
 * Child entity labelled "properties" that shares its step's Step tag through its own CXmlTag
 * component. It keeps a reference back to the owning StepEntity.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.AppBuilder.Entities
{
    [IDEEntity("properties", "images/ide/step.png")]
    public class StepPropertiesEntity : IDEEntity
    {
        public Step Tag { get { return GetComponent<CXmlTag>().GetTag<Step>(); } }
        public StepEntity StepEntity { get; private set; }
        public StepPropertiesEntity(IIDEEditor parent, StepEntity step, Step tag) : base(parent)
        {
            AddComponent(new CXmlTag(tag));
            StepEntity = step;
        }
    }
}
