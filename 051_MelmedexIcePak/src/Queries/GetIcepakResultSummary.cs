/*
 * Returns the result summary set stored on a container's IcePak results data. Execute finds that
 * data by type, reads its ResultSummary property while holding a read lock on the data's own
 * container, and hands the set to the output.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.IceUtils;

namespace Melmedex.IcePak.Queries
{
    using Utilities = Melmedex.IceUtils.Utilities;
    [Query(Name = "GetIcepakResultSummary", Exposure = ExposureLevel.Editor)]
    [DataContainerMethodForJournaling(typeName: "Melmedex.IcePak.Core.Addin:SolutionContainer", propertyName: "GetIcepakResultSummary")]
    public class GetIcepakResultSummary : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<DataReferenceSet> ResultSummary;

        #region IQuery Members

        void IQuery.Execute(IQueryContext context)
        {
            DataReference setup = Utilities.GetDataReferenceFromContainerByType("IcePakResults",
                                                                                   context, Container);
            DataReferenceSet resultSummary = null;

            if (setup != null)
            {
                // The lock is released when the using block ends, even if the cast below throws.
                using (context.ContainerReadLock(setup.Container))
                {
                    resultSummary = (DataReferenceSet)context.Project.GetProperty(setup, "ResultSummary");
                }
            }

            // resultSummary is still null here when the container has no results data.
            Output.SetIfNotNull(ResultSummary, resultSummary);
        }

        #endregion
    }
}
