using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.FEModeler;

namespace Melmedex.FEModeler.Core.Queries
{

	/// <summary>
	/// <para type="description">
	/// Returns the reference of the container's FEMSetup data entity.
	/// </para>
	/// </summary>
    [Query("GetFEMSetup", Namespace = "FEModeler", Exposure = ExposureLevel.Public, DeprecatedAlias = "GetOutputSetup")]
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "GetFEMSetup")]
	public class GetFEMSetupQuery : IQuery
	{
		/// <summary>
		/// <para type="description">
		/// Container DataReference 
		/// </para>
		/// </summary>
        [Parameter]
        public DataContainerReference Container;

		/// <summary>
		/// <para type="description">
		/// Name of the entity
		/// </para>
		/// </summary>
        [Parameter]
        public string Name;

		/// <summary>
		/// <para type="description">
		/// The reference of the FEMSetup data entity
		/// </para>
		/// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Setup;
		
        #region  Execute function
        public void Execute(IQueryContext context)
        {
		    // Held for the whole enumeration. Setup.Set runs inside the lock, and the early return
		    // releases it.
		    using (context.ContainerReadLock(Container))
			{
				foreach (DataReference entityRef in context.Project.GetDataReferencesByType(Container, "FEMSetup"))
				{
					// Ordinal, case-sensitive comparison, and the first match wins. If two setups
					// share a name, the enumeration order decides which is returned.
					if (entityRef.Name == Name)
					{
                        Setup.Set(entityRef);
						return;
					}
				}
			}
          
	        // Reached only when the loop finds no match, including when the container holds no
	        // FEMSetup entities. The read lock has already been released by this point.
	        throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("Setup of name {0} not found in container {1}.", Name, Container.Name));

        }
        #endregion
    }
}
