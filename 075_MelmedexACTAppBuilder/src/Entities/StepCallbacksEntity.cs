/*
 * Child entity labelled "callbacks" that shares its step's Step tag through its own CXmlTag
 * component. It keeps a reference back to the owning StepEntity.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.AppBuilder.Entities
{
    [IDEEntity("callbacks", "images/ide/step.png")]
    public class StepCallbacksEntity : IDEEntity
    {
        public Step Tag { get { return GetComponent<CXmlTag>().GetTag<Step>(); } }
        public StepEntity StepEntity { get; private set; }
        public StepCallbacksEntity(IIDEEditor parent, StepEntity stepEntity, Step tag) : base(parent)
        {
            AddComponent(new CXmlTag(tag));
            StepEntity = stepEntity;
        }
    }
}
