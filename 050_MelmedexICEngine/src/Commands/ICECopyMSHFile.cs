using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.Core;
using Melmedex.ProjectSchematic;

namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// This command will read profile file
    /// </summary>
    [Command("ICECopyMSHFile", Namespace = "ICEngine", Exposure = ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICESetupContainer", "CopyMSHFile")]
    public class ICECopyMSHFile : ICommand
    {
        [Parameter]
        public DataContainerReference contRef;
        [Parameter]
        public string iFilePath;
        [Parameter]
        public double iCrankAngle;

        /// <summary>
        /// executes the command
        /// </summary>
        public void Execute(IFullContext context)
        {
            KeyGridUpdater updater;
            KeyGridUpdater.CreateUpdaterAsync(contRef, context, out updater,false);
            updater.CopyMSHfile(iCrankAngle, iFilePath);
            KeyGridUpdater.clearUpdaters(updater.GetUpdaterId());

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
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference contRef,string iFilePath,double iCrankAngle)
        {
            ICECopyMSHFile cmd = new ICECopyMSHFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            cmd.SetiCrankAngle(iCrankAngle);
            return context.InvokeAsync(cmd);
        }

        /// <summary>
        /// Executes the current command synchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference contRef,string iFilePath,double iCrankAngle)
        {
            ICECopyMSHFile cmd = new ICECopyMSHFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            cmd.SetiCrankAngle(iCrankAngle);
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
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference contRef,string iFilePath,double iCrankAngle)
        {
            ICECopyMSHFile cmd = new ICECopyMSHFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            cmd.SetiCrankAngle(iCrankAngle);
            return context.InvokeAsync(progressMonitor, cmd);
        }

        /// <summary>
        /// Executes the current command synchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference contRef,string iFilePath,double iCrankAngle)
        {
            ICECopyMSHFile cmd = new ICECopyMSHFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            cmd.SetiCrankAngle(iCrankAngle);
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
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference contRef,string iFilePath,double iCrankAngle)
        {
            ICECopyMSHFile cmd = new ICECopyMSHFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            cmd.SetiCrankAngle(iCrankAngle);
            return context.InvokeAsync(invokeConfiguration, cmd);
        }

        /// <summary>
        /// Executes the current command synchronously.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference contRef,string iFilePath,double iCrankAngle)
        {
            ICECopyMSHFile cmd = new ICECopyMSHFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            cmd.SetiCrankAngle(iCrankAngle);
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
        public static CommandAsyncResult InvokeAsync(DataContainerReference contRef,string iFilePath,double iCrankAngle)
        {
            ICECopyMSHFile cmd = new ICECopyMSHFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            cmd.SetiCrankAngle(iCrankAngle);
            return CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }

        /// <summary>
        /// Executes the current command as a convenient, synchronous method.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference contRef,string iFilePath,double iCrankAngle)
        {
            ICECopyMSHFile cmd = new ICECopyMSHFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            cmd.SetiCrankAngle(iCrankAngle);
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
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference contRef,string iFilePath,double iCrankAngle)
        {
            ICECopyMSHFile cmd = new ICECopyMSHFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            cmd.SetiCrankAngle(iCrankAngle);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }

        /// <summary>
        /// Executes the current command as a convenient, synchronous method.
        /// </summary>
        /// <warning>
        /// This is a generated method. Please do not modify the signature.
        /// </warning>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference contRef,string iFilePath,double iCrankAngle)
        {
            ICECopyMSHFile cmd = new ICECopyMSHFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            cmd.SetiCrankAngle(iCrankAngle);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }

        ///<summary>
        ///Executes a command with no arguments.
        ///</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICECopyMSHFile Create()
        {
            return new ICECopyMSHFile();
        }

        ///<summary>
        ///Executes a command with all arguments.
        ///</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICECopyMSHFile Create(DataContainerReference contRef,string iFilePath,double iCrankAngle)
        {
            ICECopyMSHFile cmd = new ICECopyMSHFile();
            cmd.SetcontRef(contRef);
            cmd.SetiFilePath(iFilePath);
            cmd.SetiCrankAngle(iCrankAngle);
            return cmd;
        }

        #endregion

        #region Hidden Methods
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ICECopyMSHFile SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_contRef)
        {
            contRef = new_contRef;
            _arguments_.Add("contRef");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ICECopyMSHFile SetiFilePath(string new_iFilePath)
        {
            iFilePath = new_iFilePath;
            _arguments_.Add("iFilePath");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ICECopyMSHFile SetiCrankAngle(double new_iCrankAngle)
        {
            iCrankAngle = new_iCrankAngle;
            _arguments_.Add("iCrankAngle");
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

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public bool _IsArgListProcessed_;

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
