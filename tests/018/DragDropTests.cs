using System.Linq;
using Melmedex.Core.Framework;
using Melmedex.DesignXplorer.DataModel;
using Xunit;

namespace Melmedex.Tests.P018
{
    /// <summary>A chart dragged from the workpage's toolbox onto the outline.</summary>
    public class DragDropTests
    {
        [Fact]
        public void AChartDraggedFromTheToolboxOntoAResponsePointIsMadeForIt()
        {
            int failed;
            string text = TableOperationsTests.Run(new[]
            {
                "GetEntityProperty Entity=$rp PropertyName=DisplayText -> rptext",
                // The toolbox opens (a click on it), then a click on the response surface cell and on its response point
                // in the outline: the toolbox lists the response point's charts.
                "select view=Toolbox select=\"Spider\"",
                "select select=$rscc",
                "select select=$rscc view=Data select=$rptext",
                "drag select=$rscc view=Toolbox select=\"Spider\" to=Data onto=$rptext",
            }, out failed);
            Assert.True(failed == 0, text);
            var project = Session.Current.Project;
            var spider = project.GetContainersByType("Melmedex.DesignXplorer.Commands.Addin:Evaluate")
                .SelectMany(c => project.GetDataReferencesByType(c, "SpiderChart")).Single();
            Assert.Equal("ResponsePoint", project.Bind<SpiderChartDataObject>(spider).ResponsePoint.Type);
        }
    }
}
