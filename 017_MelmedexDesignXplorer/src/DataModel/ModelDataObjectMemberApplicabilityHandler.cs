using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;

namespace Melmedex.DesignXplorer.DataModel
{
	/// <summary>
	/// Combines the base rules with the model object's own rules, then hides advanced members
	/// unless the user preference shows them.
	/// </summary>
	public class ModelDataObjectMemberApplicabilityHandler
	{
		/// <summary>
		/// Determines which members of the DataModel data object are applicable
		/// </summary>
		/// <param name="typeSpec">The DataModel data object's type spec</param>
		/// <param name="obj">The DataModel data object</param>
		/// <param name="data">The state of the DataModel data object</param>
		/// <param name="context">The query context</param>
		/// <returns>List of the disabled data specs from the DataModel data object type spec</returns>
		public static string[] GetApplicableMembers( TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context )
		{
			List<string> ret = ModelDataObject.GetApplicableMembers( typeSpec, obj, data, context );
            Melmedex.Core.DataModel.DataReference modelTableReference = (Melmedex.Core.DataModel.DataReference)obj;
            Melmedex.DesignXplorer.DataModel.ModelDataObject modelTable;

            // The model is bound under a read lock on its container; its own applicability rules
            // are read after the lock is released.
            using ( context.ContainerReadLock(modelTableReference.Container) )
            {
                modelTable = context.Project.Bind<DataModel.ModelDataObject>(modelTableReference);
            }

            ret.AddRange( modelTable.GetApplicableMembers(data) );

            // The preference value is cast straight to bool, so it must be stored as a boolean.
            bool showAdvancedVal = (bool)Utilities.Singleton<Commands.PreferencesHelper>.Instance.GetDXPreference( "DX_ShowAdvancedOptions" );

		    List<string> list = new List<string>();
            foreach ( string item in ret )
            {
                // Every returned name must be a member of the type spec, or ds is null and the
                // Exposure read throws.
                DataSpec ds = typeSpec.GetMember(item);
                // Order and duplicates from ret are kept; only advanced members are dropped when
                // the preference is off.
                if (ds.Exposure != ExposureLevel.Advanced || showAdvancedVal == true)
                {
                    list.Add(item);
                }
            }

            return list.ToArray();
	}

    }
}
