using System;

using Melmedex.Core.Units;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.ProjectSchematic.Queries;


namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// <para>Opens the Meshing editor.  If the editor has never been opened, the command will import the geometry file associated with the Geometry cell in the
    /// Mesh system.
    /// </para>
    /// </summary>
    /// 
    /// <example>
    /// <para>
    /// To edit the mesh component with default optional parameter values:
    /// </para>
    /// <code>
    ///   mesh.Edit()
    /// </code>
    /// 
    /// <para>
    /// Or by specifying optional parameter values:
    /// </para>
    /// <code>
    ///   mesh.Edit(Interactive=True )
    /// </code>
    /// </example>
	[Command("EditModel",
		 Namespace = "Meshing",
	     Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
	[DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "Edit")]
    public class EditModel : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// The system's container object
        /// </summary>
        [Parameter(IsOptional = false)]
        public DataContainerReference Container;

        /// <summary>
        /// Specifies whether the editor should open in interactive mode. The default value is true.
        /// </summary>
		[Parameter(IsOptional = true, Default = true)]
		public Boolean Interactive;

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, bool Interactive)
        {
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, new EditModel { Container = Container, Interactive = Interactive }).Wait();
        }

        /// <summary>
        /// Command processing code
        /// </summary>
        /// <param name="context"></param>
        public override void ExecuteCommand(IFullContext context)
        {
			// A busy application is ignored here so the command still goes on to set up and view
			// the model.
			try
			{
			    if (Interactive && Addin.StaticHelper.ApplicationManager != null)
			    {
			        ExternalProcessHandlers.StartAndInitializeSimulationViaApplicationManager(context, Container);
			    }
			    else
			    {
			        ExternalProcessHandlers.StartAndInitializeSimulation(context, Container, !Interactive, false);
			    }
			}
			catch (Melmedex.Core.Commands.ApplicationBusyException)
			{
			}

            // ICE engine meshes need their panel values, solver and check-file paths pushed to the
            // editor script after it starts.
            if (IsICEngineSystem(context))
            {
                ICEExecuteScriptCommand(context);
            }

            try
			{
                ViewModel(context, Container);
            }
            catch (Exception)
            {
                // If viewing fails, the mesher instance started above is closed before the error
                // is passed on, so no half-set-up editor is left open.
                ExternalProcessHandlers.CloseOpenInstancesOfSimulation(context, Container, false);
                throw;
            }
			try
			{
				// Busy errors are swallowed so a refresh that cannot run now does not fail an edit
				// that already opened.
				Addin.ForceRefreshIfNotPreviouslyConsumed(context, Container);
			}
			catch (Melmedex.Core.Commands.ApplicationBusyException)
			{
			}
        }


        public override void ValidateArguments(IFullContext context)
        {
            // Make sure Container att is correct
            string ctype = context.Project.GetContainerType(Container);
            // Throws if the container is not a meshing simulation model; a null type from the
            // project would throw NullReferenceException instead.
            if (! ctype.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
			{
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
			}
        }

        /// <summary>
        /// View/edit the model
        /// </summary>
        private void ViewModel(IFullContext context, DataContainerReference modelContainer)
		{
            DataSourceHelper dsHelper = new DataSourceHelper(context);
            DataReference model = dsHelper.GetEntity(modelContainer, "MechanicalModel");
            DataReference simConnection = dsHelper.GetEntity(model.Container, "SimulationConnection");
            Melmedex.Meshing.Core.DataModel.SimulationConnection meshingWrapper = Addin.GetSimulationConnectionObject(context, simConnection);

            // Make journal executing model parent instead of mesh component
            Addin.UpdateParentContextForJournal(context, Container);

            // Viewing is skipped when there is no connection or the mesher has no UI, e.g. when it
            // was started non-interactively.
            if (meshingWrapper != null && meshingWrapper.IsRunningUI())
            {
                int modelId = DataModelHelper.GetProperty<int>(context, model, "ModelId");


                try
                {
                    meshingWrapper.MeshingApplicationApi.ViewGeometry(modelId);
                }
                catch (Melmedex.Core.Commands.ApplicationBusyException)
                {
                    // ignore exception, should not happen. Adding due to
                    // possible direct TUI access - which breaks the
                    // re-entrancy rules mentioned in IQueryContext.cs
                }
                catch (InvalidOperationException)
                {
					// ignore the errors here related to Mesher windows being opened for 
					// only viewing geometry


					// Refresh cell state because it may be in error state on server.
                    StateHelper.SetCellAttentionRequired(context, model);
                }

				// Runs even after a swallowed view error, so the workbench is always reactivated
				// once the UI is running.
				meshingWrapper.MeshingApplicationApi.ActivateWB();
				
			}
		}
        private bool IsICEngineSystem(IFullContext context)
        {
            bool isICEngineMesh = false;

            DataReference system = null;
            DataReference masterComponentRef = GetMasterComponentForContainerQuery.InvokeAndWait(context, Container);

            if (masterComponentRef != null)
            {
                system = GetSystemForComponentQuery.InvokeAndWait(context, masterComponentRef);
            }

            // Only a system whose base name is exactly "ICE" counts; a missing master component or
            // system gives false.
            if (system != null && system.BaseName == "ICE")
            {
                isICEngineMesh = true;
            }
            return isICEngineMesh;
        }

        private void ICEExecuteScriptCommand(IFullContext context)
        {
            DataSourceHelper dsHelper = new DataSourceHelper(context);
            DataReference meshDataReference = dsHelper.GetEntity(Container, "MechanicalSystemType");

            string panelValues = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(meshDataReference,
                        "ICEngineMeshPanelValues");

            bool autoSetupMesh = (bool)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(meshDataReference,
                        "ICEngineAutoSetup");

            // A missing panel value is treated as empty, so the replace calls below and the script
            // call never see null.
            if (panelValues == null)
            {
                panelValues = "";
            }

            // adding refMesh size in panelvalue
            if (panelValues != "")
            {
                Quantity refMeshSize = (Quantity)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(meshDataReference,
                        "RefMeshSize");
                if (refMeshSize.GetConvertedValue("mm") > 0)
                {
                    // The reference size is always appended in millimetres and only when positive;
                    // e.g. 2.5 mm adds ";RefSize-2.5". An empty panel string gets no size at all.
                    panelValues += ";RefSize-" + refMeshSize.GetConvertedValue("mm");
                }
            }

            // keep the panel values inside the script's string literal
            string scriptPanelValues = panelValues.Replace(@"\", @"\\").Replace("\"", "\\\"");

            //pass solver setup option selected
            string solverName = ICEGetSolver(context);
            string forteMeshFilePath = ICEGetForteMshFilePath(context);

            string commandText = "";
            string normalFilePath = ICEGetDMNSFilePath(context);
            // The error file path is derived from the already escaped normal path, so it carries
            // the same escaping; e.g. a path ending "iceSurfaceNSDM.txt" gives
            // "iceSurfaceNSDM.txt.MSH.Error".
            string errFilePath = normalFilePath + ".MSH.Error";

            // there is some reason of using applet list layer instead of
            // this.UtilitySubModuleCollection.Item(0).EmbeddedWBItemCollection.Item(0).EmbeddedWB.Script.wbAddinScriptObject
            // because making Script.wbAddinScriptObject.ICEngineSetupMesh false here was not helping solve problem of mesh init when attach to sol
            if (solverName == "Forte")
            {
                commandText =
                    "var ICEDS = WB.AppletList.Applet(\"DSApplet\").App; " +
                    "if(typeof(ICEDS.Script.wbAddinScriptObject) != \"number\") " +
                    "{ICEDS.Script.wbAddinScriptObject.ICEngineSetSolverParameters(\"" + solverName + "\",\"" + forteMeshFilePath + "\");" +
                    "ICEDS.Script.wbAddinScriptObject.ICEngineSetupMesh(\"" + scriptPanelValues + "\",\"" + autoSetupMesh + "\");}";
            }
            else
            {
                commandText =
                    "var ICEDS = WB.AppletList.Applet(\"DSApplet\").App; " +
                    "if(typeof(ICEDS.Script.wbAddinScriptObject) != \"number\") " +
                    "{ICEDS.Script.wbAddinScriptObject.ICEngineSetNSCheckPaths(\"" + normalFilePath + "\",\"" + errFilePath + "\");" +
                    "ICEDS.Script.wbAddinScriptObject.ICEngineSetupMesh(\"" + scriptPanelValues + "\",\"" + autoSetupMesh + "\");}";
            }
            SendCommand.InvokeAndWait(Container, commandText, "Javascript");
        }

        private string ICEGetSolver(IFullContext context)
        {
            // Returns an empty string for non-ICE systems, which then takes the Fluent (non-Forte)
            // script branch.
            string solverName = "";
            DataReference system = null;
            DataReference masterComponentRef = GetMasterComponentForContainerQuery.InvokeAndWait(context, Container);

            if (masterComponentRef != null)
            {
                system = GetSystemForComponentQuery.InvokeAndWait(context, masterComponentRef);
            }

            if (system != null && system.BaseName == "ICE")
            {
                DataContainerReference icSystemContainer = GetContainerForSystemComponentQuery.InvokeAndWait(system, "ICE");
                DataReference icSystem = null;
                using (context.ContainerReadLock(icSystemContainer))
                {
                    // Takes the first ICEData entity in the ICE container; an empty result throws
                    // here instead of returning a solver name.
                    icSystem = (context.Project.GetDataReferencesByType(icSystemContainer, "ICEData"))[0];
                }

                int solverType = (int)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(icSystem, "ICSolver");
                // Only 0 maps to Fluent; any other solver value, including unknown ones, is
                // treated as Forte.
                if (solverType == 0)
                {
                    solverName = "Fluent";
                }
                else
                {
                    solverName = "Forte";
                }
            }
            return solverName;
        }

        /// <summary>
        /// Method to get path of NormalSurfaceMesh file.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>       
        private string ICEGetDMNSFilePath(IFullContext context)
        {
            string systemName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
            string designPointDirName = context.Project.FileManager.DesignPointWorkDirectoryName;
            string designPointDirPath = context.Project.FileManager.GetAddinDirectoryPath(designPointDirName, systemName, "ICE", true);
            string checkFilesDirName = "ICETempFiles";
            string checkFilesDirPath = System.IO.Path.Combine(designPointDirPath, checkFilesDirName);
            string nsmFileName = "iceSurfaceNSDM.txt";
            string nsmFilePath = System.IO.Path.Combine(checkFilesDirPath, nsmFileName);
            // Backslashes are doubled because the path is pasted into a JavaScript string literal;
            // a single backslash would be read as an escape there.
            nsmFilePath = nsmFilePath.Replace(@"\", @"\\");

            // Doubled slashes are doubled again, so "//" reaches the script as "////".
            nsmFilePath = nsmFilePath.Replace(@"//", @"////");
            return nsmFilePath;
        }

        /// <summary>
        /// Method to get path of Mesh file.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>       
        private string ICEGetForteMshFilePath(IFullContext context)
        {
            string systemName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
            string designPointDirName = context.Project.FileManager.DesignPointWorkDirectoryName;
            string designPointDirPath = context.Project.FileManager.GetAddinDirectoryPath(designPointDirName, systemName, "ICE", true);
            string fileName = "ice-surface-mesh.msh";
            string filePath = System.IO.Path.Combine(designPointDirPath, fileName);
            // Same escaping as the check-file path: the path ends up inside a quoted JavaScript
            // string, so each backslash is doubled and each "//" becomes "////".
            filePath = filePath.Replace(@"\", @"\\");
            filePath = filePath.Replace(@"//", @"////");
            return filePath;
        }

    }

}
