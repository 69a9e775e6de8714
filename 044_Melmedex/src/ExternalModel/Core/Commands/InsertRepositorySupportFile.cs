using System;
using System.Collections.Generic;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    /// Inserts a repository support file.
    /// </summary>
    [Command("InsertRepositorySupportFile", Namespace = "ExternalModel", Exposure = ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "InsertRepositorySupportFile")]
    public class InsertRepositorySupportFile : Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Reference to container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// ExternalLoadFileData reference to add the support file
        /// </summary>
        [Parameter]
        public DataReference FileData;

        /// <summary>
        /// The support file path
        /// </summary>
        [Parameter]
        public DataReference File;
        
        /// <summary>
        /// Implementation of the command 'InsertRepositorySupportFile'.
        /// </summary>
        /// <param name="context"> The context of this command. Can be used to invoke other protected commands and to alter the Data Model. </param>
        public override void ExecuteCommand(IFullContext context)
        {
            // The support file is inserted into the setup container first, and the reference it
            // returns is what gets recorded on the file data, so this step must run before the
            // supporting file list is touched.
            DataReference supportFile = ExternalModelFileCommandHelper.InsertSupportFile(context,Container,File);
           
            //Then update the project with the Support Files
            DataReference late = DataModelHelper.GetProperty<DataReference>(context, FileData, "FileDataProperty");
            // The list is read, extended in place and written back as a whole; SetProperty is what
            // stores the change, so the Add alone is not relied on to persist it. Calling the
            // command twice with the same file adds it twice, since no duplicate check is made.
            List<DataReference> value = DataModelHelper.GetProperty<List<DataReference>>(context, late, "SupportingFiles");
            value.Add(supportFile);
            DataModelHelper.SetProperty(context, late, "SupportingFiles", value);

            // The container object is resolved before the write lock is taken; only the signal
            // call runs under the lock, after the supporting file list has already been written
            // back.
            DataObjectContainer setupContainer = context.Project.GetContainerObject(Container, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            // The files-refreshed signal is raised while holding the container's write lock, so
            // listeners see the new supporting file already in place.
            using (context.ContainerWriteLock(Container))
            { 
                //Trigger the signal once the update file of external model is complete
                setupContainer.SignalFilesRefreshed();
            }
        }
        
        /// <summary>
        /// Validate arguments of this command.
        /// </summary>
        /// <param name="context"> The command context. </param>
        public override void ValidateArguments(IFullContext context)
        {
            // Container is checked first because the type lookup below needs a reference to query;
            // FileData and File are not checked here.
            if (Container == null)
            {
                throw new System.ArgumentException("Container cannot be null.");
            }
            // Only setup containers of this exact type are accepted; the string must match the one
            // in the journaling attribute, or the command rejects every container it is journaled
            // against.
            string type = context.Project.GetContainerType(Container);
            if (!type.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                // A wrong container type is reported as an invalid operation, unlike a missing
                // container, which is an argument error.
                throw new System.InvalidOperationException((Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type.")));
            }
        }

        #region Standard destination methods
        /// <summary>
        /// Submits a request to invoke this command asynchronously.
        /// </summary>
        /// <param name="context"> The context defining the scope for the command invocation, e.g. 'Project'. </param>
        /// <param name="Container"> Reference to container </param>
        /// <param name="FileData"> ExternalLoadFileData reference to add the support file </param>
        /// <param name="File"> The support file path </param>
        /// <returns> Asynchronous result of command </returns>
        public static CommandAsyncResult InvokeAsync( IProtectedContext context , DataContainerReference Container , DataReference FileData , DataReference File )
        {
            var command = new InsertRepositorySupportFile();
            command.SetContainer( Container );
            command.SetFileData( FileData );
            command.SetFile( File );
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this command and waits for the command to finish.
        /// </summary>
        /// <param name="context"> The context defining the scope for the command invocation, e.g. 'Project'. </param>
        /// <param name="Container"> Reference to container </param>
        /// <param name="FileData"> ExternalLoadFileData reference to add the support file </param>
        /// <param name="File"> The support file path </param>
        public static void InvokeAndWait( IProtectedContext context , DataContainerReference Container , DataReference FileData , DataReference File )
        {
            var command = new InsertRepositorySupportFile();
            command.SetContainer( Container );
            command.SetFileData( FileData );
            command.SetFile( File );
            // WillBeWaitedFor tells the invocation that the caller blocks on Wait, which the plain
            // InvokeAsync overloads do not declare.
            context.InvokeAsync(new InvokeConfiguration{
                WillBeWaitedFor = true
            }, command).Wait();                
        }

        /// <summary>
        /// Submits a request to invoke this command asynchronously.
        /// </summary>
        /// <param name="context"> The context defining the scope for the command invocation, e.g. 'Project'. </param>
        /// <param name="progressMonitor"> The progress monitor associated with this command. </param>
        /// <param name="Container"> Reference to container </param>
        /// <param name="FileData"> ExternalLoadFileData reference to add the support file </param>
        /// <param name="File"> The support file path </param>
        /// <returns> Asynchronous result of command </returns>
        public static CommandAsyncResult InvokeAsync( IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor , DataContainerReference Container , DataReference FileData , DataReference File )
        {
            var command = new InsertRepositorySupportFile();
            command.SetContainer( Container );
            command.SetFileData( FileData );
            command.SetFile( File );
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Invokes this command and waits for the command to finish.
        /// </summary>
        /// <param name="context"> The context defining the scope for the command invocation, e.g. 'Project'. </param>
        /// <param name="progressMonitor"> The progress monitor associated with this command. </param>
        /// <param name="Container"> Reference to container </param>
        /// <param name="FileData"> ExternalLoadFileData reference to add the support file </param>
        /// <param name="File"> The support file path </param>
        public static void InvokeAndWait( IProtectedContext context , Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor , DataContainerReference Container , DataReference FileData , DataReference File )
        {
            var command = new InsertRepositorySupportFile();
            command.SetContainer( Container );
            command.SetFileData( FileData );
            command.SetFile( File );
            context.InvokeAsync(new InvokeConfiguration{
                WillBeWaitedFor = true,
                ProgressMonitor = progressMonitor,
            }, command).Wait();                
        }

        /// <summary>
        /// Submits a request to invoke this command asynchronously.
        /// </summary>
        /// <param name="context"> The context defining the scope for the command invocation, e.g. 'Project'. </param>
        /// <param name="invokeConfiguration"> Configuration used to invoke this command. </param>
        /// <param name="Container"> Reference to container </param>
        /// <param name="FileData"> ExternalLoadFileData reference to add the support file </param>
        /// <param name="File"> The support file path </param>
        /// <returns> Asynchronous result of command </returns>
        public static CommandAsyncResult InvokeAsync( IProtectedContext context , InvokeConfiguration invokeConfiguration , DataContainerReference Container , DataReference FileData , DataReference File )
        {
            var command = new InsertRepositorySupportFile();
            command.SetContainer( Container );
            command.SetFileData( FileData );
            command.SetFile( File );
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this command and waits for the command to finish.
        /// </summary>
        /// <param name="context"> The context defining the scope for the command invocation, e.g. 'Project'. </param>
        /// <param name="invokeConfiguration"> Configuration used to invoke this command. </param>
        /// <param name="Container"> Reference to container </param>
        /// <param name="FileData"> ExternalLoadFileData reference to add the support file </param>
        /// <param name="File"> The support file path </param>
        public static void InvokeAndWait( IProtectedContext context , InvokeConfiguration invokeConfiguration , DataContainerReference Container , DataReference FileData , DataReference File )
        {
            var command = new InsertRepositorySupportFile();
            command.SetContainer( Container );
            command.SetFileData( FileData );
            command.SetFile( File );
            // The caller's configuration is cloned before WillBeWaitedFor is set, so the object
            // passed in is left unchanged and can be reused.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();                
        }

        /// <summary>
        /// Submits a request to invoke this command asynchronously.
        /// </summary>
        /// <param name="Container"> Reference to container </param>
        /// <param name="FileData"> ExternalLoadFileData reference to add the support file </param>
        /// <param name="File"> The support file path </param>
        /// <returns> Asynchronous result of command </returns>
        public static CommandAsyncResult InvokeAsync( DataContainerReference Container , DataReference FileData , DataReference File )
        {
            var command = new InsertRepositorySupportFile();
            command.SetContainer( Container );
            command.SetFileData( FileData );
            command.SetFile( File );
            // Uses the ambient command context instead of a passed one, so this overload only
            // works where a current context is set.
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this command and waits for the command to finish.
        /// </summary>
        /// <param name="Container"> Reference to container </param>
        /// <param name="FileData"> ExternalLoadFileData reference to add the support file </param>
        /// <param name="File"> The support file path </param>
        public static void InvokeAndWait( DataContainerReference Container , DataReference FileData , DataReference File )
        {
            var command = new InsertRepositorySupportFile();
            command.SetContainer( Container );
            command.SetFileData( FileData );
            command.SetFile( File );
            // Blocks on the ambient command context; the configuration is created fresh here, so
            // nothing shared is changed.
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration{
                WillBeWaitedFor = true
            }, command).Wait();                
        }

        /// <summary>
        /// Submits a request to invoke this command asynchronously.
        /// </summary>
        /// <param name="invokeConfiguration"> Configuration used to invoke this command. </param>
        /// <param name="Container"> Reference to container </param>
        /// <param name="FileData"> ExternalLoadFileData reference to add the support file </param>
        /// <param name="File"> The support file path </param>
        /// <returns> Asynchronous result of command </returns>
        public static CommandAsyncResult InvokeAsync( InvokeConfiguration invokeConfiguration , DataContainerReference Container , DataReference FileData , DataReference File )
        {
            var command = new InsertRepositorySupportFile();
            command.SetContainer( Container );
            command.SetFileData( FileData );
            command.SetFile( File );
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this command and waits for the command to finish.
        /// </summary>
        /// <param name="invokeConfiguration"> Configuration used to invoke this command. </param>
        /// <param name="Container"> Reference to container </param>
        /// <param name="FileData"> ExternalLoadFileData reference to add the support file </param>
        /// <param name="File"> The support file path </param>
        public static void InvokeAndWait( InvokeConfiguration invokeConfiguration , DataContainerReference Container , DataReference FileData , DataReference File )
        {
            var command = new InsertRepositorySupportFile();
            command.SetContainer( Container );
            command.SetFileData( FileData );
            command.SetFile( File );
            // Same cloning as the context overload: the caller's configuration is not modified
            // when it is marked as waited for.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();                
        }


        /// <summary>
        /// Creates a new command parameter.
        /// </summary>
        /// <returns> Created command parameter. </returns>
        public static InsertRepositorySupportFile Create()
        {
            // Returns a command with no parameters set and an empty specified-argument list, so
            // the setters must be called before invoking.
            return new InsertRepositorySupportFile();
        }

        /// <summary>
        /// Creates a new command parameter.
        /// </summary>
        /// <param name="Container"> Reference to container </param>
        /// <param name="FileData"> ExternalLoadFileData reference to add the support file </param>
        /// <param name="File"> The support file path </param>
        /// <returns> Created command parameter. </returns>
        public static InsertRepositorySupportFile Create( DataContainerReference Container , DataReference FileData , DataReference File )
        {
            // All three setters run, so every parameter is marked as specified even when a null is
            // passed.
            var command = new InsertRepositorySupportFile();
            command.SetContainer( Container );
            command.SetFileData( FileData );
            command.SetFile( File );
            return command;
        }

        /// <summary>
        /// Sets a value for the parameter 'Container'. Reference to container
        /// </summary>
        /// <param name="new_Container"> New value for 'Container'. </param>
        /// <returns> This parameter, to allow method chaining. </returns>
        public InsertRepositorySupportFile SetContainer( DataContainerReference new_Container )
        {
            Container = new_Container;
            // Each setter records the parameter name as specified; calling a setter twice adds the
            // name twice, because the list does not filter repeats.
            _arguments_.Add( "Container" );
            return this;
        }
        
        /// <summary>
        /// Sets a value for the parameter 'FileData'. ExternalLoadFileData reference to add the support file
        /// </summary>
        /// <param name="new_FileData"> New value for 'FileData'. </param>
        /// <returns> This parameter, to allow method chaining. </returns>
        public InsertRepositorySupportFile SetFileData( DataReference new_FileData )
        {
            FileData = new_FileData;
            _arguments_.Add( "FileData" );
            return this;
        }
        
        /// <summary>
        /// Sets a value for the parameter 'File'. The support file path
        /// </summary>
        /// <param name="new_File"> New value for 'File'. </param>
        /// <returns> This parameter, to allow method chaining. </returns>
        public InsertRepositorySupportFile SetFile( DataReference new_File )
        {
            File = new_File;
            _arguments_.Add( "File" );
            return this;
        }
        
        /// <summary>
        /// Synchronously invokes this command.
        /// </summary>
        /// <param name="context"> The context defining the scope for the command invocation, e.g. 'Project'. </param>
        public void InvokeAndWait( IProtectedContext context  )
        {
            // Unlike the static InvokeAndWait helpers, this instance form does not set
            // WillBeWaitedFor before waiting.
            context.InvokeAsync(this).Wait();                
        }

        /// <summary>
        /// Submits a request to invoke this command asynchronously.
        /// </summary>
        /// <param name="context"> The context defining the scope for the command invocation, e.g. 'Project'. </param>
        /// <returns> Asynchronous result of command </returns>
        public CommandAsyncResult InvokeAsync( IProtectedContext context  )
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Synchronously invokes this command.
        /// </summary>
        /// <param name="progressMonitor"> The progress monitor associated with this command. </param>
        /// <param name="context"> The context defining the scope for the command invocation, e.g. 'Project'. </param>
        public void InvokeAndWait( Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor , IProtectedContext context  )
        {
            // Like the instance overload above, this waits without marking the invocation as
            // waited for.
            context.InvokeAsync(progressMonitor, this).Wait();                
        }

        /// <summary>
        /// Submits a request to invoke this command asynchronously.
        /// </summary>
        /// <param name="progressMonitor"> The progress monitor associated with this command. </param>
        /// <param name="context"> The context defining the scope for the command invocation, e.g. 'Project'. </param>
        /// <returns> Asynchronous result of command </returns>
        public CommandAsyncResult InvokeAsync( Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor , IProtectedContext context  )
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// Flag indicating whether or not command has been processed for arg lists
        /// </summary>
        public bool _IsArgListProcessed_ = false;
        
        /// <summary>
        /// Set of all arguments specified for this command execution.
        /// </summary>
        private List<string> _argumentsList_ = null;
        
        /// <summary>
        /// Updates or retrieves set of all arguments specified for this command execution. Intended for use with argument lists.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new List<string>(value); } }
        
        /// <summary>
        /// Retrieves the documentation string for the specified command parameter.
        /// </summary>
        /// <param name="paramName"> The name of the parameter to retrieve documentation for. An
        ///                              empty string indicates to retrieve documentation for the command
        ///                              itself. </param>
        /// <returns> The documentation string. </returns>
        public static string _GetDocumentation_( string paramName )
        {
            // An empty name returns the command's own summary; any name other than the three
            // parameters returns null. A null name throws on the Length check.
            if( paramName.Length == 0 ) return "<summary>\r\n Inserts a support file to the associated FileData in the repository\r\n </summary>";
            if( paramName == "Container" ) return @"Reference to the Setup container";
            if( paramName == "FileData" ) return @"ExternalLoadFileData reference to add the support file";
            if( paramName == "File" ) return @"The support file path";
            return null;
        }
        
        /// <summary>
        /// List of all used argument names for this command.
        /// </summary>
        private List<string> _arguments_
        {
            get
            {
                // The argument list is created on first use, so _SpecifiedArguments_ returns null
                // until a setter has run or the list has been assigned.
                if (_argumentsList_ == null) _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
        #endregion




    }
}
