// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Makes the charts of the data it can chart.</summary>
    public interface IChartPlugin
    {
        bool CanChart(IProtectedContext context, DataReference drSourceData);
        List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData);
        GraphValidationType GetValidationType(IFullContext context, SourceKey sourceKey);
        void SetGraphDataFactory(GraphDataFactory factory);
        void UpdateChart(IFullContext context, SourceKey sourceKey);
    }
}
