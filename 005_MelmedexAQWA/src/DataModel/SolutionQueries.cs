/*
 * Two queries resolve a DataContainerReference to the solution data entity. Each takes a read lock
 * on the container only while fetching its container object, then releases it. Each then selects
 * the SolutionDataObject inside and returns its DataReference. GetSolutionProperties also writes
 * physics, solver and analysis type values onto that object first, so the properties view shows
 * them.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.AQWA.Commands;

namespace Melmedex.AQWA.DataModel
{
  /// <summary>
  /// Get the DataReference for the Solution data entity.
  /// </summary>
  [Query("GetSolution", Namespace = "AQWA", Exposure = ExposureLevel.Stable)]
  [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSolution", "GetSolution")]
  public class GetSolutionQuery : IQuery
  {
    /// <summary>Solution Container.</summary>
    [Parameter]
    public DataContainerReference Container;

    /// <summary>DataReference for the Solution data entity.</summary>
    [Parameter(IsReturnValue = true)]
    public Output<DataReference> ScriptEntity;

    public void Execute(IQueryContext context)
    {
      DataObjectContainer dataContainerObject = null;
      // The lock covers only the container lookup; the later reads and writes on the solution
      // object run after it is released.
      using (context.ContainerReadLock(Container))
      {
        dataContainerObject = (DataObjectContainer)context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);
      }
      // When no container object is found, ScriptEntity is left unset and the query ends without
      // an error.
      if (dataContainerObject != null)
      {
        // All SolutionDataObject instances in the container are gathered by type and reduced to
        // one through GetSingleItem.
        SolutionDataObject solutionDataObject = Melmedex.Utilities.ListOperations.GetSingleItem(dataContainerObject.GetDataObjectsByType<SolutionDataObject>());
        DataReference dataReference = solutionDataObject.GetDataReference();
        Output.SetIfNotNull(ScriptEntity, dataReference);
      }
    }
  }

  /// <summary>
  /// This is the GetSolutionProperties class definition.  Accesses the properties of this object for
  /// viewing in the properties view.
  /// </summary>
  [Query(Exposure = ExposureLevel.Private)]
  public class GetSolutionProperties : IQuery
  {
    [Parameter]
    public DataContainerReference Container;

    /// <summary>DataReference for the Solution data entity.</summary>
    [Parameter(IsOptional = true, IsReturnValue = true)]
    public Output<DataReference> PropertiesEntity;

    public void Execute(IQueryContext context)
    {
      DataObjectContainer dataContainerObject = null;
      using (context.ContainerReadLock(Container))
      {
        dataContainerObject = (DataObjectContainer)context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);
      }
      if (dataContainerObject != null)
      {
        SolutionDataObject solutionDataObject = Melmedex.Utilities.ListOperations.GetSingleItem(dataContainerObject.GetDataObjectsByType<SolutionDataObject>());
        DataReference dataReference = solutionDataObject.GetDataReference();
        // Set the Solution Dataobject Properties
        solutionDataObject.PhysicsType   = CoreAddin.GetPhysicsTypeString(context, Container);
        solutionDataObject.SolverType    = "AQWA";
        solutionDataObject.AnalysisType  = CoreAddin.GetAnalysisTypeString(context, Container);
        // The reference is taken before the properties are assigned, but it refers to the same
        // object that now holds them.
        Output.SetIfNotNull(PropertiesEntity, dataReference);
      }
    }
  }
}
