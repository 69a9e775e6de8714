using System.IO;
using System.Collections;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.AUTODYN.DataModel;
using Melmedex.AUTODYN.DataModel.GlobalWizardData;
using Melmedex.Utilities;

namespace Melmedex.AUTODYN.Commands
{
    [Command("CleanAnalysis", Namespace = "Autodyn", DeprecatedAlias = "CleanResults", Exposure = ExposureLevel.Unsafe)]
    [DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results", "Clean")]
    public class CleanResults : ICommand
    {
        #region Private Variables

        #endregion Private Variables

        #region Parameters
        [Parameter]
        public DataContainerReference Container;
        #endregion

        public void Execute(IFullContext context)
        {
            string resultDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
            string analysisDirPath = context.Project.FileManager.GetActiveAddinDirectoryPath(resultDir, "ATD");            

            AUTODYNSolutionDataObject solutionObj = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, Utilities.GetMatchingSolutionCell(context, Container));
           
           bool DeleteFile = false;
            var results = Directory.GetFiles(analysisDirPath, "*.*");

            var restultsFilteredArray = new string[] { Path.GetFileName(solutionObj.FileName),
                                                        "CAERep.xml",
                                                        "PartsMesh.bin",
                                                        "AssemblyMesh.bin",
                                                        "IndependentMesh.bin",
                                                        "MatML.xml",
                                                        "CAERepOutput.xml",};

            foreach (string res in results)
            {
                DeleteFile = true;
                foreach (string str in restultsFilteredArray)
                {
                    if (Path.GetFileName(res) == str)
                    {
                        DeleteFile = false;
                    }
                }
                    if (DeleteFile)
                {
                    context.Project.FileManager.MoveFileToBackup(res);
                }
                if (Path.GetFileName(res) != Path.GetFileName(solutionObj.FileName))
                {
                    File.Delete(res);
                }
            }

            //Remove the monitor and output files
            var dirs = Directory.GetDirectories(analysisDirPath);
            foreach (var dir in dirs)
            {
                results = Directory.GetFiles(dir, "*.*");
                foreach (string res in results)
                {
                    context.Project.FileManager.MoveFileToBackup(res);
                }
                Directory.Delete(dir, true);
            }

            // Finally, set the result state of the model to eMissing.

            Addin.SetSolutionState(context, SolutionStateType.eResultsState, State.eMissing, Container);

            Utilities.SetStatesUpdated(context, Container);

                var data = context.Project.GetContainerObject(Container, AUTODYNSolutionConstants.WorkingDirectoryKey) as DataObjectContainer;

                using (context.ContainerReadLock(data.ContainerReference))
                {
                    data.SignalUpdated();
                }
           
        }
        #region ICommandDeclaration

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var actualCommand = new CleanResults()
                                    .SetContainer(Container);
            return context.InvokeAsync(actualCommand);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var actualCommand = new CleanResults()
                                    .SetContainer(Container);
            var result = context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, actualCommand);
            result.Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var actualCommand = new CleanResults()
                                    .SetContainer(Container);
            return context.InvokeAsync(progressMonitor, actualCommand);

        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var actualCommand = new CleanResults()
                                    .SetContainer(Container);
            var result = context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, actualCommand);
            result.Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var actualCommand = new CleanResults()
                                    .SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, actualCommand);

        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var actualCommand = new CleanResults()
                                    .SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            var result = context.InvokeAsync(invokeConfiguration, actualCommand);
            result.Wait();

        }


        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var actualCommand = new CleanResults()
                                    .SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(actualCommand);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            var actualCommand = new CleanResults()
                                    .SetContainer(Container);
            var result = CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, actualCommand);
            result.Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var actualCommand = new CleanResults()
                                    .SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, actualCommand);

        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var actualCommand = new CleanResults()
                                    .SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            var result = CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, actualCommand);
            result.Wait();

        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CleanResults Create()
        {
            return new CleanResults();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CleanResults Create(DataContainerReference Container)
        {
            var returnValue = new CleanResults();
            returnValue.SetContainer(Container);
            return returnValue;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CleanResults SetContainer(DataContainerReference new_Container) 
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            var result = context.InvokeAsync(this);
            result.Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            var result = context.InvokeAsync(progressMonitor, this);
            result.Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ 
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
 Deletes all generated data from the analysis except for the input file.
 </summary>";
            }
            if(paramName == "Container")
            {
                return @"";
            }
      
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if(_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        #endregion
    }

}
