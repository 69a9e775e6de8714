/*
 * Sets up a project-scope migration from the old container type identifier to the new one, under a
 * fixed handler name. The base container-type-change handler is given these values, and the
 * constructor adds only the target versions.
 */
using Melmedex.Core.Persistence.Migration;
using System;

namespace Melmedex.ACT.WorkBench
{
	/// <summary>
	/// Handles Migration between OBRITEC and ACT Container types.
	/// </summary>
	internal class OBRITECToACTContainerTypeChangeMigrationHandler : MigrationHandlerForContainerTypeChange
	{
		private static string _oldContainerType = @"Melmedex.OBRITEC.Core.Addin:ACTCustomComponentContainerType";
		private static string _newContainerType = @"Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType";
		private static string _handlerName = @"Melmedex.OBRITEC.Core.Addin:OBRITECContainerTypeChangedHandler";
		#region Constructor
		public OBRITECToACTContainerTypeChangeMigrationHandler()
			: base(_handlerName,
					Melmedex.Core.Persistence.PersistenceScope.Project,
					_oldContainerType,
					_newContainerType)
		{
			// Both target versions are set in the constructor body, after the base constructor has
			// run, because they are properties rather than base constructor arguments.
			this.TargetFrameworkVersion = new Version(17, 0, 191, 0);
			this.TargetPersistableModelVersion = new Version(3, 1);
		}
		#endregion
	}
}
