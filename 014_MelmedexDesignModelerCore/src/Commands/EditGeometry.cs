using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.DesignModeler.Core.Queries;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// <para>The Edit command starts DesignModeler session, if it is not already running. If 
    /// DesignModeler session is already running, this command brings the DesignModeler window
    /// in focus. </para> 
    /// <para>
    ///      If a CAD file is assigned to geometry component, the file is loaded in the 
    /// DesignModeler. </para>
    /// <list>
    /// <listheader><term>Available options:</term></listheader>
    /// <item>
    ///     <term>Interactive </term>
    ///     <description> This optional boolean type argument indicates whether DesignModeler
    /// is to be started in Interactive mode or batch mode. Its default value is True</description>
    /// </item>
    /// </list>
    /// </summary>
    /// 
    [Command("EditGeometry", Exposure = (ExposureLevel)0, Namespace = "DesignModeler"), DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Edit")]
    public class EditGeometry : ICommand, ICommandBase
    {
        [Parameter]
        public DataContainerReference GeometryContainer; // = The container for the DesignModeler geometry

        [Parameter(Default = true, IsOptional = true)]
        public bool Interactive; // = Whether to edit in batch mode

        /// <summary>
        ///  Whether to edit geometry in SpaceClaim. 
        ///  If the user wants to use SpaceClaim as the geometry editor, then IsSpaceClaimGeometry should be set to true.
        ///  The default value of IsSpaceClaimGeometry is false.
        ///  If the user edits the geometry using DesignModeler then "IsSpaceClaimGeometry" will be false.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool IsSpaceClaimGeometry; // = Whether to edit geometry in SpaceClaim

        /// <summary>
        /// Additional arguments to send to the modeler. These are to be supplied as comand line options when we launch 
        /// the geometry editor. SpaceClaim is the only one that consumes it right now.
        /// </summary>
        [Parameter(IsOptional = true, Default = "")]
        public string StartupArguments; // = Additional arguments to send to the modeler when the modeler is opened.

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        #region ICommand Members

        /// <summary>
        /// Execute Method
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            string filePath = string.Empty;
            DataContainerReference container = null;
            try
            {
                DataReference dataReference = Addin.GetDataReferenceFromContainer(context, GeometryContainer, "Geometry");

                GeometryDataObject geometryDataObject = context.Project.Bind<GeometryDataObject>(dataReference);

                container = dataReference.Container;

                filePath = DataModelHelper.GetProperty<string>(context, dataReference, "GeometryFilePath");

                string currentPlugin = DataModelHelper.GetProperty<string>(context, dataReference, "PlugInName");

                bool isAgdb = Addin.IsGeometryFileAGDB(filePath);
                bool isSCDOC = Addin.IsGeometryFileSCDOC(filePath);

                // A DesignModeler database that is to be opened in DesignModeler.
                //
                bool openDMbugInDM = IsSpaceClaimGeometry == false && isAgdb == true;

                // A SpaceClaim document that is to be opened in SpaceClaim.
                //
                bool openSCBugInSC = IsSpaceClaimGeometry == true && isSCDOC == true;

                // If a file is opened in the other geometry editor and the editor is not already running,
                // clear the existing parameters that the editor used to open the file does not know.
                //
                bool bDiscardParameters = (isSCDOC == true && IsSpaceClaimGeometry == false) ||
                        (isAgdb == true && IsSpaceClaimGeometry == true);

                if (bDiscardParameters && !geometryDataObject.IsRunning)
                {
                    Addin.clearExistingParameters(context, dataReference);
                }

                if (!Addin.IsFilePathSpecial(filePath))
                {
                    bool isExistingPlugin = !string.IsNullOrEmpty(currentPlugin);
                    if (!isExistingPlugin || isAgdb || isSCDOC)
                    {
                        if (!string.IsNullOrEmpty(filePath) && !File.Exists(filePath) &&
                        !geometryDataObject.IsRunning)
                        {
                            throw new FileNotFoundException("File Not Found");
                        }
                    }
                }

                bool waitForConnection = !Interactive;
                bool isGeometryPathNull = !String.IsNullOrEmpty(filePath) || Interactive == false;
                int status = StartInvoker.InvokeAndWait(context, GeometryContainer, waitForConnection, isGeometryPathNull,
                                                    null, IsSpaceClaimGeometry, StartupArguments);
                if (status == 1)
                {
                    return;
                }

                int openResult = -1;
                if (!geometryDataObject.IsRunning)
                {
                    return;
                }

                if (openDMbugInDM || openSCBugInSC)
                {
                    openResult = geometryDataObject.GeometryEditor.Open(filePath);
                    if (openResult != 0)
                    {
                        Addin.SetState(context, dataReference, State.UpToDate, "ObjectState");
                        return;
                    }

                    // If the loaded file belongs to another plug-in than the one recorded, update the PlugInName in the data model,
                    // otherwise the user is stuck in the wrong editor.
                    //
                    string newPlugInName = geometryDataObject.GeometryEditor.GetPlugInInstance();
                    string oldPlugInName = DataModelHelper.GetProperty<string>(context, dataReference, "PlugInName"); ;

                    if (newPlugInName != oldPlugInName)
                    {
                        geometryDataObject.PlugInName = newPlugInName;
                    }

                    //
                    // shall we push parameters or pull parameter from DB
                    //

                    if (openDMbugInDM)
                    {
                        State state = DesignModelerGeomDataStatusQuery.InvokeAndWait(context, GeometryContainer).State;
                        bool bAreParamsMigrated = DataModelHelper.GetProperty<bool>(context, dataReference, "AreParametersMigratedFromLegacyDatabaseImport");
                       
                        if (state == State.NotUpToDate)
                        {
                            if (bAreParamsMigrated == true)
                            {
                                Addin.ParameterUpdateResult paramUpdaterResult = Addin.PushParametersToGeometryEditor(context, dataReference);

                                // The loaded parameters differ from the stored ones; the user is asked to update the external input parameters.
                                if (paramUpdaterResult.ParameterValueChanged == true)
                                {
                                    StandardMessageEvent warnMessageEvent = new StandardMessageEvent(MessageType.Warning,
                                                                     "GeometryCellStateModified",
                                                                     "DMAddin", Message.Format("GeometryCellStateModified"), null, Message.Format("ParameterMismatch"));
                                    EventManager.FrameworkInstance.PublishAndWait(warnMessageEvent);
                                }
                            }
                        }
                    }
                }
                else if (Addin.IsGeometryFileBGD(filePath))
                {
                    openResult = geometryDataObject.GeometryEditor.Import(filePath, 0);
                }
                else if (!String.IsNullOrEmpty(filePath))
                {
                    geometryDataObject.GeometryEditor.UpdateGeometryPreferences(context, dataReference);

                    //check the dspf option first.
                    if ((string.IsNullOrEmpty(currentPlugin)) && (Addin.IsFilePathSpecial(filePath))) 
                    {
                        // if no plugin, check the extension of filename and set it up
                        currentPlugin = Addin.GetDefaultPlugInName(filePath);
                    }

                    int pluginId = currentPlugin.Length;

                    bool attachToUpstream = Addin.IsTransferredFromUpstreamGeometry(context, container);
                    openResult = geometryDataObject.GeometryEditor.AttachToGeometry(filePath, currentPlugin, pluginId,
                        attachToUpstream);
                    // Check for openResult == -1, which means file open failed due to invalid upstream file.
                    if (openResult == -1 && geometryDataObject.IsSpaceClaimGeometry)
                    {
                        var ex = new StandardMessageEvent(MessageType.Error,
                                            "ImportFailed",
                                            "DMAddin", Message.Format("CannotImportToSpaceClaim"));
                        EventManager.FrameworkInstance.PublishAndWait(ex);
                        Addin.CloseGeometryEditorIfOpen(context, dataReference, false);

                        // back to non-SpaceClaim active status
                        geometryDataObject.IsSpaceClaimGeometry = false;
                        geometryDataObject.GeometryEditor = null;

                        // get file name from geometry data
                        string tmpFilename = geometryDataObject.GeometryFilePath;

                        // reset the geometry container
                        ResetGeometry.InvokeAndWait(context, GeometryContainer);

                        // assign the file to the container
                        Output<DataReference> geometryDataRef = new Output<DataReference>();
                        SetCADFileInvoker.InvokeAndWait(context, GeometryContainer, tmpFilename, null, null, geometryDataRef);
                    }
                }

                int objectState = DataModelHelper.GetProperty<int>(context, dataReference, "ObjectState");
                geometryDataObject.ObjectStateAtLastSave = objectState;

                Addin.UpdateRegisteredFiles(context, dataReference);

                if (!geometryDataObject.IsSpaceClaimGeometry)
                {
                    int registerResult = Addin.RepairAttachImportFileSource(context,
                        dataReference.Container);

                    // Add back removed file based on attachment in geometry editor and refresh project tree in 
                    // case new file was added
                    if (registerResult != 0)
                    {
                        geometryDataObject.GeometryEditor.RefreshGUI();
                    }
                }

                GeometryDataObject.SetDMOrSpaceClaimDefaultProperties(geometryDataObject, !IsSpaceClaimGeometry);
                geometryDataObject.GeometryEditor.RegisterFiles();

                return;
            }
            catch (FileNotFoundException)
            {
                if (container != null)
                {

                    SetIconForContainerCommand.InvokeAndWait(context, container,
                        Addin.GetIconFromFileName(filePath, false));
                }
                string exMsg = filePath + Message.Format("FileNotExistDetail");
                StandardMessageEvent exception = new StandardMessageEvent(MessageType.Error,
                                            "FileNotFound",
                                            "DMAddin", exMsg, null, exMsg);
                EventManager.FrameworkInstance.PublishAndWait(exception);
                return;
            }
        }
        #endregion

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments)
        {
            var command = new EditGeometry();
            command.SetGeometryContainer(GeometryContainer);
            command.SetInteractive(Interactive);
            command.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            command.SetStartupArguments(StartupArguments);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments)
        {
            var command = new EditGeometry();
            command.SetGeometryContainer(GeometryContainer);
            command.SetInteractive(Interactive);
            command.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            command.SetStartupArguments(StartupArguments);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments)
        {
            var command = new EditGeometry();
            command.SetGeometryContainer(GeometryContainer);
            command.SetInteractive(Interactive);
            command.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            command.SetStartupArguments(StartupArguments);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments)
        {
            var command = new EditGeometry();
            command.SetGeometryContainer(GeometryContainer);
            command.SetInteractive(Interactive);
            command.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            command.SetStartupArguments(StartupArguments);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments)
        {
            var command = new EditGeometry();
            command.SetGeometryContainer(GeometryContainer);
            command.SetInteractive(Interactive);
            command.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            command.SetStartupArguments(StartupArguments);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments)
        {
            var command = new EditGeometry();
            command.SetGeometryContainer(GeometryContainer);
            command.SetInteractive(Interactive);
            command.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            command.SetStartupArguments(StartupArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments)
        {
            var command = new EditGeometry();
            command.SetGeometryContainer(GeometryContainer);
            command.SetInteractive(Interactive);
            command.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            command.SetStartupArguments(StartupArguments);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments)
        {
            var command = new EditGeometry();
            command.SetGeometryContainer(GeometryContainer);
            command.SetInteractive(Interactive);
            command.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            command.SetStartupArguments(StartupArguments);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments)
        {
            var command = new EditGeometry();
            command.SetGeometryContainer(GeometryContainer);
            command.SetInteractive(Interactive);
            command.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            command.SetStartupArguments(StartupArguments);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments)
        {
            var command = new EditGeometry();
            command.SetGeometryContainer(GeometryContainer);
            command.SetInteractive(Interactive);
            command.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            command.SetStartupArguments(StartupArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static EditGeometry Create()
        {
            return new EditGeometry();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static EditGeometry Create(DataContainerReference GeometryContainer)
        {
            EditGeometry command = new EditGeometry();
            command.SetGeometryContainer(GeometryContainer);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static EditGeometry Create(DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments)
        {
            EditGeometry command = new EditGeometry();
            command.SetGeometryContainer(GeometryContainer);
            command.SetInteractive(Interactive);
            command.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            command.SetStartupArguments(StartupArguments);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public EditGeometry SetGeometryContainer(DataContainerReference new_GeometryContainer)
        {
            GeometryContainer = new_GeometryContainer;
            _arguments_.Add("GeometryContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public EditGeometry SetInteractive(bool new_Interactive)
        {
            Interactive = new_Interactive;
            _arguments_.Add("Interactive");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public EditGeometry SetIsSpaceClaimGeometry(bool new_IsSpaceClaimGeometry)
        {
            IsSpaceClaimGeometry = new_IsSpaceClaimGeometry;
            _arguments_.Add("IsSpaceClaimGeometry");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public EditGeometry SetStartupArguments(string new_StartupArguments)
        {
            StartupArguments = new_StartupArguments;
            _arguments_.Add("StartupArguments");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n <para>The Edit command starts DesignModeler session, if it is not already running. If \r\n DesignModeler session is already running, this command brings the DesignModeler window\r\n in focus. </para> \r\n <para>\r\n      If a CAD file is assigned to geometry component, the file is loaded in the \r\n DesignModeler. </para>\r\n <list>\r\n <listheader><term>Available options:</term></listheader>\r\n <item>\r\n     <term>Interactive </term>\r\n     <description> This optional boolean type argument indicates whether DesignModeler\r\n is to be started in Interactive mode or batch mode. Its default value is True</description>\r\n </item>\r\n </list>\r\n </summary>";
            }

            if (paramName == "GeometryContainer")
            {
                return "The container for the DesignModeler geometry";
            }

            if (paramName == "Interactive")
            {
                return "Whether to edit in batch mode";
            }

            if (paramName == "IsSpaceClaimGeometry")
            {
                return "Whether to edit geometry in SpaceClaim. \r\n If the user wants to use SpaceClaim as the geometry editor, then IsSpaceClaimGeometry should be set to true.\r\n The default value of IsSpaceClaimGeometry is false.\r\n If the user edits the geometry using DesignModeler then \"IsSpaceClaimGeometry\" will be false.";
            }

            if (paramName == "StartupArguments")
            {
                return "Additional arguments to send to the modeler. These are to be supplied as comand line options when we launch \r\n the geometry editor. SpaceClaim is the only one that consumes it right now.";
            }

            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
