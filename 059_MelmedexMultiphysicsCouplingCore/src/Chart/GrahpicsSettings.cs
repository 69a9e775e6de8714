/*
 * Stores and reads a debug-only boolean flag, IsSceneGraphOn, on a SystemCouplingSettings data
 * object inside a solution container. The setter takes the container's write lock, creates the
 * settings object the first time it is needed, and then sets the flag; it only ever writes true.
 * The reader takes no lock and returns false while no settings object exists, so it can be called
 * before the setter has run.
 */
namespace Melmedex.MultiphysicsCoupling.Core.Chart
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Utilities;

    /// <summary>
    /// Defines the graphics settings
    /// </summary>
    public static class GrahpicsSettings
    {
        /// <summary>
        /// Sets the SceneGraph setting.
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <param name="solutionContainer">Solution container</param>
        public static void SetSceneGraphSetting(IFullContext context, DataContainerReference solutionContainer)
        {
            // Holding the write lock across the lookup, the creation and the property write keeps
            // them together as one update of the container.
            using (context.ContainerWriteLock(solutionContainer))
            {
                var settingsDataRef = context.Project.GetDataReferencesByType(solutionContainer, "SystemCouplingSettings").TryFirst();
                // A null reference means no settings object exists yet, so one is built and added
                // below.
                if (settingsDataRef == null)
                {
                    // Create the structure (if it doesn't exist already).
                    var structSpec = new DataEntitySpec("SystemCouplingSettings");

                    // The flag is a persistent input that is shown only at debug exposure and has
                    // the same value for every design point.
                    var isSceneGraphOnSpec = new BooleanSpec()
                    {
                        Exposure = ExposureLevel.DebugOnly,
                        Usage = SpecUsage.Input,
                        IsPersistent = true,
                        IsDesignPointInvariant = true
                    };

                    structSpec.AddMember("IsSceneGraphOn", isSceneGraphOnSpec);

                    var systemCouplingSettings = (DataObjectContainer)context.Project.GetContainerObject(solutionContainer, SCConstants.MagicKey);

                    var systemCouplingSettingsObj = new DynamicDataObject(structSpec, "systemCouplingSettings");

                    systemCouplingSettings.AddDataObject(systemCouplingSettingsObj);
                }

                // Looked up again so the object added above is found; when it already existed,
                // this returns the same first match.
                settingsDataRef = context.Project.GetDataReferencesByType(solutionContainer, "SystemCouplingSettings").TryFirst();
                if (settingsDataRef != null)
                {
                    context.Project.SetProperty(settingsDataRef, "IsSceneGraphOn", true);
                }
            }
        }

        /// <summary>
        /// Checks if the scene graph setting is on or not.
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <param name="solutionContainer">Solution container</param>
        /// <returns>Scene Graph setting</returns>
        public static bool IsSceneGraphSettingOn(IFullContext context, DataContainerReference solutionContainer)
        {
            bool isSceneGraphOnSetting = false;
            var settingsDataRef = context.Project.GetDataReferencesByType(solutionContainer, "SystemCouplingSettings").TryFirst();
            // Without a settings object the method reports false instead of failing.
            if (settingsDataRef != null)
            {
                 isSceneGraphOnSetting = (bool)context.Project.GetProperty(settingsDataRef, "IsSceneGraphOn");
            }

            return isSceneGraphOnSetting;
        }
    }
}
