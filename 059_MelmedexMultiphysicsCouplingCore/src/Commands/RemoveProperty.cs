using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Removes an existing property from expert settings.
    /// </summary>
    [Command("RemoveExpertSettingsProperty",
        Exposure = ExposureLevel.Unspecified,
        Namespace = "MultiphysicsCoupling")]
    [DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "ExpertSettings", "RemoveProperty")]
    public partial class RemoveProperty : ICommand
    {
        #region Parameters
        /// <summary>
        /// Expert settings entity.
        /// </summary>
        [Parameter]
        public DataReference ExpertSettings;

        /// <summary>
        /// Property to be removed.
        /// </summary>
        [Parameter]
        public string Property;
        #endregion Parameters
       

        #region _Execute_
        /// <summary>
        /// Executes the RemoveProperty command.  DO NOT MODIFY.
        /// </summary>
        /// <param name="context">The command execution context for the ProjectSchematic addin.</param>
        /// 
        public void Execute(IFullContext context)
        {
            ExpertSettingsEntity propertyHolder;
            // The lock is taken on the container that owns the settings entity, and binding,
            // removal and the change signal all happen while it is held.
            using (var writeLock = context.ContainerWriteLock(this.ExpertSettings.Container))
            {
                // The result of TryBind is used without a null check, so a reference that does not
                // bind fails here.
                propertyHolder = context.Project.TryBind<ExpertSettingsEntity>(this.ExpertSettings);

                propertyHolder.RemoveParameter(this.Property);

                // Listeners are told that "Settings" changed, not the name of the removed
                // property.
                propertyHolder.SignalPropertyChanges("Settings");
            }
        }
        #endregion Execution
    }
}
