using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.CFX.CFXCore.Data;
using System.IO;

namespace Melmedex.CFX.Foundation.Commands
{
    /// <summary>
    /// EditDefFileInCommandEditorCommand
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "EditDefFileInCommandEditor")]
    [Command("EditDefFileInCommandEditor", Namespace = "CFX", Exposure = ExposureLevel.ExposeViaTaskAndBatch )]
    public class EditDefFileInCommandEditorCommand : ICommand 
    {
        #region Parameters
        /// <summary>
        /// Data Container for a CFX Solution component.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Path of CFX Solver Input File, or Results File, to be edited
        /// </summary>
        [Parameter(DeprecatedAlias = "FileName", SpecType = typeof(FilePathSpec))]
        public string FilePath;

        #endregion

        #region Methods

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="context">The context to act within</param>
        public void Execute(IFullContext context)
        {
            if (!File.Exists(FilePath))
            {
                throw new ApplicationException(Message.Format("Invalid FileName argument: could not locate file {0}", FilePath));
            }

            CFXSolutionSource solutionSource = null;

            using (context.ContainerReadLock(Container))
            {
                IEnumerable<DataReference> components = context.Project.GetAllDataReferences(Container);
                foreach (DataReference dataReference in components)
                {
                    if (context.Project.Implements<CFXSolutionSource>(dataReference))
                    {
                        solutionSource = context.Project.Bind<CFXSolutionSource>(dataReference);
                        break;
                    }
                }
            }

            if (solutionSource == null)
            {
                throw new ApplicationException(Message.Format("Invalid Container argument: Could not locate CFX Solution object in Container."));
            }

            solutionSource.EditDefFileInCommandEditor(context, FilePath);
        }

		#endregion

		#region Generated Code

		#pragma warning disable 1591			// Do not produce warnings for missing XML comments
		#pragma warning disable 1572			// Do not produce warnings for missing parameter comments

		/// <summary>
		/// Designed to flag that an argument list has already been processed (so that if Execute() is being called twice, this may be used to avoid processing the list twice).
		/// WARNING!  This item is used in generated code.  Modify with caution.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_ = new bool();

		/// <summary>
		/// Backing storage for the _SpecifiedArguments_ property
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		/// <summary>
		/// InvokeAsync() - Generated
		/// </summary>
		/// <exclude />
		/// <param name="context"></param>
		/// <param name="Container"></param>
		/// <param name="FilePath"></param>
		/// <returns></returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string FilePath)
		{
			 EditDefFileInCommandEditorCommand command = new EditDefFileInCommandEditorCommand();
			 command.SetContainer(Container);
			 command.SetFilePath(FilePath);
			 return context.InvokeAsync(command);
		}

		/// <summary>
		/// InvokeAndWait() - Generated
		/// </summary>
		/// <exclude />
		/// <param name="context"></param>
		/// <param name="Container"></param>
		/// <param name="FilePath"></param>
		/// <returns></returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
		{
			 EditDefFileInCommandEditorCommand command = new EditDefFileInCommandEditorCommand();
			 command.SetContainer(Container);
			 command.SetFilePath(FilePath);
			 InvokeConfiguration config = new InvokeConfiguration();
			 config.WillBeWaitedFor = true;

			 context.InvokeAsync(config, command).Wait();
		}

		/// <summary>
		/// InvokeAsync() - Generated
		/// </summary>
		/// <exclude />
		/// <param name="Container"></param>
		/// <param name="FilePath"></param>
		/// <returns></returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataContainerReference Container, string FilePath)
		{
			 return InvokeAsync(CurrentContext.AsCommandContext, Container, FilePath);
		}

		/// <summary>
		/// InvokeAndWait() - Generated
		/// </summary>
		/// <exclude />
		/// <param name="Container"></param>
		/// <param name="FilePath"></param>
		/// <returns></returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference Container, string FilePath)
		{
			 InvokeAndWait(CurrentContext.AsCommandContext, Container, FilePath);
		}


		/// <summary>
		/// InvokeAsync() - Generated
		/// </summary>
		/// <exclude />
		/// <param name="context"></param>
		/// <param name="Container"></param>
		/// <param name="FilePath"></param>
		/// <param name="progressMonitor">Monitor for reporting progress</param>
		/// <returns></returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, string FilePath)
		{
			 EditDefFileInCommandEditorCommand command = new EditDefFileInCommandEditorCommand();
			 command.SetContainer(Container);
			 command.SetFilePath(FilePath);
			 return context.InvokeAsync(progressMonitor, command);
		}

		/// <summary>
		/// InvokeAndWait() - Generated
		/// </summary>
		/// <exclude />
		/// <param name="context"></param>
		/// <param name="Container"></param>
		/// <param name="FilePath"></param>
		/// <param name="progressMonitor">Monitor for reporting progress</param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, string FilePath)
		{
			 EditDefFileInCommandEditorCommand command = new EditDefFileInCommandEditorCommand();
			 command.SetContainer(Container);
			 command.SetFilePath(FilePath);
			 InvokeConfiguration config = new InvokeConfiguration();
			 config.WillBeWaitedFor = true;
			 config.ProgressMonitor = progressMonitor;
			 context.InvokeAsync(config, command).Wait();
		}


		/// <summary>
		/// InvokeAsync() - Generated
		/// </summary>
		/// <exclude />
		/// <param name="context"></param>
		/// <param name="invokeConfiguration">The InvokeConfiguration object to use to configure the Invoke.</param>
		/// <param name="Container"></param>
		/// <param name="FilePath"></param>
		/// <returns></returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath)
		{
			 EditDefFileInCommandEditorCommand command = new EditDefFileInCommandEditorCommand();
			 command.SetContainer(Container);
			 command.SetFilePath(FilePath);
			 return context.InvokeAsync(invokeConfiguration, command);
		}

		/// <summary>
		/// InvokeAndWait() - Generated
		/// </summary>
		/// <exclude />
		/// <param name="context"></param>
		/// <param name="invokeConfiguration">The InvokeConfiguration object to use to configure the Invoke.</param>
		/// <param name="Container"></param>
		/// <param name="FilePath"></param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath)
		{
			 EditDefFileInCommandEditorCommand command = new EditDefFileInCommandEditorCommand();
			 command.SetContainer(Container);
			 command.SetFilePath(FilePath);
			 invokeConfiguration = invokeConfiguration.Clone();
			 invokeConfiguration.WillBeWaitedFor = true;
			 context.InvokeAsync(invokeConfiguration, command).Wait();
		}



		/// <summary>
		/// InvokeAsync() - Generated
		/// </summary>
		/// <param name="invokeConfiguration">The InvokeConfiguration object to use to configure the Invoke.</param>
		/// <param name="Container"></param>
		/// <param name="FilePath"></param>
		/// <returns></returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath)
		{
			 return InvokeAsync(CurrentContext.AsCommandContext, invokeConfiguration, Container, FilePath);
		}

		/// <summary>
		/// InvokeAndWait() - Generated
		/// </summary>
		/// <param name="invokeConfiguration">The InvokeConfiguration object to use to configure the Invoke.</param>
		/// <param name="Container"></param>
		/// <param name="FilePath"></param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath)
		{
			 InvokeAndWait(CurrentContext.AsCommandContext, invokeConfiguration, Container, FilePath);
		}


		/// <summary>
		/// Creates a new command
		/// </summary>
		/// <exclude />
		/// <returns>The newly-created command</returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static EditDefFileInCommandEditorCommand Create()
		{
			 return new EditDefFileInCommandEditorCommand();
		}

		/// <summary>
		/// Creates a new command
		/// </summary>
		/// <exclude />
		/// <returns>The newly-created command</returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static EditDefFileInCommandEditorCommand Create(DataContainerReference Container, string FilePath)
		{
			 EditDefFileInCommandEditorCommand command = new EditDefFileInCommandEditorCommand();
			 command.SetContainer(Container);
			 command.SetFilePath(FilePath);
			 return command;
		}




		/// <summary>
		/// Sets a value for command parameter Container
		/// </summary>
		/// <param name="new_Container">Data Container for a CFX Solution component.</param>
		/// <returns>A reference to the command object</returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public EditDefFileInCommandEditorCommand SetContainer(DataContainerReference new_Container)
		{
			 this.Container = new_Container;
			 this._arguments_.Add("Container");
			 return this;
		}

		/// <summary>
		/// Sets a value for command parameter FilePath
		/// </summary>
		/// <param name="new_FilePath">Path of CFX Solver Input File, or Results File, to be edited</param>
		/// <returns>A reference to the command object</returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public EditDefFileInCommandEditorCommand SetFilePath(string new_FilePath)
		{
			 this.FilePath = new_FilePath;
			 this._arguments_.Add("FilePath");
			 return this;
		}


		/// <summary>
		/// InvokeAndWait() - Generated (Non-Static)
		/// </summary>
		/// <exclude />
		/// <param name="context"></param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		/// <summary>
		/// InvokeAsync() - Generated (Non-Static)
		/// </summary>
		/// <exclude />
		/// <param name="context"></param>
		/// <returns></returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			 return context.InvokeAsync(this);
		}

		/// <summary>
		/// InvokeAndWait() - Generated (Non-Static)
		/// </summary>
		/// <exclude />
		/// <param name="context"></param>
		/// <param name="progressMonitor">Monitor for reporting progress</param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		/// <summary>
		/// InvokeAsync() - Generated (Non-Static)
		/// </summary>
		/// <exclude />
		/// <param name="context"></param>
		/// <param name="progressMonitor">Monitor for reporting progress</param>
		/// <returns></returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			 return context.InvokeAsync(progressMonitor, this);
		}


		/// <summary>
		/// A list of the arguments that were actually specified on the caller-side when invoking this command.  Arguments whose default values were used are not included.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			 get
			 {
			 return this._argumentsList_;
			 }
			 set
			 {
			 this._argumentsList_ = new List<string>(value);
			 }
		}

		/// <summary>
		/// For use by the auto-doc process.  Returns documentation for given parameters/class
		/// </summary>
		/// <exclude />
		/// <param name="paramName">The parameter name to get documentation for, or the empty string.</param>
		/// <returns></returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			 if (paramName.Length == 0) return "<summary>\r\n <para>\r\n Opens the CFX Command Editor to allow modification of the physics in the specified\r\n CFX Results or Solver Input file.\r\n </para>\r\n <para>\r\n This command will simply launch the CCL Command Editor with the provided file path.\r\n No further Workbench interaction with the CCL Command Editor is possible, and no further activity\r\n of this component is journaled.  Do not use this command as part of any batch workflow.\r\n </para>\r\n </summary>";
			 if (paramName == "Container") return "Data Container for a CFX Solution component.";
			 if (paramName == "FilePath") return "Path of CFX Solver Input File, or Results File, to be edited";
			 return null;
		}

		#pragma warning restore 1591
		#pragma warning restore 1572

		#region Private CG Storage

        /// <summary>
        /// This is a list of the arguments specified during invokation.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
		{
			get
			{
				if (this._argumentsList_ == null)
				{
					this._argumentsList_ = new List<string>();
				}

				return this._argumentsList_;
			}
		}


		#endregion


		#endregion


    }
}
