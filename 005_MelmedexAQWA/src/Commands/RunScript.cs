using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Utilities;

#pragma warning disable 1591
namespace Melmedex.AQWA.Commands
{
    #region RunScript
    [Command("RunScript",
        Namespace = "AQWA",
        Exposure = ExposureLevel.Internal)]
    public class RunScript : ICommand
    {
        #region Parameters
        /// Full path to macro file.
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string FilePath;

        /// The name of a Model container to use to run the macro.
        [Parameter(IsOptional = true)]
        public string ModelName;

        /// Not implemented.
        [Parameter(IsOptional = true, Exposure = ExposureLevel.Hidden)]
        public Output<string> XMLResult;

        #endregion
        #region Methods
        /// <summary>
        /// <example>
        ///  AQWA.RunScript(FilePath=MACRO_1,ModelName="Model1") 
        ///  </example>
        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Only containers of type AqwaModel are candidates, so ModelName can only match a
            // model component.
            var aqwaContainersRef = context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel");
            DataContainerReference aqwaContainerRef;

            // When ModelName is null or empty, the first AQWA model container is used and the
            // schematic is not searched.
            if (string.IsNullOrEmpty(ModelName))
            {
                aqwaContainerRef = ListOperations.First(aqwaContainersRef);
            }
            else
            {
                // Systems are listed from the static schematic container, because AqwaModel
                // containers do not carry the component name that ModelName is compared with.
                var rootContainerReference = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

                // Stays null until a match is found; the null check after the loops turns "no
                // match" into an exception.
                aqwaContainerRef = null;
                // The search is O(containers × systems × components), and the system list is
                // fetched again for each container. The first container that matches wins, in
                // GetContainersByType order.
                foreach (var containerRef in aqwaContainersRef)
                {
                    var dataRefs = ProjectSchematicHelper.GetDataReferencesByType(context, rootContainerReference, "System");
                    foreach (var dataRef in dataRefs)
                    {
                        // Each system exposes its components through its "Components" property;
                        // each component points to its own data container.
                        var aqwaContRef = DataModelHelper.GetProperty<List<DataReference>>(context, dataRef, "Components");
                        foreach (var compRef in aqwaContRef)
                        {
                            var cont = DataModelHelper.GetProperty<DataContainerReference>(context, compRef, "DataContainer");
                            // A match needs both conditions: the component's data container is
                            // this AQWA container (compared by Name), and the component's own name
                            // equals ModelName. The comparison is ordinal and case-sensitive.
                            if (containerRef.Name == cont.Name &&
                                compRef.Name == ModelName)
                            {
                                aqwaContainerRef = containerRef;
                                // This break only leaves the component loop. The checks below
                                // carry the match out of the system loop and the container loop.
                                break;
                            }
                        }

                        if (aqwaContainerRef != null)
                            break;
                    }
                    if (aqwaContainerRef != null)
                        break;
                }

                // A non-empty ModelName with no matching component fails here, before any editor
                // query or file check.
                if (aqwaContainerRef == null)
                    throw new InvalidOperationException(Message.Format("Cannot find container for {0}.", ModelName));
            }

            // Output holders that EditorStatusQuery fills in. They are read only after
            // InvokeAndWait returns.
            Output<bool> isEditorActive = new Output<bool>(), isEditorBusy = new Output<bool>(), isLicensed = new Output<bool>();
            EditorStatusQuery.InvokeAndWait(context, aqwaContainerRef, isEditorActive, isEditorBusy, isLicensed);

            // The command refuses only when the editor is both active and busy. An inactive editor
            // passes, so the branch below can open it.
            if (isEditorActive.Get() && isEditorBusy.Get())
            {
                // The license check comes first, so an unlicensed busy editor reports the license
                // problem rather than the busy message.
                if (!isLicensed.Get())
                    CoreAddin.ThrowLicenseException(context, aqwaContainerRef);
                throw new ApplicationBusyException(Message.Format("The AQWA editor is busy and cannot respond"));
            }

            var modelDataSource = new DataSourceHelper(context);
            var modelEntityRef = modelDataSource.GetEntity(aqwaContainerRef, "AqwaModel");
            // ModelHash is the key into the shared connection-manager dictionary. It ties this
            // model to the editor session, if any, that was opened for it.
            var hash = DataModelHelper.GetProperty<string>(context, modelEntityRef, "ModelHash");

            CoreAddin.AddinConnectionManager conMgr;
            // When the hash is absent, TryGetValue leaves conMgr as null and returns false. The
            // result is not checked here; the null test below handles it.
            CoreAddin._addinConMgrDic.TryGetValue(hash, out conMgr);

