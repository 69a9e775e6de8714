using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands.HelperClasses;
using System.Diagnostics;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Exits the AQWA editor.
    /// </summary>
    [Command("ExitCommand", Namespace = "AQWA", Exposure = ExposureLevel.Private)]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSetup", "Exit")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "Exit")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaResults", "Exit")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSolution", "Exit")]
    public class ExitCommand : ICommand
    {
        #region Command arguments section
        [Parameter]
        public DataContainerReference Container;

        #region Helper Log file and string for Journalling
        public ExitOptions saveOption;
        public enum ExitOptions
        {
            /// <summary>
            /// Save the model and exit
            /// </summary>
            SaveAndExit = 0,
            /// <summary>
            /// Exit without saving
            /// </summary>
            ExitWithoutSaving = 1,
            /// <summary>
            /// Kill the process
            /// </summary>
            Kill = 2
        }

        #endregion

        #endregion Command arguments section

        #region The Execute method is called when running the command
        /// <summary>
        /// Method that implements the main logic of the command
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            //Close the wb2 after saving (WB2_CLOSEAQWAWB)
            saveOption = ExitOptions.SaveAndExit;
            CloseEditor(context);
        }
        public void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            if (containerType != "Melmedex.AQWA.CoreAddin:AqwaModel" && containerType != "Melmedex.AQWA.CoreAddin:AqwaSetup"
                && containerType != "Melmedex.AQWA.CoreAddin:AqwaResults" && containerType != "Melmedex.AQWA.CoreAddin:AqwaSolution")
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        private void CloseEditor(IFullContext context)
        {
            
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelReference = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, Container);
            DataContainerReference AQWARef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel",
                context, modelReference);

            DataReference CurrentAQWAModel = helper.GetEntity(AQWARef, "AqwaModel");

            AQWACommand.CheckForEditorBusyness(context, CurrentAQWAModel);

            string model_ID = DataModelHelper.GetProperty<string>(context, CurrentAQWAModel, "ModelHash");
            CoreAddin.AddinConnectionManager addinCon;
            CoreAddin._addinConMgrDic.TryGetValue(model_ID, out addinCon);
            // Only if the editor is open and we can access it should we try to save.
            if (!(addinCon != null && addinCon._AQWAConnection != null && addinCon._AQWAConnection.IsClientRunningAndConnected()))
                return;
            
            #region Save file
            
            if (saveOption == ExitOptions.SaveAndExit)
            {
                DataReference fileReference = DataModelHelper.GetProperty<DataReference>(context, CurrentAQWAModel, "FileReference");
                string activeFileName = string.Empty;
                if (fileReference != null)
                {
                    activeFileName = DataModelHelper.GetProperty<string>(context, fileReference, "Location");
                }

                if (activeFileName.Length > 0)
                {
                    DataModelHelper.SetProperty<bool>(context, CurrentAQWAModel, "AQDBDatabaseFilesWritten", true);

                    addinCon._melvirenHelper.WB2SaveToLoc(activeFileName);
                }
            }            
            
            #endregion
            
            addinCon._melvirenHelper.WB2CloseAQWAWB();
        }
        #region Helper methods
        private void KillEditor(IFullContext context)
        {

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelReference = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, Container);
            DataContainerReference AQWARef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel",
                context, modelReference);

            DataReference CurrentAQWAModel = helper.GetEntity(AQWARef, "AqwaModel");
            string model_ID = DataModelHelper.GetProperty<string>(context, CurrentAQWAModel, "ModelHash");
            CoreAddin.AddinConnectionManager addinCon;
            CoreAddin._addinConMgrDic.TryGetValue(model_ID, out addinCon);
            // Only if the editor is open and we can access it should we try to kill.
#pragma warning disable 618
            if (addinCon != null && addinCon._AQWAConnection != null && addinCon._AQWAConnection.IsClientRunningAndConnected())
            {
                int AQWAPid = addinCon._AQWAConnection.ClientProcess.Id;
                Process.GetProcessById(AQWAPid).Kill();
            }
