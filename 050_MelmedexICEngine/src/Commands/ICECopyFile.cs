using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using System;
using Melmedex.Core;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using System.IO;

namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// This command will read profile file
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICESetupContainer", "CopyFile")]
    [Command("ICECopyFile", Namespace = "ICEngine", Exposure = ExposureLevel.Hidden)]
    public class ICECopyFile : ICommand
    {
        [Parameter]
        public DataContainerReference contRef;
        [Parameter]
        public string iFilePath;

        /// <summary>
        /// executes the command
        /// </summary>
        public void Execute(IFullContext context)
        {
            // load necessary data container
            Addin.GetSystemReferenceFromContainerReference(context, contRef);
            string sysDirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, contRef);
            String workDir = context.Project.FileManager.DesignPointWorkDirectoryName;
            //Function to set the Directory Path
            String addinDir = context.Project.FileManager.GetAddinDirectoryPath(workDir, sysDirName, Addin.AddinName, true);
            //Variables to hold the relative File Path and take care of wrong user sepcified File Path
            String filename = Path.GetFileName(iFilePath);
            String tempPath = Path.Combine(addinDir, filename);
            if (tempPath != iFilePath)
            {
                FileSystem.CopyFile(iFilePath, tempPath, DuplicateFileResolvePolicy.Overwrite);
            }

            addinDir = context.Project.FileManager.GetAddinDirectoryPath(workDir, sysDirName, "Fluent", true);
            tempPath = Path.Combine(addinDir, filename);
            if (tempPath != iFilePath)
            {
                FileSystem.CopyFile(iFilePath, tempPath, DuplicateFileResolvePolicy.Overwrite);
            }
        }


        #region Generated Code

        #region Public Methods

        /// <summary>
        /// Executes the current command asynchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,string iFilePath)
        {
            ICECopyFile cmd = new ICECopyFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            return context.InvokeAsync(cmd);
        }

        /// <summary>
        /// Executes the current command synchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,string iFilePath)
        {
            ICECopyFile cmd = new ICECopyFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, cmd).Wait();
            }

        /// <summary>
        /// Executes the current command asynchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,string iFilePath)
        {
            ICECopyFile cmd = new ICECopyFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            return context.InvokeAsync(progressMonitor, cmd);
        }

        /// <summary>
        /// Executes the current command synchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,string iFilePath)
        {
            ICECopyFile cmd = new ICECopyFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            // Construct the invoke configuration object. Please add new invoke settings in
            // this object rather than adding to the InvokeAndWait arguments.
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, cmd).Wait();
        }

        /// <summary>
        /// Executes the current command asynchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,string iFilePath)
        {
            ICECopyFile cmd = new ICECopyFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            return context.InvokeAsync(invokeConfiguration, cmd);
        }

        /// <summary>
        /// Executes the current command synchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,string iFilePath)
        {
            ICECopyFile cmd = new ICECopyFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }

        /// <summary>
        /// Executes the current command as a convenient method.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,string iFilePath)
        {
            ICECopyFile cmd = new ICECopyFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            return CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }

        /// <summary>
        /// Executes the current command as a convenient, synchronous method.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,string iFilePath)
        {
            ICECopyFile cmd = new ICECopyFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, cmd).Wait();
        }

        /// <summary>
        /// Executes the current command as a convenient method.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,string iFilePath)
        {
            ICECopyFile cmd = new ICECopyFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }

        /// <summary>
        /// Executes the current command as a convenient, synchronous method.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,string iFilePath)
        {
            ICECopyFile cmd = new ICECopyFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }

        ///<summary>
        ///Executes a command with no arguments.
        ///</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICECopyFile Create()
        {
            return new ICECopyFile();
        }

        ///<summary>
        ///Executes a command with all arguments.
        ///</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICECopyFile Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef,string iFilePath)
        {
            ICECopyFile cmd = new ICECopyFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            return cmd;
        }

        #endregion

        #region Hidden Methods
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ICECopyFile SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_contRef)
        {
            contRef = new_contRef;
            _arguments_.Add("contRef");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ICECopyFile SetiFilePath(string new_iFilePath)
        {
            iFilePath = new_iFilePath;
            _arguments_.Add("iFilePath");
            return this;
        }

        /// <summary>
        /// Return a list of string containing whose names
        /// match the arguments given by the user.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         private List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return (_argumentsList_); }
            set { _argumentsList_ = new List<string>(value); }
        }


        /// <summary>
        /// Executes the current command synchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Executes the current command asynchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Executes the current command synchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Executes the current command asynchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// Documentation is used as a backing for ElementDocumentation. It is also used
        /// for tool tips in the UI.
        /// </summary>
        /// <param name="paramName">
        /// Parameter name. The empty string refers to the command as a whole.
        /// </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "":
                    return
@"<summary>
 This command will read profile file
 </summary>";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Return a list of string containing whose names
        /// match the arguments given by the user.
        /// </summary>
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
        #endregion
        #endregion
    }
}
