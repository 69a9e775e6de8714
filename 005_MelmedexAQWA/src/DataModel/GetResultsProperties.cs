namespace Melmedex.AQWA.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;

    /// <summary>
    /// This is the GetResultsProperties class definition.  Accesses the properties of this object for
    /// viewing in the properties view.
    /// </summary>
    [Query(Exposure = ExposureLevel.Hidden)]
    public class GetResultsProperties : IQuery
    {
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// DataReference for the Results data entity.
        /// </summary>
        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<DataReference> PropertiesEntity;

        /// <summary>
        /// Fills in the physics, solver and analysis type on the results object before returning
        /// it, so the properties view shows current values.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            DataObjectContainer srcCont = null;
            using (context.ContainerReadLock(Container))
                srcCont = context.Project.GetContainerObject(Container, Melmedex.AQWA.Commands.AQWACommandsStringConstants.MagicKey) as DataObjectContainer;
            if (srcCont != null)
            {
                // If the cast fails, no object is updated and the optional output stays unset.
                ResultsDataObject res = Melmedex.Utilities.ListOperations.GetSingleItem(srcCont.GetDataObjectsByType<ResultsDataObject>());
                DataReference propDR = res.GetDataReference();
                // These are written on every call, under the container lock, and overwrite whatever
                // values were stored before.
                string physicsType = CoreAddin.GetPhysicsTypeString(context, Container);
                string analysisType = CoreAddin.GetAnalysisTypeString(context, Container);
                using (context.ContainerReadLock(Container))
                {
                res.PhysicsType = physicsType;
                // The solver type is always the fixed string "AQWA", whatever the container holds.
                res.SolverType = "AQWA";
                res.AnalysisType = analysisType;
                }
                PropertiesEntity.SetIfNotNull(propDR);
            }
        }
    }
}
