/*
 * Pairs an XML workflow data model with an Extension.
 */
namespace Melmedex.ACT.Core.Workflow
{
    public class WorkflowExtensionDefinition
    {
        public XmlDataModel.Workflow DataModel { get; set; }
        public Extension Extension { get; set; }
    }
}