            // The macro is sent straight to an editor that is already running and connected for
            // this model. The editor is left open afterwards.
            if (conMgr != null && conMgr._AQWAConnection != null && conMgr._AQWAConnection.IsClientRunningAndConnected())
            {
                string strResult = conMgr._melvirenHelper.SendCommand(FilePath);
                // XMLResult is an optional parameter, so the holder may be null. The reply is then
                // dropped.
                if ( null != XMLResult)
                {
                    XMLResult.Set(strResult);
                }
            }
            else
            {
                // A missing macro file ends the command silently: no editor is opened, no error is
                // raised, and XMLResult is left unset.
                if (!System.IO.File.Exists(FilePath)) return;

                // The setup container is reached through the owning system, because the editor is
                // opened from the AqwaSetup container, not from the model container.
                var systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, aqwaContainerRef);
                var setupRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, systemRef);

                // This waits until the setup editor has been opened, before any command is sent to
                // it.
                EditSetupInvoker.InvokeAndWait(context, setupRef);
                CoreAddin._addinConMgrDic.TryGetValue(hash, out conMgr);

                string strResult = conMgr._melvirenHelper.SendCommand(FilePath);
                if (null != XMLResult)
                {
                    XMLResult.Set(strResult);
                }

                // The editor opened in this branch is closed again after the macro runs. The
                // already-connected branch above does not close it.
                conMgr._melvirenHelper.WB2CloseAQWAWB();
            }
        }

        /// <summary>
        /// There is no argument validation. A null or missing FilePath is only caught by the
        /// File.Exists check in Execute, and only on the path that opens the editor.
        /// </summary>
        public void ValidateArguments(IFullContext context)
        {
        }
        #endregion
        #region Invocation methods
        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="FilePath">Full path to macro file.</param>
        /// <param name="ModelName">The name of a Model container to use to run the macro.</param>
        /// <param name="XMLResult">Not implemented.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string FilePath, string ModelName, Output<string> XMLResult)
        {
            var command = new RunScript();
            command.SetFilePath(FilePath);
            command.SetModelName(ModelName);
            command.SetXMLResult(XMLResult);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="FilePath">Full path to macro file.</param>
        /// <param name="ModelName">The name of a Model container to use to run the macro.</param>
        /// <param name="XMLResult">Not implemented.</param>
        public static void InvokeAndWait(IProtectedContext context, string FilePath, string ModelName, Output<string> XMLResult)
        {
            var command = new RunScript();
            command.SetFilePath(FilePath);
            command.SetModelName(ModelName);
            command.SetXMLResult(XMLResult);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="progressMonitor">Progress monitor for this command</param>
        /// <param name="FilePath">Full path to macro file.</param>
        /// <param name="ModelName">The name of a Model container to use to run the macro.</param>
        /// <param name="XMLResult">Not implemented.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath, string ModelName, Output<string> XMLResult)
        {
            var command = new RunScript();
            command.SetFilePath(FilePath);
            command.SetModelName(ModelName);
            command.SetXMLResult(XMLResult);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="progressMonitor">Progress monitor for this command</param>
        /// <param name="FilePath">Full path to macro file.</param>
        /// <param name="ModelName">The name of a Model container to use to run the macro.</param>
        /// <param name="XMLResult">Not implemented.</param>
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath, string ModelName, Output<string> XMLResult)
        {
            var command = new RunScript();
            command.SetFilePath(FilePath);
            command.SetModelName(ModelName);
            command.SetXMLResult(XMLResult);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="invokeConfiguration">Command context and progress monitor for command invocation</param>
        /// <param name="FilePath">Full path to macro file.</param>
        /// <param name="ModelName">The name of a Model container to use to run the macro.</param>
        /// <param name="XMLResult">Not implemented.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FilePath, string ModelName, Output<string> XMLResult)
        {
            var command = new RunScript();
            command.SetFilePath(FilePath);
            command.SetModelName(ModelName);
            command.SetXMLResult(XMLResult);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="invokeConfiguration">Command context and progress monitor for command invocation</param>
        /// <param name="FilePath">Full path to macro file.</param>
        /// <param name="ModelName">The name of a Model container to use to run the macro.</param>
        /// <param name="XMLResult">Not implemented.</param>
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FilePath, string ModelName, Output<string> XMLResult)
        {
            var command = new RunScript();
            command.SetFilePath(FilePath);
            command.SetModelName(ModelName);
            command.SetXMLResult(XMLResult);
            // This works on a clone, so the caller's configuration object keeps its own
            // WillBeWaitedFor value.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="FilePath">Full path to macro file.</param>
        /// <param name="ModelName">The name of a Model container to use to run the macro.</param>
        /// <param name="XMLResult">Not implemented.</param>
        public static CommandAsyncResult InvokeAsync(string FilePath, string ModelName, Output<string> XMLResult)
        {
            var command = new RunScript();
            command.SetFilePath(FilePath);
            command.SetModelName(ModelName);
            command.SetXMLResult(XMLResult);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="FilePath">Full path to macro file.</param>
        /// <param name="ModelName">The name of a Model container to use to run the macro.</param>
        /// <param name="XMLResult">Not implemented.</param>
        public static void InvokeAndWait(string FilePath, string ModelName, Output<string> XMLResult)
        {
            var command = new RunScript();
            command.SetFilePath(FilePath);
            command.SetModelName(ModelName);
            command.SetXMLResult(XMLResult);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="invokeConfiguration">Command context and progress monitor for command invocation</param>
        /// <param name="FilePath">Full path to macro file.</param>
        /// <param name="ModelName">The name of a Model container to use to run the macro.</param>
        /// <param name="XMLResult">Not implemented.</param>
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string FilePath, string ModelName, Output<string> XMLResult)
        {
            var command = new RunScript();
            command.SetFilePath(FilePath);
            command.SetModelName(ModelName);
            command.SetXMLResult(XMLResult);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="invokeConfiguration">Command context and progress monitor for command invocation</param>
        /// <param name="FilePath">Full path to macro file.</param>
        /// <param name="ModelName">The name of a Model container to use to run the macro.</param>
        /// <param name="XMLResult">Not implemented.</param>
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string FilePath, string ModelName, Output<string> XMLResult)
        {
            var command = new RunScript();
            command.SetFilePath(FilePath);
            command.SetModelName(ModelName);
            command.SetXMLResult(XMLResult);
            // This works on a clone, so the caller's configuration object keeps its own
            // WillBeWaitedFor value.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// Create the command without setting any parameter
        public static RunScript Create()
        {
            return new RunScript();
        }

        /// Create the command with provided parameters
        /// <param name="FilePath">Full path to macro file.</param>
        public static RunScript Create(string FilePath)
        {
            var command = new RunScript();
            command.SetFilePath(FilePath);
            return command;
        }

        /// Create the command with provided parameters
        /// <param name="FilePath">Full path to macro file.</param>
        /// <param name="ModelName">The name of a Model container to use to run the macro.</param>
        /// <param name="XMLResult">Not implemented.</param>
        public static RunScript Create(string FilePath, string ModelName, Output<string> XMLResult)
        {
            var command = new RunScript();
            command.SetFilePath(FilePath);
            command.SetModelName(ModelName);
            command.SetXMLResult(XMLResult);
            return command;
        }

        /// Sets the FilePath parameter
        /// <param name="new_FilePath">Full path to macro file.</param>
        public RunScript SetFilePath(string new_FilePath)
        {
            FilePath = new_FilePath;
            // Each setter records the parameter name so the framework can tell an explicit null
            // from an unset argument. Calling a setter twice adds the name twice.
            _arguments_.Add("FilePath");

            return this;
        }

        /// Sets the ModelName parameter
        /// <param name="new_ModelName">The name of a Model container to use to run the macro.</param>
        public RunScript SetModelName(string new_ModelName)
        {
            ModelName = new_ModelName;
            // Recording the name even when the value is null or empty still counts as specified.
            // Execute then falls back to the first model.
            _arguments_.Add("ModelName");

            return this;
        }

        /// Sets the XMLResult parameter
        /// <param name="new_XMLResult">Not implemented.</param>
        public RunScript SetXMLResult(Output<string> new_XMLResult)
        {
            XMLResult = new_XMLResult;
            _arguments_.Add("XMLResult");

            return this;
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="context">The command context</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="context">The command context</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="progressMonitor">Progress monitor for this command</param>
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,
        /// open the AQWA editor and Run the macro defined in FilePath argument.
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="progressMonitor">Progress monitor for this command</param>
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion
        #region Parameter list
        /// <summary>
        /// Gets / Sets the array of arguments that users have actually indicated when calling invoke
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            // This returns null until a setter has run or the list has been assigned.
            get { return _argumentsList_; }
            // The incoming sequence is copied, so later changes to it do not affect this command.
            // A null value throws ArgumentNullException.
            set { _argumentsList_ = new List<string>(value); }
        }
        public bool _IsArgListProcessed_ = false;
        private List<string> _argumentsList_;

        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                // The empty key returns the documentation for the command as a whole. Named keys
                // return per-parameter text, and unknown names return null.
                case "":
                    return "<example>\r\n" +
" AQWA.RunScript(FilePath=MACRO_1,ModelName=\"Model1\") \r\n" +
" </example>\r\n" +
" <summary>\r\n" +
" The RunScript command will find the system defined by ModelName argument or take the first AQWA system available in the Project Schematics if undefined,\r\n" +
" open the AQWA editor and Run the macro defined in FilePath argument.\r\n" +
" </summary>";
                case "FilePath":
                    return "Full path to macro file.";
                case "ModelName":
                    return "The name of a Model container to use to run the macro.";
                case "XMLResult":
                    return "Not implemented.";
            }
            return null;
        }

        /// <summary>
        /// Author-defined arguments impl to track which arguments have been explicitly set on the C# side
        /// </summary>
        private List<String> _arguments_ { get { return _argumentsList_ ?? (_argumentsList_ = new List<string>()); } }
        #endregion
    }
    #endregion

}
#pragma warning restore 1591
