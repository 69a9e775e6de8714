/*
 * Lists the data references of one point type under a model's evaluation container, ordered by the
 * number in each reference's name qualifier. Subclasses call DoExecute with a model and a type
 * name, and get null when the model has no evaluation container.
 */
namespace Melmedex.DesignXplorer.Queries
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.DataModel;
    using System.Linq;

    public abstract class GetPointsBaseQuery
    {
        protected GetPointsBaseQuery()
        {
        }

        public DataReferenceSet DoExecute(IQueryContext context, DataReference model, string pointType)
        {
            DataReferenceSet referenceset;
            EvaluationContainer evaluationContainerObject = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, model);
            if (evaluationContainerObject != null)
            {
                // The container's references are read and sorted while its read lock is held.
                using (context.ContainerReadLock(evaluationContainerObject.ContainerReference))
                {
                    referenceset = new DataReferenceSet(from dataref in context.Project.GetDataReferencesByType(evaluationContainerObject.ContainerReference, pointType)
                        orderby GetNameQualifierIndex(dataref)
                        select dataref);
                }
            }
            else
            {
                return null;
            }
            return referenceset;
        }

        /// <summary>
        /// Qualifiers that are not integers count as 0, so qualifiers "10", "2" and "x" sort as
        /// "x", "2", "10".
        /// </summary>
        private static int GetNameQualifierIndex(DataReference dataref)
        {
            int index;
            return int.TryParse(dataref.DataIdentifier.NameQualifier, out index) ? index : 0;
        }
    }
}