#pragma warning restore 618
        }
        #endregion

        #endregion The Execute method is called when running the command

        #region Infrastructure for the Command (Click to expand)

        #region ICommandBase members
        /// <summary>
        /// There is a specifier for each argument that has been specified when creating or running a command.
        /// This can be used to identify if a previous command is a duplicate of the current command.
        /// 
        /// When setting this value, don't include the arguments that you don't want to compare.
        /// Typically used to exclude the journalling tag arguments. (e.g.: _CommandWasJournaled_)
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        /// <summary>
        /// Provide the XML documentation for the arguments from their code defined structure.
        /// 
        /// Providing the parameter type is useful when it can not be determined at the time
        /// the XML is generated such as an abstract type in an interface.
        /// </summary>
        /// <param name="paramName">The name of the argument to provide documentation for.</param>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.String _GetDocumentation_(System.String paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
 Exits the AQWA editor.
 </summary>";
            }

            if (paramName == "Container")
            {
                return @"Data Container required to find the associated open editor.";
            }
            return null;
        }
        #endregion

        #region generated methods for invoking an ExitCommand command
        #region ICommandBase members

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context) => context.InvokeAsync(this).Wait();

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context) => context.InvokeAsync(this);

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context) => context.InvokeAsync(progressMonitor, this).Wait();

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context) => context.InvokeAsync(progressMonitor, this);
        #endregion
        #endregion

        #region generated commands for invoking an ExitCommand command
        #region ICommandBase members
        /// <summary>
        /// Invokes the {Melmedex.AQWA.Commands.ExitCommand} command.
        /// </summary>
        /// <seealso cref="ICommand" />
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new ExitCommand();
            command.SetContainer(Container);

            return context.InvokeAsync((Melmedex.Core.Commands.ICommandBase)command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new ExitCommand();
            command.SetContainer(Container);

            var configuration = new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true };
            context.InvokeAsync(configuration, (Melmedex.Core.Commands.ICommandBase)command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new ExitCommand();
            command.SetContainer(Container);

            return context.InvokeAsync(progressMonitor, (Melmedex.Core.Commands.ICommandBase)command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new ExitCommand();
            command.SetContainer(Container);

            var configuration = new Melmedex.Core.Commands.InvokeConfiguration()
            {
                WillBeWaitedFor = true,
                ProgressMonitor = progressMonitor
            };
            context.InvokeAsync(configuration, (Melmedex.Core.Commands.ICommandBase)command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new ExitCommand();
            command.SetContainer(Container);

            return context.InvokeAsync(invokeConfiguration, (Melmedex.Core.Commands.ICommandBase)command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new ExitCommand();
            command.SetContainer(Container);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (Melmedex.Core.Commands.ICommandBase)command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new ExitCommand();
            command.SetContainer(Container);

            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync((Melmedex.Core.Commands.ICommandBase)command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new ExitCommand();
            command.SetContainer(Container);

            var configuration = new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true };
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, (Melmedex.Core.Commands.ICommandBase)command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new ExitCommand();
            command.SetContainer(Container);

            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (Melmedex.Core.Commands.ICommandBase)command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new ExitCommand();
            command.SetContainer(Container);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (Melmedex.Core.Commands.ICommandBase)command).Wait();
        }
        #endregion

        /// <summary>
        /// Creates an instance of the {Melmedex.AQWA.Commands.ExitCommand} command.
        /// </summary>
        /// <returns>
        /// An instance of the created command.
        /// </returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ExitCommand Create() => new ExitCommand();

        /// <summary>
        /// Creates an instance of the {Melmedex.AQWA.Commands.ExitCommand} command using the specified parameter values.
        /// </summary>
        /// <returns>An instance of the created command.</returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ExitCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new ExitCommand();
            command.SetContainer(Container);
            return command;
        }
        #endregion

        #region generated setters for the arguments used by the command

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ExitCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        #endregion
        #region Implementation details (do not access directly)

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        List<System.String> _argumentsList_;

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<System.String> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<System.String>();
                }
                return _argumentsList_;
            }
        }
        #endregion
        #endregion
    }

}
