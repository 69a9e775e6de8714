// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Data;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Turns the data of one kind of property into the chartable data of its curves.</summary>
    public interface IGraphData2
    {
        ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey);
        List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData);
        GraphValidationType GetValidationType(IFullContext context, SourceKey sourceKey);
        List<VariableStyle> GetVariableStyles(IFullContext context, DataReference chartedDataRef);
        DataReference UpdateChartReference(IFullContext context, SourceKey sourceKey);
    }
}
