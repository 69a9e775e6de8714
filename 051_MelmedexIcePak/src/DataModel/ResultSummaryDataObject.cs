/*
 * Declares a non-persistent data entity for read usage that holds one result summary row:
 * identifying strings plus numeric statistics, each field exposed under its Spec label.
 */
using System;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.IcePak.DataModel
{
    [DataEntity("IcePakResultSummary", Exposure = ExposureLevel.Application, Usage = SpecUsage.Read, IsPersistent = false)]
    class ResultSummaryDataObject : DataObject
    {
        [Spec(Label = "SolutionID")]
        public string SolutionID;
        [Spec(Label = "Time")]
        public double Time;
        [Spec(Label = "Object")]
        public string Object;
        [Spec(Label = "Section")]
        public string Section;
        [Spec(Label = "Sides")]
        public string Sides;
        [Spec(Label = "Value")]
        public string Value;
        /// <summary>
        /// Min through Total are doubles, while Value, Sides and AreaRVolume are strings.
        /// </summary>
        [Spec(Label = "Min")]
        public double Min;
        [Spec(Label = "Max")]
        public double Max;
        [Spec(Label = "Mean")]
        public double Mean;
        [Spec(Label = "Stdev")]
        public double Stdev;
        [Spec(Label = "Total")]
        public double Total;
        [Spec(Label = "AreaRVolume")]
        public string AreaRVolume;
        [Spec(Label = "Mesh")]
        public string Mesh;

        /// <summary>
        /// Only forwards the name and container to DataObject. Fields keep their defaults, null
        /// strings and zero doubles, until assigned.
        /// </summary>
        public ResultSummaryDataObject(string name, DataObjectContainer container)
            : base(name, container)
        { }
    }
}
