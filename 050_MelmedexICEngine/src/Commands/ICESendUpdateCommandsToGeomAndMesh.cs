/*
 * Two internal commands take a data container, find the system that owns it, then find that
 * system's Geometry or Mesh container and forward update work to it. The geometry command requests
 * a geometry update only when a Geometry container is found. The mesh command can reset the mesh,
 * then refreshes it, sends a setup script built from the converted mesh settings, and updates the
 * model. It saves the current property string first and restores it afterwards. If the update
 * fails and resetOption is 0, it exits the mesh, publishes a message with the crank angle, and
 * runs the reset, refresh, setup and update sequence once more.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic.Queries;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Melmedex.ICEngine.Commands;

namespace Melmedex.ICEngine.Commands
{
    [Command("ICESendUpdateCommnadToGeom", Namespace = "ICEngine", Exposure = ExposureLevel.Internal)]
    public partial class ICESendUpdateCommnadToGeom : ICommand
    {
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef;

        public void Execute(IFullContext context)
        {
            Melmedex.Core.DataModel.DataReference systemComponentReference = null;
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference geomContainerReference = null;

            // If no system reference is found, geomContainerReference stays null and no update is
            // requested.
            systemComponentReference = Addin.GetSystemReferenceFromContainerReference(context, contRef);
            if (systemComponentReference != null)
            {
                geomContainerReference = GetContainerForSystemComponentQuery.InvokeAndWait(systemComponentReference, "Geometry");
            }

            var args = new ArgumentDictionary();
            args.Add("Container", geomContainerReference);

            if (geomContainerReference != null)
            {
                // Waiting on the invocation means the command returns only after the geometry
                // update has finished.
                CurrentContext.AsCommandContext.InvokeAsync("DesignModeler.UpdateGeometry", args).Wait();
            }
        }
    }

    [Command("ICESendUpdateCommnadToMesh", Namespace = "ICEngine", Exposure = ExposureLevel.Internal)]
    public partial class ICESendUpdateCommnadToMesh : ICommand
    {
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef;

        /// <summary>
        /// Used only in the failure message, formatted with two decimals: 12.5 becomes "12.50".
        /// </summary>
        [Parameter]
        public double crankAngle;

        /// <summary>
        /// With 1, the model is reset before the refresh and the saved mesh session variable is
        /// written back. With 0, a failed key grid mesh state raises an exception, and failures are
        /// recovered in the catch block.
        /// </summary>
        [Parameter]
        public int resetOption;

        [Parameter]
        public string meshSettings;

        public void Execute(IFullContext context)
        {
            Melmedex.Core.DataModel.DataReference systemComponentReference = null;
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference meshContainerReference = null;

            systemComponentReference = Addin.GetSystemReferenceFromContainerReference(context, contRef);
            if (systemComponentReference != null)
            {
                meshContainerReference = GetContainerForSystemComponentQuery.InvokeAndWait(systemComponentReference, "Mesh");
            }

            string metadataString = "", meshMetadata = "";
            // Both outputs come from meshSettings. Both go into the setup script, and
            // metadataString is also stored as the property string before each update.
            ICUtility.convertToAMPSettingString(meshSettings, out metadataString, out meshMetadata, context);

            var dcRefList = new ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>(new List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>());
            var args = new ArgumentDictionary();
            // Snapshot of the property string, restored at the end or before a rethrow.
            string ampSetting = ICUtility.GetAMPropertyString(context);
            string ampMeshSetting = "";
            // ampMeshSetting is filled by ref here so it can be written back after a reset.
            ICUtility.GetMeshAMPSessionVariable("ICEnginePanel", ref ampMeshSetting, context);
            try
            {
                args.Add("Container", meshContainerReference);

                // The reset runs before the refresh and only when a Mesh container was found.
                if (meshContainerReference != null && resetOption == 1)
                {
                    context.InvokeAsync("Meshing.ResetModel", args).Wait();
                }

                if (meshContainerReference != null)
                {
                    context.InvokeAsync("Meshing.RefreshModel", args).Wait();
                }

                if (resetOption == 1)
                {
                    ICUtility.SetMeshAMPSessionVariable("ICEnginePanel", ampMeshSetting, context);
                }
                // Each invocation takes a different set of keys, so the arguments are cleared and
                // rebuilt between calls.
                args.Clear();
                args.Add("Container", meshContainerReference);
                // Builds script text that calls ICEngineSetupMesh with metadataString, "True" and
                // meshMetadata as quoted string arguments.
                var meshScript = ICUtility.lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.ICEngineSetupMesh(\"" + metadataString + "\",\"True\" , \"" + meshMetadata + "\");";
                args.Add("Command", meshScript);
                context.InvokeAsync("Meshing.SendCommand", args).Wait();
                args.Clear();
                args.Add("Container", meshContainerReference);
                args.Add("RemainingDownstreamContainers", dcRefList);
                // The new metadata is stored before UpdateModel, so the update runs with it.
                ICUtility.SetAMPropertyString(metadataString, context);
                if (meshContainerReference != null)
                    context.InvokeAsync("Meshing.UpdateModel", args).Wait();

                // The check runs only while a key grid update is active. A false mesh state with
                // resetOption 0 throws, and the catch below turns that into the recovery path.
                if (KeyGridUpdater._isUpdteActive)
                {
                    if (!KeyGridUpdater._updaterActive.GetMeshState() && resetOption == 0)
                        throw new Melmedex.Core.Commands.UserReadableFailureException("Mesh Failed");
                }
            }
            catch
            {
                // Only a failure with resetOption 0 is recovered below; with any other value the
                // saved property string is restored and the exception is passed on to the caller.
                if (resetOption != 0)
                {
                    ICUtility.SetAMPropertyString(ampSetting, context);
                    throw;
                }

                // Recovery exits the mesh and reports the crank angle, e.g. 360 gives "Resetting
                // Mesh at 360.00. Mesh Regeneration failed".
                Addin.ExitMesh(contRef, context);
                args.Clear();
                args.Add("Container", meshContainerReference);
                string s = "Resetting Mesh at " + crankAngle.ToString("F2") + ". Mesh Regeneration failed";

                ICUtility.PublishFrameworkMessage(contRef, s, context);

                if (meshContainerReference != null)
                {
                    // Mirrors the main sequence, except that this path always resets first.
                    context.InvokeAsync("Meshing.ResetModel", args).Wait();
                    context.InvokeAsync("Meshing.RefreshModel", args).Wait();

                    if (meshContainerReference != null)
                    {
                        ICUtility.SetMeshAMPSessionVariable("ICEnginePanel", ampMeshSetting, context);
                        args.Clear();
                        args.Add("Container", meshContainerReference);
                        var meshScript = ICUtility.lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.ICEngineSetupMesh(\"" + metadataString + "\",\"True\" , \"" + meshMetadata + "\");";
                        args.Add("Command", meshScript);
                        context.InvokeAsync("Meshing.SendCommand", args).Wait();
                    }


                    args.Clear();
                    args.Add("Container", meshContainerReference);
                    args.Add("RemainingDownstreamContainers", dcRefList);
                    ICUtility.SetAMPropertyString(metadataString, context);

                    if (meshContainerReference != null)
                        context.InvokeAsync("Meshing.UpdateModel", args).Wait();
                }
            }


            // Restores the snapshot after a successful run or a recovery; the rethrow path has
            // already restored it itself.
            ICUtility.SetAMPropertyString(ampSetting, context);


        }
    }
}
