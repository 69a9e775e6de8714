/*
 * Registers the add-in's components with the host and supplies static helpers for its GUI code. On
 * load it loads translations and registers the "Geometry" component and system templates, plus a
 * "Modeler" pair only when the ModelerMode feature is enabled. It then initialises MiniCom and
 * creates the UI event handler. The separate GUI load registers this assembly's GUI items and
 * image folder, then sets a static initialised flag. The helpers read Geometry containers in the
 * current selection, or in the whole project, to fetch file paths, plug-in names and running or
 * busy state. Other helpers sort file names by extension and combine that with license checks and
 * a preference to pick the editor to show first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.Core.Addins;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.Preference;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.Components.Validation;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Commands;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Melmedex.UI.Views;
using Melmedex.Core.Components;
using Melviren.ComponentSystem.Interop;
using Melmedex.DesignModeler.Core;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.DesignModeler.Core.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.DesignModeler.Core.DataModel;



namespace Melmedex.DesignModeler.GUI
{
    /// <summary>
    /// DesignModelerGeometry Addin
    /// </summary>
    public class Addin : AddinBase, IDefineGui
    {
        /// <summary>
        /// The name of the cell template.
        /// </summary>
        private string _geometryCellTemplateName = "GeometryCellTemplate";

        /// <summary>
        /// Name under which the Modeler component template is registered. It is used only when the
        /// ModelerMode feature is enabled.
        /// </summary>
        private string _modelerCellTemplateName = "ModelerCellTemplate";

        /// <summary>
        /// Created at the end of the add-in load and only held here. It is not created if any
        /// earlier load step throws.
        /// </summary>
        private FrameworkUIEventHandler _frameworkUIEventHandler;

        /// <summary>
        /// The method checks if the addin is loaded
        /// </summary>
        private static bool _hasInitialized = false;
        /// <summary>
        /// Static, so it is shared by every instance. Only the GUI load sets it, and only after the
        /// GUI items and image directory are registered, so false means that step has not finished.
        /// </summary>
        internal static bool HasInitialized
        {
            get { return _hasInitialized; }
        }

        /// <summary>
        /// Registers the GUI items and the image directory of this assembly
        /// </summary>
        /// <param name="context"></param>
        public void Load(GuiDefineContext context)
        {
            // Registers every GUI definition found in this assembly in one call, so new GUI types
            // in the assembly need no extra wiring here.
            context.RegisterAllFromExecutingAssembly();

            // The image folder is found from the assembly's own location: three directories up,
            // then "Images". Moving the assembly deeper or shallower in the install tree breaks
            // this path.
            string imgPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "/../../../Images"; ;
            context.RegisterImageDirectory(imgPath);

            _hasInitialized = true;
        }

        public override void Load(AddinLoadContext context)
        {
            try
            {
                // Translations load first, before the templates whose display strings pass through
                // Message.Format are registered.
                TranslationFile.LoadTranslation("Addins/DesignModeler");

                //Registering system templates
                RegisterSystemTemplates(context);
                // Returns without registering anything unless the ModelerMode feature is present
                // and enabled.
                RegisterModelerSystemTemplates(context);

                // Runs after both template registrations, so it is skipped if either of them
                // throws.
                MiniCom.MelvirenCoInitialize(IntPtr.Zero);

                _frameworkUIEventHandler = new FrameworkUIEventHandler();
            }
            catch (Exception)
            {
                // The bare rethrow keeps the original exception and stack trace. Any step that
                // fails stops the later steps, so the event handler may be left null.
                throw;
            }
        }

        /// <summary>
        /// Nothing registered in Load is undone here, and the event handler and static flag stay as
        /// they are.
        /// </summary>
        public override void Unload(AddinUnloadContext context)
        {
        }

        /// <summary>
        /// The method defines the inputs needed for the GEOMETRY cell template and registers the gui command.
        /// </summary>
        /// <param name="context">AddinLoadContext</param>
        private void RegisterSystemTemplates(AddinLoadContext context)
        {
            // The returned record is set up in place. Its name must match the one passed to
            // AddComponent at the end, or the system template would point to a different component
            // template.
            ComponentTemplateRecord cellTemplate = context.TemplateRepository.AddComponentTemplate(_geometryCellTemplateName);
            // Each inner list is one group of required inputs, and there are eight groups.
            // "Geometry" appears both as this template's output type and as one of its inputs. The
            // last group is empty, and some entries pass a second argument of 1 while others omit
            // it.
            cellTemplate.SetOutputTypes("Geometry")
                .SetIncludeInPartialUpdate(true)
                .SetRequiredInputTypes(new List<IEnumerable<RequiredInput>>()
                {
                    new List<RequiredInput>()
                    {
                        // The group order and contents match the Modeler template below, so a
                        // change to accepted inputs must be made in both methods to keep them
                        // alike.
                        new RequiredInput("FEMSetup", 1)
                    }, 
                    new List<RequiredInput>()
                    {
                        new RequiredInput("TurboGeometry")
                    },
                    new List<RequiredInput>()
                    {
                        new RequiredInput ("PrirezaCADObject", 1)
                    },
                    new List<RequiredInput>()
                    {
		                new RequiredInput("ICEData")
                    },
                    new List<RequiredInput>()
                    {
                        new RequiredInput("SimulationModelGeneratedPMDB", 1)
                    },
                    new List<RequiredInput>
                    {
                        new RequiredInput("MechanicalResults", 1)
                    },
                    new List<RequiredInput>()
                    {
                        new RequiredInput("Geometry", 1)
                    }, 
                    new List<RequiredInput>()
                    {
                    }, 
                });

            // Commands and queries are registered by Type, not as instances, so the host creates
            // them. The Modeler template registers exactly the same types.
            cellTemplate.SetCreatingCommand(typeof(CreateGeometry));
            cellTemplate.SetUpdateCommand(typeof(UpdateGeometry));
            cellTemplate.SetComponentStatusQuery(typeof(DesignModelerGeomDataStatusQuery));
            cellTemplate.SetComponentPropertyDataQuery(typeof(DesignModelerPropertyQuery));
            cellTemplate.SetDuplicateContainerCommand(typeof(DuplicateGeometry));
            cellTemplate.SetDataSourceListChangedCommand(typeof(DataSourcesChangedCommand));
            cellTemplate.SetCanUseTransferDataQuery(typeof(GeometryCanUseTransferData));
            cellTemplate.SetRefreshCommand(typeof(Melmedex.DesignModeler.Core.Commands.RefreshGeometry));
            cellTemplate.SetResetCommand(typeof(Melmedex.DesignModeler.Core.Commands.ResetGeometry));
            cellTemplate.SetAboutToResetCommand(typeof(Melmedex.DesignModeler.Core.Commands.AboutToResetGeometry));
            cellTemplate.SetDeletingCommand(typeof(DeleteGeometry));
            cellTemplate.ComponentImageName = "generic";
            cellTemplate.SetComponentTypeAbbreviation("Geometry");
            // Every handler above is set before the system template is added, so the component
            // template is complete when the system template refers to it by name.
            cellTemplate.SetGetEnvironmentForRsmDpUpdateQueryName(typeof(GetEnvironmentForRsmDpUpdateQuery));

            // Builds the toolbox entry "Geometry" with one component, whose display name and
            // template name tie it to the cell template set up above. Category, toolbox text and
            // default name go through Message.Format, while the toolbox group is a plain string.
            context.TemplateRepository.AddSystemTemplate("Geometry")
                .SetCategory(Message.Format("Component Systems"))
                .SetToolboxGroup("Component Systems")
                .SetPhysics("Any")
                .SetAttribute("PhysicsTypeDisplayString", Message.Format("Any"))
                .SetImage("generic")
                .SetSystemHelpId("wb2sb_geomapp")
                .SetSystemTypeAbbreviation(DesignModelerStringConstants.geometrySystemTypeAbbr)
                .SetSystemType("Geometry")
                .SetDefaultSystemName(Message.Format("Geometry"))
                .SetToolboxDisplayText(Message.Format("Geometry"))
                .AddComponent(Message.Format("Geometry"), _geometryCellTemplateName);
        }
		
		 /// <summary>
        /// The method defines the inputs needed for the MODELER cell template and registers the gui command.
        /// </summary>
        /// <param name="context">AddinLoadContext</param>
        private void RegisterModelerSystemTemplates(AddinLoadContext context)
        {
            // A missing feature entry counts as disabled. Both cases return before anything is
            // added, so neither the Modeler component template nor its system template exists.
            FeatureState f = Features.Current.GetFeatureState("ModelerMode");
            if ( f == null || f.IsEnabled==false)
                return;

            // Same shape as the Geometry registration. Only the output type, the component
            // abbreviation, the system image and the system type abbreviation differ.
            ComponentTemplateRecord cellTemplate = context.TemplateRepository.AddComponentTemplate(_modelerCellTemplateName);
            cellTemplate.SetOutputTypes("Modeler")
                .SetIncludeInPartialUpdate(true)
                .SetRequiredInputTypes(new List<IEnumerable<RequiredInput>>()
                {
                    new List<RequiredInput>()
                    {
                        // These input groups repeat the Geometry template's groups one for one,
                        // including the trailing empty group.
                        new RequiredInput("FEMSetup", 1)
                    }, 
                    new List<RequiredInput>()
                    {
                        new RequiredInput("TurboGeometry")
                    },
                    new List<RequiredInput>()
                    {
                        new RequiredInput ("PrirezaCADObject", 1)
                    },
                    new List<RequiredInput>()
                    {
		                new RequiredInput("ICEData")
                    },
                    new List<RequiredInput>()
                    {
                        new RequiredInput("SimulationModelGeneratedPMDB", 1)
                    },
                    new List<RequiredInput>
                    {
                        new RequiredInput("MechanicalResults", 1)
                    },
                    new List<RequiredInput>()
                    {
                        new RequiredInput("Geometry", 1)
                    }, 
                    new List<RequiredInput>()
                    {
                    }, 


                });

            // Uses the same Geometry command and query types as the Geometry template, so Modeler
            // cells run the same create, update, reset and delete logic.
            cellTemplate.SetCreatingCommand(typeof(CreateGeometry));
            cellTemplate.SetUpdateCommand(typeof(UpdateGeometry));
            cellTemplate.SetComponentStatusQuery(typeof(DesignModelerGeomDataStatusQuery));
            cellTemplate.SetComponentPropertyDataQuery(typeof(DesignModelerPropertyQuery));
            cellTemplate.SetDuplicateContainerCommand(typeof(DuplicateGeometry));
            cellTemplate.SetDataSourceListChangedCommand(typeof(DataSourcesChangedCommand));
            cellTemplate.SetCanUseTransferDataQuery(typeof(GeometryCanUseTransferData));
            cellTemplate.SetRefreshCommand(typeof(Melmedex.DesignModeler.Core.Commands.RefreshGeometry));
            cellTemplate.SetResetCommand(typeof(Melmedex.DesignModeler.Core.Commands.ResetGeometry));
            cellTemplate.SetAboutToResetCommand(typeof(Melmedex.DesignModeler.Core.Commands.AboutToResetGeometry));
            cellTemplate.SetDeletingCommand(typeof(DeleteGeometry));
            cellTemplate.ComponentImageName = "generic";
            // Abbreviated as "Modeler", while the system-level abbreviation comes from
            // DesignModelerStringConstants.
            cellTemplate.SetComponentTypeAbbreviation("Modeler");
            cellTemplate.SetGetEnvironmentForRsmDpUpdateQueryName(typeof(GetEnvironmentForRsmDpUpdateQuery));

            // The system type is "Modeler", but its single component is still shown as "Geometry".
            // It is bound to the modeler cell template, and its image differs from the Geometry
            // system's "generic".
            context.TemplateRepository.AddSystemTemplate("Modeler")
                .SetCategory(Message.Format("Component Systems"))
                .SetToolboxGroup("Component Systems")
                .SetPhysics("Any")
                .SetAttribute("PhysicsTypeDisplayString", Message.Format("Any"))
                .SetImage("cad_spaceclaim")
                .SetSystemHelpId("wb2sb_geomapp")
                .SetSystemTypeAbbreviation(DesignModelerStringConstants.ModelerSystemTypeAbbr)
                .SetSystemType("Modeler")
                .SetDefaultSystemName(Message.Format("Modeler"))
                .SetToolboxDisplayText(Message.Format("Modeler"))
                .AddComponent(Message.Format("Geometry"), _modelerCellTemplateName);
        }

 
 		#region CUSTOM_STATIC_FUNCTIONS
        /// <summary>
        /// Method checks if a Geometry datacontainer is selected
        /// </summary>
        /// <param name="view">Workbench current view</param>
        /// <param name="project">Current Project */</param>
        internal static bool IsGeometryContainerSelected(Melmedex.UI.Views.View view, IReadDataModel project)
        {
            // True only when the selection is not empty and every selected item is a Geometry
            // container. The first non-Geometry item, or any exception, sets false and stops the
            // loop. An empty selection never enters the loop, so it returns false.
            bool answer = false;
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items) {
                try {
                    // The container type is compared as an exact string. The same literal is used
                    // by every helper in this class.
                    if (project.GetContainerType(dcr) == "Melmedex.DesignModeler.Core.Addin:Geometry") {
                        answer = true;
                    } else {
                        answer = false;
                        break;
                    }
                }
                catch (System.Exception) {
                    answer = false;
                    break;
                }
            }
            return answer;
        }

        /// <summary>
        /// Method returns a Geometry datacontainer where the GeometryFilePath property has been defined. 
        /// Returns false if no files are defined.  
        /// </summary>
        /// <param name="context">OperationContext</param>
        internal static bool IsGeometryFileDefined(GuiInformationContext context, out DataContainerReference dcr)
        {
            // Scans the selected containers in order and stops at the first Geometry container
            // whose first "Geometry" data reference has a non-empty GeometryFilePath.
            Melmedex.UI.Views.View view = context.View;
            IReadDataModel project = context.QueryContext.Project;
            string geometryFile = "";
            // dcr is set whenever a path is read. It can therefore be non-null even when the
            // method returns false, holding the last Geometry container examined.
            dcr = null;

            foreach (DataContainerReference tmpDCR in view.GetSelection<DataContainerReference>().Items) {
                try {
                    if (project.GetContainerType(tmpDCR) == "Melmedex.DesignModeler.Core.Addin:Geometry") {
                        // Only the first reference of type "Geometry" in each container is read,
                        // because the inner loop breaks at once.
                        IEnumerable<DataReference> drefs =  ProjectSchematicHelper.GetDataReferencesByType(context.QueryContext, tmpDCR, "Geometry");
                        foreach (DataReference dref in drefs) {
                            geometryFile = (string)GetEntityPropertyQuery.InvokeAndWait(context.QueryContext, dref, "GeometryFilePath");
                            dcr = tmpDCR;
                            break;
                        }
                    }

                    // Stops the outer loop as soon as a non-empty path is found. Selection order
                    // therefore decides which container is reported.
                    if (geometryFile != "") break;

                } catch (System.Exception) {
                }
            }

            // Exceptions from any container are swallowed, so a failing container is skipped and
            // the scan goes on with the next one.
            if (geometryFile == "")
                return false;

            return true;
        }

        /// <summary>
        /// Return true if at least one selected geometry container has DM running (return also true if SC is running).
        /// </summary>
        internal static bool IsGeometryEditorRunning(GuiInformationContext context)
        {
            Melmedex.UI.Views.View view = context.View;
            IReadDataModel project = context.QueryContext.Project;
            bool isRunning = false;

            // The value is true once any selected geometry container that was checked is running,
            // and later stopped containers do not clear it. Exceptions
            // are swallowed, so a failing container leaves the previous value in place.
            foreach (DataContainerReference tmpDCR in view.GetSelection<DataContainerReference>().Items) {
                // Non-Geometry containers are passed over without changing the result.
                try {
                    if (project.GetContainerType(tmpDCR) == "Melmedex.DesignModeler.Core.Addin:Geometry") {

                        IEnumerable<DataReference> drefs = ProjectSchematicHelper.GetDataReferencesByType(context.QueryContext, tmpDCR, "Geometry");
                        foreach (DataReference dref in drefs) {
                            Melmedex.DesignModeler.Core.DataModel.GeometryDataObject geomDO = null;
                            geomDO = project.Bind<Melmedex.DesignModeler.Core.DataModel.GeometryDataObject>(dref);
                            // Only the first "Geometry" reference of each container is bound and
                            // checked.
                            isRunning = isRunning || geomDO.IsRunning;
                            break;
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
            return isRunning;
        }

        /// <summary>
        /// Delegates directly, so "editor running" means the same as the Geometry check, covering
        /// whichever editor the data object reports as running.
        /// </summary>
        internal static bool IsEditorRunning(GuiInformationContext context)
        {
            return IsGeometryEditorRunning(context);
        }

        /// <summary>
        /// Return true if at least one geometry container has DM busy.
        /// </summary>
        internal static bool IsAnyDMBusy(GuiInformationContext context)
        {
            // The view is fetched but not used for the scan, which covers every container in the
            // project, not only the selection.
            Melmedex.UI.Views.View view = context.View;
            IReadDataModel project = context.QueryContext.Project;
            bool isBusy = false;

            // The break below leaves only the inner loop. After a busy one is found the outer loop
            // still visits the rest, but the result stays true.
            foreach (DataContainerReference tmpDCR in project.GetContainers()) {
                try {
                    if (project.GetContainerType(tmpDCR) == "Melmedex.DesignModeler.Core.Addin:Geometry") {

                        IEnumerable<DataReference> drefs =  ProjectSchematicHelper.GetDataReferencesByType(context.QueryContext, tmpDCR, "Geometry");
                        foreach (DataReference dref in drefs) {
                            Melmedex.DesignModeler.Core.DataModel.GeometryDataObject geomDO = null;
                            geomDO = project.Bind<Melmedex.DesignModeler.Core.DataModel.GeometryDataObject>(dref);
                            System.Guid geomGuid = new System.Guid(geomDO.Guid);
                            // The Guid property is read as a string and parsed. A malformed or
                            // empty value makes the Guid constructor throw a FormatException,
                            // which is caught, so that container counts as not busy.
                            string propValue = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context.QueryContext, dref, "Guid");
                            System.Guid sameguid = new System.Guid(propValue);
                            // Busy state is asked of the Core add-in by Guid rather than read from
                            // the data object.
                            if (Melmedex.DesignModeler.Core.Addin.IsDMBusy(sameguid))
                            {
                                isBusy = true;
                                break;
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
            return isBusy;
        }

        /// <summary>
        /// Method returns a Geometry datacontainer where the Plug-In Name has been defined. 
        /// Returns false if no plug is defined.  
        /// </summary>
        /// <param name="context">OperationContext</param>
        internal static bool IsPlugInDefined(GuiInformationContext context, out DataContainerReference dcr)
        {
            // Same scan as IsGeometryFileDefined, but it reads PlugInName instead of
            // GeometryFilePath. The first selected Geometry container with a non-empty name wins.
            Melmedex.UI.Views.View view = context.View;
            IReadDataModel project = context.QueryContext.Project;
            string plugInName = "";
            dcr = null;

            foreach (DataContainerReference tmpDCR in view.GetSelection<DataContainerReference>().Items) {
                try {
                    if (project.GetContainerType(tmpDCR) == "Melmedex.DesignModeler.Core.Addin:Geometry") {

                        IEnumerable<DataReference> drefs =  ProjectSchematicHelper.GetDataReferencesByType(context.QueryContext, tmpDCR, "Geometry");
                        foreach (DataReference dref in drefs) {
                            // Only the first "Geometry" reference of each container is read. dcr
                            // is set even if the name turns out empty.
                            plugInName = (string)GetEntityPropertyQuery.InvokeAndWait(context.QueryContext, dref, "PlugInName");
                            dcr = tmpDCR;
                            break;
                        }
                    }

                    // A non-empty plug-in name ends the search, and later selected containers are
                    // ignored.
                    if (plugInName != "") break;

                } catch (System.Exception) {
                }
            }

            // Returns false when the selection is empty, holds no Geometry container, or every
            // container's name is empty or failed to read.
            if (plugInName == "")
                return false;

            return true;
        }

        /// <summary>
        /// Return the file extension without dot
        /// </summary>
        /// <param name="filename">filename</param>
        internal static string GetFileSuffix(string filename)
        {
            // Uses the last dot, so "part.v2.x_t" yields "X_T". With no dot the result is "". A
            // trailing dot, as in "file.", also gives "". The result is upper case, so callers can
            // compare against upper-case literals.
            int pos = filename.LastIndexOf('.');
            string ext = "";
            if (pos >= 0)
            {
                ext = filename.Substring(pos + 1).ToUpper();
            }

            return ext;
        }

        /// <summary>
        /// Check if the file is flagged as an AGDB. 
        /// </summary>
        internal static bool IsGeometryFileAGDB(string filename)
        {
            // Null or empty names are never AGDB, and no exception is thrown.
            if (string.IsNullOrEmpty(filename))
                return false;

            int len = filename.Length;
            // Six is the shortest name with a one-character stem, a dot and "agdb", such as
            // "a.agdb". Shorter names are rejected before Substring so it cannot go out of range.
            if (len < 6)
                return false;

            // Compares only the last four characters in upper case and does not check for a dot.
            // "x.AgDb" matches, and so does any name of six or more characters ending in those
            // letters.
            string ext = filename.Substring(len - 4).ToUpper();
            if (ext == "AGDB")
                return true;

            return false;
        }

        /// <summary>
        /// Check if the file is flagged as an SCDOC. 
        /// </summary>
        internal static bool IsGeometryFileSCDOC(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                return false;

            int len = filename.Length;
            // Seven is the shortest one-character stem plus ".scdoc". The last five characters are
            // compared in upper case.
            if (len < 7)
                return false;

            string ext = filename.Substring(len - 5).ToUpper();
            if (ext == "SCDOC")
                return true;

            return false;
        }

        /// <summary>
        /// Check if the file is only supported by SpaceClaim (STL, AMF, OBJ, PLY, ZIP, SCDOC)
        /// </summary>
        internal static bool IsGeometryFileExclusiveToSpaceClaim(string filename)
        {
            // Null or empty names belong to neither editor exclusively.
            if (string.IsNullOrEmpty(filename))
                return false;

            int len = filename.Length;
            // Five allows a one-character stem, a dot and a three-letter extension, so
            // Substring(len - 3) stays in range.
            if (len < 5)
                return false;

            string ext = filename.Substring(len - 3).ToUpper();
            // The three-letter extensions are checked first. "mesh.stl" gives "STL" and returns
            // true here.
            if (ext == "STL" || ext == "AMF" || ext == "OBJ" || ext == "PLY" || ext == "ZIP")
                return true;

            // The five-character SCDOC check needs seven characters. A name such as "ab.obj" has
            // already returned true above, and others of that length end here.
            if (len < 7)
                return false;

            ext = filename.Substring(len - 5).ToUpper();
            if (ext == "SCDOC")
                return true;

            return false;
        }

        /// <summary>
        /// Check if the file is only supported by DesignModeler (BGD, AGDB, MCNP)
        /// </summary>
        internal static bool IsGeometryFileExclusiveToDesignModeler(string filename)
        {
            // Null or empty names return false.
            if (string.IsNullOrEmpty(filename))
                return false;

            int len = filename.Length;
            if (len < 5)
                return false;

            // "part.bgd" gives "BGD" and returns true before any four-character check runs.
            string ext = filename.Substring(len - 3).ToUpper();
            if (ext == "BGD")
                return true;

            // AGDB and MCNP need six characters. "a.mcnp" passes the length check and matches.
            if (len < 6)
                return false;

            ext = filename.Substring(len - 4).ToUpper();
            if (ext == "AGDB" || ext == "MCNP")
                return true;

            return false;
        }

        /// <summary>
        /// Check if the file is flagged as a BGD.
        /// </summary>
        internal static bool IsGeometryFileBGD(string filename)
        {
            // Unlike the other suffix checks there is no null or empty guard here, so callers must
            // pass a non-null name. Otherwise the Length access throws.
            int len = filename.Length;
            if (len < 5)
                return false;

            string ext = filename.Substring(len - 3).ToUpper();
            if (ext == "BGD")
                return true;

            return false;
        }

        /// <summary>
        /// Check if the file is supported by SpaceClaim
        /// </summary>
        internal static bool IsFileSupportedBySC(string filename)
        {
            // Works as a deny list: any name of five or more characters is accepted unless its
            // suffix is one of the four listed.
            if (string.IsNullOrEmpty(filename))
                return false;

            int len = filename.Length;
            if (len < 5)
                return false;

            // The suffix comes from GetFileSuffix, so a name with no dot yields "" and is
            // accepted. For example, "model.step" gives "STEP", is not listed, and returns true.
            string ext = GetFileSuffix(filename).ToUpper();

            if (ext == "ANF" || ext == "BGD" || ext == "MCNP" || ext == "FEDB")
                return false;

            return true;
        }

        /// <summary>
        /// Check if the file is supported by DesignModeler
        /// </summary>
        internal static bool IsFileSupportedByDM(string filename)
        {
            // Also a deny list, with a different set from the SpaceClaim check. BGD and MCNP are
            // allowed here, while mesh and archive formats are refused.
            if (string.IsNullOrEmpty(filename))
                return false;

            int len = filename.Length;
            if (len < 5)
                return false;

            string ext = GetFileSuffix(filename).ToUpper();

            // "mesh.stl" gives "STL" and returns false. "part.agdb" is not listed and returns
            // true.
            if (ext == "ANF" || ext == "FEDB" || ext == "STL" || ext == "AMF" || ext == "OBJ" || ext == "PLY" || ext == "ZIP")
                return false;

            return true;
        }

         /// <summary>
        /// Get our best guess for the last folder
        /// </summary>
        internal static string getLastOpenFolder()
        {
            // Stays empty when no matching entry is found, so callers get "" rather than null.
            string DMLastOpenFolder = string.Empty;
            System.Collections.ObjectModel.ReadOnlyCollection<TypeNamePair> fileList = RecentlyUsedFilesManager.GetFileList();
            string fileType;

            // Walks the recent-files list in the order the manager returns it. It takes the first
            // entry of type "GeometryFileType" whose file still exists, so entries for deleted
            // files are skipped.
            foreach (TypeNamePair item in fileList) {
                fileType = item.Type;
                if (fileType == "GeometryFileType" && System.IO.File.Exists(item.Name)) {
                    DMLastOpenFolder = System.IO.Path.GetDirectoryName(item.Name);
                    break;
                }
            }

            return DMLastOpenFolder;
        }

        /// <summary>
        /// Method returns the file filters to be displayed in import dialogs.
        /// The filters are platform dependent..
        /// </summary>
        internal static void getImportFilters(IProtectedContext context, out string strFilterDescriptions, out int nDefaultIndex)
        {
            // Both out parameters are given defaults first, because the default branch throws
            // before assigning them.
            strFilterDescriptions = "";
            nDefaultIndex = 0;
            // Only the OS platform decides which filter string and default index come from
            // StaticGUIStrings. The context parameter is not read.
            PlatformID os = Environment.OSVersion.Platform;

            switch (os)
            {
                // All four Windows platform values share one filter set.
                case PlatformID.Win32S:
                case PlatformID.Win32Windows:
                case PlatformID.Win32NT:
                case PlatformID.WinCE:
                        strFilterDescriptions = StaticGUIStrings.sc_WindowsImportFilterDescriptions;
                        nDefaultIndex = StaticGUIStrings.defaultWindowsIndex;
                        break;
                case PlatformID.Unix:
                        strFilterDescriptions = StaticGUIStrings.sc_LinuxImportFilterDescriptions;
                        nDefaultIndex = StaticGUIStrings.defaultLinuxIndex;
                        break;
                // Any other platform value, such as MacOSX, throws instead of falling back to a
                // filter set.
                default:
                    {
                        throw new Exception("Unhandled operating system type");
                    }
            }
        }

        /// <summary>
        /// Returns the file defined in property GeometryFilePath, "" is possible.  
        /// </summary>
        /// <param name="context">OperationContext</param>
        internal static string GetGeometryFile(GuiInformationContext context)
        {
            Melmedex.UI.Views.View view = context.View;
            IReadDataModel project = context.QueryContext.Project;
            // Starts as "" so that an empty selection, no Geometry container or all failures
            // return "". Callers compare against "" or string.Empty.
            string geometryFile = "";

            // Returns the first non-empty GeometryFilePath among the selected Geometry containers,
            // reading only the first "Geometry" reference of each. Exceptions skip a container.
            foreach (DataContainerReference tmpDCR in view.GetSelection<DataContainerReference>().Items) {
                try {
                    if (project.GetContainerType(tmpDCR) == "Melmedex.DesignModeler.Core.Addin:Geometry") {

                        IEnumerable<DataReference> drefs =  ProjectSchematicHelper.GetDataReferencesByType(context.QueryContext, tmpDCR, "Geometry");
                        foreach (DataReference dref in drefs) {
                            geometryFile = (string)GetEntityPropertyQuery.InvokeAndWait(context.QueryContext, dref, "GeometryFilePath");
                            break;
                        }
                    }

                    if (geometryFile != "") break;

                } catch (System.Exception) {
                }
            }

            return geometryFile;
        }

        /// <summary>
        /// Check if the geometry file is flagged as not editable, beacuse AGDB or SCDOC. 
        /// Returns true/false for editable. 
        /// </summary>
        /// <param name="context">OperationContext</param>
        internal static bool IsGeometryFileEditable(GuiInformationContext context)
        {
            // An empty or unreadable path counts as editable. Only an AGDB or SCDOC suffix makes
            // the result false.
            string geometryFile = GetGeometryFile(context);

            if (geometryFile != "")
            {
                if (IsGeometryFileAGDB(geometryFile) || IsGeometryFileSCDOC(geometryFile))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Check if the selected geometry file may be opened in DM.
        /// </summary>
        /// <param name="context">OperationContext</param>
        internal static bool AllowAccessToDM(GuiInformationContext context)
        {
            // Checks run in order: no file, then a suffix DM does not support, then modeler mode
            // enabled on the Geometry container. The first check that fails returns false.
            string geometryFile = GetGeometryFile(context);

            if (geometryFile == string.Empty)
                return false;

            if (IsFileSupportedByDM(geometryFile) == false)
                return false;

            // Even a DM-supported file is refused when the container is in modeler mode.
            if (Melmedex.DesignModeler.Core.Addin.IsModelerModeEnabled(context.QueryContext, Melmedex.DesignModeler.Core.Addin.GetGeometryDataContainer(context)))
                return false;

            return true;
        }

        /// <summary>
        /// Method returns which geometry editor should be shown first, if one of them is already running return it.
        /// </summary>
        internal static PreferredEditor GetDefaultModeler(GuiInformationContext context)
        {
            // PreferredEditor is a struct, so both fields must be assigned before it can be
            // returned. Both start as NONE, which also means no editor is available.
            PreferredEditor preferredEditor;
            preferredEditor.primary = enumModeler.NONE;
            preferredEditor.secondary = enumModeler.NONE;

            DataContainerReference dcr = Melmedex.DesignModeler.Core.Addin.GetGeometryDataContainer(context);
            // DM counts as available only if its license check passes and modeler mode is off for
            // the container. SpaceClaim availability comes from IsSCInAddinMode for the same
            // container.
            bool isDMLicenseAvailable = IsDMLicenseAvailable();
            isDMLicenseAvailable = isDMLicenseAvailable && (!Melmedex.DesignModeler.Core.Addin.IsModelerModeEnabled(context.QueryContext, dcr));
            bool isSCLicenseAvailable = Melmedex.DesignModeler.Core.Addin.IsSCInAddinMode(context.QueryContext, dcr);

            string geometryFile = GetGeometryFile(context);
            // A file exclusive to one editor makes that editor primary if available, with the
            // other as secondary. If it is unavailable, the other becomes primary alone. For
            // example, "part.agdb" with both available gives DesignModeler, then SpaceClaim.
            if (!string.IsNullOrEmpty(geometryFile))
            {
                if (IsGeometryFileExclusiveToDesignModeler(geometryFile))
                {
                    if (isDMLicenseAvailable)
                    {
                        preferredEditor.primary = enumModeler.DesignModeler;
                        if (isSCLicenseAvailable)
                            preferredEditor.secondary = enumModeler.SpaceClaim;
                    }
                    else if (isSCLicenseAvailable)
                        preferredEditor.primary = enumModeler.SpaceClaim;
                }
                else if (IsGeometryFileExclusiveToSpaceClaim(geometryFile))
                {
                    if (isSCLicenseAvailable)
                    {
                        preferredEditor.primary = enumModeler.SpaceClaim;
                        if (isDMLicenseAvailable)
                            preferredEditor.secondary = enumModeler.DesignModeler;
                    }
                    else if (isDMLicenseAvailable)
                        preferredEditor.primary = enumModeler.DesignModeler;
                }
            }

            // Reached when there is no file, the file is not exclusive to either editor, or
            // neither editor is available. With neither available it falls through again and stays
            // NONE.
            if (preferredEditor.primary == enumModeler.NONE)
            {
                object geomImportEditor = GetPreferenceValueQuery.InvokeAndWait(context.QueryContext, "GeometryImportEditor");
                string[] importEditorSetting = (string[])geomImportEditor;
                // Only the first element of the preference array is compared, and it must exactly
                // equal "SpaceClaim". Any other value puts DesignModeler first.
                bool isSCFirst = (importEditorSetting[0].CompareTo("SpaceClaim") == 0);

                // The preference only matters when both editors are available. With just one, that
                // one is primary and secondary stays NONE.
                if (isDMLicenseAvailable && isSCLicenseAvailable)
                {
                    if (isSCFirst)
                    {
                        preferredEditor.primary = enumModeler.SpaceClaim;
                        preferredEditor.secondary = enumModeler.DesignModeler;
                    }
                    else
                    {
                        preferredEditor.primary = enumModeler.DesignModeler;
                        preferredEditor.secondary = enumModeler.SpaceClaim;
                    }
                }
                else if (isDMLicenseAvailable)
                    preferredEditor.primary = enumModeler.DesignModeler;
                else if (isSCLicenseAvailable)
                    preferredEditor.primary = enumModeler.SpaceClaim;
            }

            return preferredEditor;
        }
		
        /// <summary>
        /// The method checks whether a DesignModeler license is available
        /// </summary>
        internal static bool IsDMLicenseAvailable()
        {
            bool isLicAcquired = false;
            // Passes a fixed feature identifier to Validator.Check and returns its answer
            // unchanged.
            isLicAcquired = Validator.Check(10018);
            return isLicAcquired;
        }

        /// <summary>
        /// The method checks whether a SpaceClaim license is available
        /// </summary>
        internal static bool IsSpaceClaimLicenseAvailable()
        {
            bool isLicAcquired = false;
            // Same pattern as the DM check, with its own fixed identifier.
            isLicAcquired = Validator.Check(10700);
            return isLicAcquired;
        }

        /// <summary>
        /// Returns true if a SpaceClaim geometry container with the given plug-in and file exists in the project.
        /// </summary>
        /// <param name="context">OperationContext</param>
        internal static bool IsSCAlreadyConnected(GuiInformationContext context, string PlugInID, string SCDOCFileName)
        {
            Melmedex.UI.Views.View view = context.View;
            IReadDataModel project = context.QueryContext.Project;
            bool isConnected = false;

            // Scans every project container, not just the selection. The view fetched above is not
            // used.
            foreach (DataContainerReference tmpDCR in project.GetContainers()) {
                try {
                    if (project.GetContainerType(tmpDCR) == "Melmedex.DesignModeler.Core.Addin:Geometry") {

                        IEnumerable<DataReference> drefs =  ProjectSchematicHelper.GetDataReferencesByType(context.QueryContext, tmpDCR, "Geometry");
                        foreach (DataReference dref in drefs)
                        {
                            Melmedex.DesignModeler.Core.DataModel.GeometryDataObject geomDO = null;
                            geomDO = project.Bind<Melmedex.DesignModeler.Core.DataModel.GeometryDataObject>(dref);
                            // Only data objects flagged as SpaceClaim geometry are compared. Both
                            // the plug-in name and the file path must match exactly,
                            // case-sensitive, for a container to count as connected.
                            if (geomDO.IsSpaceClaimGeometry == true)
                            {
                                string modelerPluginName = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context.QueryContext, dref, "PlugInName");
                                string modelerFilePath = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context.QueryContext, dref, "GeometryFilePath");
                                // The break ends the inner loop only. The outer loop keeps going,
                                // but the result stays true.
                                if (PlugInID.Equals(modelerPluginName) && SCDOCFileName.Equals(modelerFilePath))
                                {
                                    isConnected = true;
                                    break;
                                }
                            }
                        }
                    }

                } catch (System.Exception) {
                }
            }

            return isConnected;
        }

        /// <summary>
        /// Check if the selected geometry file may be opened in SC.
        /// </summary>
        internal static bool AllowAccessToSC(GuiInformationContext context)
        {
            // Unlike the DM check, there is no modeler-mode test: only a non-empty path and an
            // SC-supported suffix are needed.
            string geometryFile = GetGeometryFile(context);

            if (geometryFile == string.Empty)
                return false;

            if (IsFileSupportedBySC(geometryFile) == false)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true if any selected container is connected to DM.  
        /// </summary>
        /// <param name="context">OperationContext</param>
        internal static bool IsSelectedGeometryContainerConnectedToDM(GuiInformationContext context)
        {
            Melmedex.UI.Views.View view = context.View;
            IReadDataModel project = context.QueryContext.Project;
            bool connected = false;

            // Checks only the selected containers and only the first match per container. It needs
            // a plug-in name containing "DesignModeler", case-sensitive, on a data object that
            // reports itself as running.
            foreach (DataContainerReference tmpDCR in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(tmpDCR) == "Melmedex.DesignModeler.Core.Addin:Geometry")
                    {
                        IEnumerable<DataReference> drefs = ProjectSchematicHelper.GetDataReferencesByType(context.QueryContext, tmpDCR, "Geometry");
                        foreach (DataReference dref in drefs)
                        {
                            Melmedex.DesignModeler.Core.DataModel.GeometryDataObject geomDO = null;
                            geomDO = project.Bind<Melmedex.DesignModeler.Core.DataModel.GeometryDataObject>(dref);
                            string plugInName = geomDO.PlugInName;
                            // A container whose plug-in name holds "DesignModeler" but is not
                            // running does not count.
                            if (plugInName.Contains("DesignModeler") && geomDO.IsRunning)
                            {
                                connected = true;
                                break;
                            }
                        }
                    }

                }
                catch (System.Exception)
                {
                }
            }

            return connected;
        }

        /// <summary>
        /// Returns true if any selected container is connected to SC.
        /// </summary>
        /// <param name="context">OperationContext</param>
        internal static bool IsSelectedGeometryContainerConnectedToSC(GuiInformationContext context)
        {
            Melmedex.UI.Views.View view = context.View;
            IReadDataModel project = context.QueryContext.Project;
            bool connected = false;

            // Mirror of the DM check, matching plug-in names containing "SpaceClaim".
            foreach (DataContainerReference tmpDCR in view.GetSelection<DataContainerReference>().Items) {
                try {
                    if (project.GetContainerType(tmpDCR) == "Melmedex.DesignModeler.Core.Addin:Geometry") {

                         IEnumerable<DataReference> drefs =  ProjectSchematicHelper.GetDataReferencesByType(context.QueryContext, tmpDCR, "Geometry");
                        foreach (DataReference dref in drefs) {
                            Melmedex.DesignModeler.Core.DataModel.GeometryDataObject geomDO = null;
                            geomDO = project.Bind<Melmedex.DesignModeler.Core.DataModel.GeometryDataObject>(dref);
                            string plugInName = geomDO.PlugInName;
                            // The substring test is case-sensitive, so "spaceclaim" would not
                            // match.
                            if (plugInName.Contains("SpaceClaim") && geomDO.IsRunning) {
                                connected = true;
                                break;
                            }
                        }
                    }

                } catch (System.Exception) {
                }
            }

            return connected;
        }

        /// <summary>
        /// Set the internal property TemporaryPlugIn to the attached geometry container.
        /// </summary>
        /// <param name="context">OperationContext</param>
        internal static bool SetTemporaryPlugInName(GuiOperationContext context, string PlugInID)
        {
            // The Geometry container comes from the Core add-in's lookup for this context, not
            // from the view selection. Without one, nothing is written and false is returned.
            DataContainerReference geomDCR = Melmedex.DesignModeler.Core.Addin.GetGeometryDataContainer(context);
            if (geomDCR == null)
                return false;

            // Reads the container's "Geometry" data reference through the command context, then
            // binds it to the data object type.
            DataReference dref = Melmedex.DesignModeler.Core.Addin.GetDataReferenceFromContainer(context.CommandContext, geomDCR, "Geometry");
            Melmedex.DesignModeler.Core.DataModel.GeometryDataObject geomDO;
            geomDO = context.Project.Bind<Melmedex.DesignModeler.Core.DataModel.GeometryDataObject>(dref);
            // Writes the given ID to TemporaryPlugInName on the bound object. It returns true only
            // when binding produced an object.
            if (geomDO != null)
                geomDO.TemporaryPlugInName = PlugInID;
            else
                return false;

            return true;
        }
        #endregion
		

    }
}
