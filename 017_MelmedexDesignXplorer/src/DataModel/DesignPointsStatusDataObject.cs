using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Counts of an update of design points: how many were to update, reused, submitted and failed,
    /// and the failure messages of the failed ones.
    /// </summary>
    [DataEntity("DesignPointsStatusDataObject", Exposure = ExposureLevel.Internal)]
    public class DesignPointsStatusDataObject : DataObject
    {
        [Spec(Default = null)]
        public DataReference Model;

        [Spec(Default = 0)]
        public int DesignPointsCount;

        [Spec(Default = 0)]
        public int OutOfDateCount;

        [Spec(Default = 0)]
        public int UpToDateReusedCount;

        [Spec(Default = 0)]
        public int UpToDateSubmittedCount;

        [Spec(Default = 0)]
        public int FailedSubmittedCount;

        [Spec(Default = "")]
        public string Failure;

        public DesignPointsStatusDataObject(string name, DataObjectContainer container, DataReference model)
            : base(name, container)
        {
            Model = model;
        }

        /// <summary>Starts the counts of a new update.</summary>
        public void Reset()
        {
            DesignPointsCount = 0;
            OutOfDateCount = 0;
            UpToDateReusedCount = 0;
            UpToDateSubmittedCount = 0;
            FailedSubmittedCount = 0;
            Failure = "";
        }

        /// <summary>Counts a failed design point and keeps its message.</summary>
        public void AddFailure(DataReference designPoint, string message)
        {
            FailedSubmittedCount++;
            Failure += (Failure.Length > 0 ? Environment.NewLine : "") + designPoint + ": " + message;
        }
    }
}
