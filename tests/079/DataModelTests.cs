/*
 * Exercises three parts of the data model, each against an object the test builds itself. First, a
 * workflow of two condition actions, the second attached to the first's "Then" event, is written
 * to XML and read back. Second, a property table holding one group with a row added is checked as
 * valid. Third, result XML with location "element" or "elemnode" is parsed to the matching
 * location value.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Language;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.Statements;
using Result = Melmedex.ACT.Core.XmlDataModel.Result;
using Xunit;

namespace Melmedex.Tests.P079
{
    public class DataModelTests
    {
        /// <summary>A repository of the test's own, apart from the process's.</summary>
        private class OwnRepository : Repository { }

        [Fact]
        public void AWorkflowWrittenToXmlIsReadBackFromItsMainAction()
        {
            var repository = new OwnRepository();
            ActionDefinition condition = ConditionAction.GetDefinition();
            // The category, then the action definition, are registered on the repository before
            // any instance is created from that definition.
            repository.RegisterCategory(condition.Category);
            repository.RegisterAction(condition);
            ActionInstance first = repository.CreateActionInstance(condition);
            first.AttachActionToEvent("Then", repository.CreateActionInstance(condition));

            // WriteToXml gets "Flow" and its output goes straight into ReadFromXml, so the
            // returned instance must still carry the one action attached to "Then".
            ActionInstance main = repository.ReadFromXml(repository.WriteToXml("Flow"));

            Assert.Single(main.GetActionsForEvent("Then"));
        }

        [Fact]
        public void ATableWhoseRowHoldsAGroupIsValidated()
        {
            var table = new LightPropertyTable("Table");
            table.Add(new LightPropertyGroup("Group"));
            table.AddRow();

            Assert.True(table.IsValid);
        }

        [Fact]
        public void AResultAtElementsOrElementNodesKeepsItsLocation()
        {
            // {0} takes the location attribute text; "elemnode" must map to ElementNode, so that
            // text need not match the enum name.
            const string result = "<result name=\"Stress\" version=\"1\" type=\"Scalar\" location=\"{0}\" />";
            Assert.Equal(ResultLocationEnum.Element, XmlReaders.ReadXml<Result>(string.Format(result, "element")).Location);
            Assert.Equal(ResultLocationEnum.ElementNode, XmlReaders.ReadXml<Result>(string.Format(result, "elemnode")).Location);
        }
    }
}
