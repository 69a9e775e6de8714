using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.TestUtils;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Data;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.Addins.Infrastructure.UnitTestUtilities
{
    public class CoreAddinUnitTestInitializer : ProjectUnitTestInitializer
    {
        public CoreAddinUnitTestInitializer()
        {
            // Global parameter functionality is at a UI level.
            // When looking for parameter manager GUI addin preferences when it is not available, an assertion occurs.
            // We are overriding the asserts to display as errors instead in this unit test initializer.
            Melmedex.Addins.Utilities.AllowPrefLoadFailures = true;
            // Set on the command type itself, so the flag stays set for later tests in the same
            // process.
            CreateSchematicCommand.AllowPrefLoadFailures = true;

            // Loads the addins.  This will allow the schematic component's modeltype
            // to be visible to the schematic model creator   
            LoadProjectSchematicAddin();
            LoadParameterManagerAddin();

            // The reset comes after both add-ins are loaded, so each test starts from a reset
            // project with their model types already registered.
            ResetCommand.InvokeAndWait(CurrentContext.AsCommandContext);
        }

        #region Addin Helper Functions

        private void LoadProjectSchematicAddin()
        {
            AddinManager.LoadAddinObject(new ProjectSchematicAddin());
        }

        private void LoadParameterManagerAddin()
        {
            AddinManager.LoadAddinObject(new ParameterManagerAddin());
        }
        #endregion
    }
}
