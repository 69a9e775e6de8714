/*
 * Journaled command that appends a named property to an expert settings entity. It takes a write
 * lock on the container of the referenced entity and binds the reference to the entity. It then
 * adds the property and signals a change to "Settings", all while the lock is held.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Commands;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Adds a property to expert settings.
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "ExpertSettings", "AddProperty")]
    [Command("AddExpertSettingsProperty", Namespace = "MultiphysicsCoupling")]
    public class AddProperty : ICommand
    {
        /// <summary>Expert settings Entity.</summary>
        [Parameter] public DataReference ExpertSettings;
        /// <summary>Property to be added.</summary>
        [Parameter] public string Property;

        public void Execute(IFullContext context)
        {
            // The lock is scoped by using, so it is released even if binding or adding the
            // property throws.
            using (var writeLock = context.ContainerWriteLock(ExpertSettings.Container))
            {
                var expertSettings = context.Project.TryBind<ExpertSettingsEntity>(ExpertSettings);

                expertSettings.AddParameter(Property);
                // Raised inside the lock and after the add, so listeners notified of "Settings"
                // see the updated entity.
                expertSettings.SignalPropertyChanges("Settings");
            }
        }
    }
}
