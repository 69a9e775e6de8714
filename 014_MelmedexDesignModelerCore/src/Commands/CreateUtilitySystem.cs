/*
 * Creates a Geometry system from the project schematic's "Geometry" template, assigns a CAD file
 * to it, and then runs an optional post-import script. Execute first finds the schematic container
 * and the template, then creates the system. Under a read lock it finds the new system's geometry
 * container. It then decides from FilePath and PlugInName whether to stop early. If not, it
 * assigns the file, may open and attach the geometry editor, and runs the script named by a
 * preference. The static Invoke helpers build the command through Create, whose setters record
 * each supplied parameter name in the list exposed by _SpecifiedArguments_.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.IO;

using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Events;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// The command is registered under the name given in this attribute, which differs from the
    /// class name.
    /// </summary>
    [Melmedex.Core.Commands.Command("CreateGeometrySystemWithActiveCAD"
    , Namespace = "DesignModeler"
    , Exposure = ExposureLevel.Production)]
    public class CreateUtilitySystem : ICommand
    {
        public bool _IsArgListProcessed_;
        /// <summary>
        /// Backing store for the names of explicitly supplied parameters; it stays null until a
        /// setter, the _arguments_ accessor or the _SpecifiedArguments_ setter creates it.
        /// </summary>
        private List<string> _argumentsList_;

        /// <summary>
        /// An empty FilePath lets Execute continue only when the special editor mode applies;
        /// otherwise it ends the command early.
        /// </summary>
        [Melmedex.Core.Commands.Parameter()]
        public string FilePath = "";
        [Melmedex.Core.Commands.Parameter()]
        public string PlugInName = "";
        public void Execute(IFullContext context)
        {
            try
            {
                // Every later step needs the schematic container, so its absence is reported as an
                // exception rather than handled.
                DataContainerReference refUtility = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
                if (refUtility == null)
                {
                    throw new Exception(Message.Format("Could not find the schematic container"));
                }
                
                DataReference refAnalysisTemplate = null;
                // Linear scan of the schematic's templates; the first one named exactly "Geometry"
                // wins, so later duplicates are ignored.
                foreach (DataReference systemTemplate in StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, refUtility, "Template"))
                {
                    if (systemTemplate.Name == "Geometry")
                    {
                        refAnalysisTemplate = systemTemplate;
                        break;
                    }
                }
                if (refAnalysisTemplate == null)
                {
                    throw new Exception(Message.Format("Cannot find the template schematic template geometry"));
                }

                // Blocks until the new system exists; its reference is used both to bind the
                // system entity and to search its containers.
                DataReference refMGs = CreateSystemFromTemplateCommand.InvokeAndWait(context, refAnalysisTemplate, "Geometry");
                {
                    // Get a reference to the geometry data object for "Geometry" Utility
                    DataContainerReference geometryContainer = null;
                    // Container type identifier compared against each child container's type to
                    // pick out the geometry container.
                    string geoID = "Melmedex.DesignModeler.Core.Addin:Geometry";
                    Melmedex.ProjectSchematic.Data.SystemEntity mgSystem = null;
                    // The read lock is held only while the system is bound and its containers are
                    // scanned; the using block releases it even if binding throws. If the
                    // reference does not implement SystemEntity, geometryContainer stays null.
                    using (context.ContainerReadLock(refUtility))
                    {
                        if (context.Project.Implements<Melmedex.ProjectSchematic.Data.SystemEntity>(refMGs))
                        {
                            mgSystem = context.Project.Bind<Melmedex.ProjectSchematic.Data.SystemEntity>(refMGs);
                            foreach (DataContainerReference refCont in mgSystem.ContainsContainers)
                            {
                                if (context.Project.GetContainerType(refCont) == geoID)
                                {
                                    geometryContainer = refCont;
                                    break;
                                }
                            }
                        }
                    }
                    // The special mode is chosen purely by a substring match on the plug-in name,
                    // so any name containing that text qualifies.
                    bool isSCInSpecialMode = PlugInName.Contains("SpaceClaim");

                    // Both conditions are required: the add-in must report that mode for this
                    // geometry container, and the plug-in name must match.
                    bool runSCMode = (Addin.IsSCInAddinMode(context, geometryContainer)) && isSCInSpecialMode;

                    // Example: an existing file path gives false, so the command continues. A
                    // non-special path that does not exist gives true, and the command returns
                    // without error. File.Exists on an empty string is false, so an empty path
                    // counts as missing unless IsFilePathSpecial accepts it.
                    bool bShutdown = (!Addin.IsFilePathSpecial(FilePath)) && (!File.Exists(FilePath));
                    // A path starting with this prefix forces an early exit, even if the earlier
                    // test passed.
                    if (FilePath.StartsWith("No active document"))
                    {
                        bShutdown = true;
                    }
                    // An empty path is rescued only in the special editor mode; an empty string
                    // cannot match the prefix above, so the two overrides never conflict.
                    if (FilePath.Length == 0)
                    {
                        if (runSCMode)
                        {
                            bShutdown = false;
                        }
                    }

                    if (bShutdown)
                    {
                        // The early return happens after the system was created, so the new
                        // Geometry system stays in the project without a file assigned.
                        return;
                    }

                    Output<DataReference> refEditMode = new Output<DataReference>();
                    // Assigns the file to the geometry container and waits for that to finish
                    // before the recent-files list or the editor is touched.
                    SetCADFileInvoker.InvokeAndWait(context, geometryContainer, FilePath, null, PlugInName, refEditMode);
                    // Only paths that exist on disk are added to the recently used list, so empty
                    // or special paths are never recorded.
                    if (File.Exists(FilePath))
                    {
                        RecentlyUsedFilesManager.AddFile(FilePath, "GeometryFileType");
                    }

                    if (runSCMode)
                    {
                        // In the special mode, the plug-in name and file path are written onto the
                        // geometry data object before EditGeometry is invoked.
                        DataReference refGeom = Addin.GetDataReferenceFromContainer(context, geometryContainer, "Geometry");
                        GeometryDataObject geomData = context.Project.Bind<GeometryDataObject>(refGeom);
                        geomData.TemporaryPlugInName = PlugInName;
                        geomData.GeometryFilePath = FilePath;
                        EditGeometry.InvokeAndWait(context, geometryContainer, true, true, "");
                        // The editor is attached only if, after the edit command, the geometry
                        // reports both the matching kind and a running editor.
                        if ((geomData.IsSpaceClaimGeometry) && (geomData.IsRunning))
                        {
                            // Edit the existing geometry
                            geomData.GeometryEditor.AttachToGeometry(FilePath, PlugInName, PlugInName.Length, false);
                        }
                    }

                    // ---------------------------------------------------------------------------
                    // Execute Post Import local script
                    // ---------------------------------------------------------------------------
                    // Get Script File preference and execute
                    var scriptPath = GetPreferenceValueQuery.InvokeAndWait(context, "GeometryPostImportScript");
                    // The preference value is cast directly to string; an empty value skips the
                    // script step entirely.
                    string scriptName = (string)scriptPath;
                    if (scriptName.Length > 0)
                    {
                        // A missing script file and a failing script are both reported as error
                        // events rather than exceptions, so the command still completes normally.
                        if (File.Exists(scriptName))
                        {
                            try
                            {
                                // Launch Post script
                                Melmedex.Core.Scripting.RunScriptCommand.InvokeAndWait(context, scriptName);
                            }
                            catch (Exception e)
                            {
                                StandardMessageEvent sme = new StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Error, "ExceptionTypeString",
                                @"DMAddin", Message.Format("PostScriptError"), e.Message);
                                EventManager.FrameworkInstance.PublishAndWait(sme);
                            }
                        }
                        else
                        {
                            StandardMessageEvent sme = new StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Error, "ExceptionTypeString",
                            @"DMAddin", Message.Format("MissingScriptError"), scriptName);
                            EventManager.FrameworkInstance.PublishAndWait(sme);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each static helper builds the command through Create so the supplied parameters are
        /// recorded. The InvokeAndWait variants set WillBeWaitedFor before blocking on Wait.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string FilePath, string PlugInName)
        {
            return context.InvokeAsync(Create(FilePath, PlugInName));
        }

        public static void InvokeAndWait(IProtectedContext context, string FilePath, string PlugInName)
        {
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, Create(FilePath, PlugInName)).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath, string PlugInName)
        {
            return context.InvokeAsync(progressMonitor, Create(FilePath, PlugInName));
        }

        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath, string PlugInName)
        {
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, Create(FilePath, PlugInName)).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FilePath, string PlugInName)
        {
            return context.InvokeAsync(invokeConfiguration, Create(FilePath, PlugInName));
        }

        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FilePath, string PlugInName)
        {
            CreateUtilitySystem command = Create(FilePath, PlugInName);
            // The configuration is cloned so that setting WillBeWaitedFor does not change the
            // caller's object.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Overloads without a context dispatch through CurrentContext.AsCommandContext instead.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(string FilePath, string PlugInName)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(Create(FilePath, PlugInName));
        }

        public static void InvokeAndWait(string FilePath, string PlugInName)
        {
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, Create(FilePath, PlugInName)).Wait();
        }

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string FilePath, string PlugInName)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, Create(FilePath, PlugInName));
        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string FilePath, string PlugInName)
        {
            CreateUtilitySystem command = Create(FilePath, PlugInName);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// An instance built this way has no recorded arguments, so _SpecifiedArguments_ returns
        /// null until a setter runs.
        /// </summary>
        public static CreateUtilitySystem Create()
        {
            return new CreateUtilitySystem();
        }

        public static CreateUtilitySystem Create(string FilePath, string PlugInName)
        {
            // Chained setters record "FilePath" and then "PlugInName" in that order.
            return new CreateUtilitySystem().SetFilePath(FilePath).SetPlugInName(PlugInName);
        }

        public CreateUtilitySystem SetFilePath(string new_FilePath)
        {
            FilePath = new_FilePath;
            // Each call appends the name again, so calling a setter twice leaves a duplicate
            // entry.
            _arguments_.Add("FilePath");
            return this;
        }

        public CreateUtilitySystem SetPlugInName(string new_PlugInName)
        {
            PlugInName = new_PlugInName;
            _arguments_.Add("PlugInName");
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// The getter can return null if nothing was set. The setter copies the given sequence into
        /// a new list, and passing null makes the List constructor throw ArgumentNullException.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        /// <summary>
        /// An empty name returns the command summary, known parameter names return their text, and
        /// any other name returns null; a null name throws on the Length access.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n CreateUtilitySystem Command: Creates a Geometry system and assigns the Active CAD geometry to it\r\n </summary>";
            }
            if (paramName == "FilePath")
            {
                return "CAD file path";
            }
            if (paramName == "PlugInName")
            {
                return "Identifier for the CAD session.";
            }
            return null;
        }

        /// <summary>
        /// Creates the list lazily on first use, so setters can always append to it.
        /// </summary>
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
