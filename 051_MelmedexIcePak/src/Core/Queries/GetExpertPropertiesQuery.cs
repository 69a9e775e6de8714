/*
 * Finds the first ExpertProperties object in an Icepak solution container while holding a read
 * lock on it, and returns its data reference, or null when the container has none.
 */
namespace Melmedex.Icepak.Core.Queries
{
  using System.Linq;
  using Melmedex.Addins.Infrastructure.Solving.Data;
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataModel.DataObjects;
  using Melmedex.Core.DataModel.ProjectSystem;
  using Melmedex.Core.DataSpecs;

  /// <summary>
  /// The expert solver properties kept in an Icepak solution container.
  /// </summary>
  [Query("GetExpertProperties", Namespace = "Icepak", Exposure = ExposureLevel.Internal)]
  public class GetExpertPropertiesQuery : IQuery
  {
    [Parameter]
    public DataContainerReference Container;

    [Parameter(IsOptional = true, IsReturnValue = true)]
    public Output<DataReference> ExpertProperties;

    public void Execute(IQueryContext context)
    {
      // The container object is looked up under the Icepak container key before the lock is taken;
      // only reading its data objects happens inside the read lock.
      DataObjectContainer container = context.Project.GetContainerObject(Container, Melmedex.IcePak.Core.Addin.IcepakContainerKey);
      using (context.ContainerReadLock(Container))
      {
        // If the container holds several ExpertProperties objects, only the first one is used.
        ExpertProperties properties = container.GetDataObjectsByType<ExpertProperties>().FirstOrDefault();
        Output.SetIfNotNull(ExpertProperties, properties == null ? null : properties.GetDataReference());
      }
    }
  }
}
