namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    using Melmedex.Core.Commands;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Melmedex.ACT.Core.XmlDataModel;
    using Melmedex.ACT.Core.Xml;
    using System.Xml;
    using System.Runtime.InteropServices;
    using System.Text;
    using Melmedex.ACT.WorkBench.Schematic.UI;
    using System.Linq;
    using Melmedex.Utilities;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.ACT.WorkBench.Commands;
    using System.CodeDom.Compiler;

    [CommandAttribute("PublishWorkflow", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.WorkBench)]
    public class PublishWorkflowCommand : ICommand
    {
        [Parameter]
        public string Name;

        [Parameter]
        public List<object> WorkflowBlocks;

        [Parameter(IsReturnValue = true)]
        public Output<System.Guid> ExtensionGUID;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            var extensionDirectory = Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ACT", "extensions");
            var extensionGUID = System.Guid.NewGuid();

            if(string.IsNullOrEmpty(Name))
            {
                throw new UserReadableFailureException("Could not publish workflow.  Workflow name cannot be empty!");
            }

            Name = Name.Replace(" ", "");

            var extensionWorkingDirectory = Path.Combine(extensionDirectory, Name);

            Directory.CreateDirectory(extensionWorkingDirectory);

            var extensionImagesDirectory = Path.Combine(extensionWorkingDirectory, "images");

            Directory.CreateDirectory(extensionImagesDirectory);

            var scriptFilename = "main.py";
            var scriptFilePath = Path.Combine(extensionWorkingDirectory, scriptFilename);

            StringBuilder pythonBuilder = new StringBuilder();

            var extension = new Extension();
            extension.Name = Name;
            extension.Guid = new Melmedex.ACT.Core.XmlDataModel.Guid() { Content = extensionGUID.ToString() };
            extension.Version = 1;
            extension.ReadPythonFiles = true;
            extension.Scripts = new List<Script>(new Script[]
            {
                new Script()
                {
                    Filename = scriptFilename
                }
            });

            extension.Interfaces = new List<Interface>(new Interface[]
            {
                new Interface()
                {
                    Contexts = new string[] { "Project" },
                    Images = "images",
                }
            });

            var workflow = new Workflow();

            workflow.Name = Name;
            workflow.Contexts = new string[] { "Project" };
            workflow.Version = 1;

            extension.Workflows = new List<Workflow>(new Workflow[]
            {
                workflow,
            });

            var groupBlock = WorkflowBlocks.Where(item => item is TaskGroupBuilderBlock).Select(item => item as TaskGroupBuilderBlock).First();
            var groupProperties = groupBlock.GetProperties();

            //create task group
            var taskGroup = new TaskGroup();

            taskGroup.Name = groupProperties["Name"].Value as string;
            taskGroup.Caption = taskGroup.Name;

            var taskGroupIconPath = groupProperties["Icon"].Value as string;

            taskGroup.Icon = string.IsNullOrEmpty(taskGroupIconPath) ? string.Empty : Path.GetFileNameWithoutExtension(taskGroupIconPath);

            if (taskGroup.Icon != string.Empty)
            {
                System.IO.File.Copy(taskGroupIconPath, Path.Combine(extensionImagesDirectory, Path.GetFileName(taskGroupIconPath)), true);
            }

            taskGroup.Category = "ACT";
            taskGroup.Abbreviation = groupProperties["Abbreviation"].Value as string;
            taskGroup.Version = (int)groupProperties["Version"].Value;

            //create each task
            var taskBlocks = WorkflowBlocks.Where(item => item is TaskBuilderBlock).Select(item => item as TaskBuilderBlock);

            List<ACT.Core.XmlDataModel.Task> taskList = new List<Melmedex.ACT.Core.XmlDataModel.Task>();

            List<IncludeTask> includeTasksList = new List<IncludeTask>();

            foreach (var taskBlock in taskBlocks)
            {
                var task = new Melmedex.ACT.Core.XmlDataModel.Task();

                var properties = taskBlock.GetProperties();

                //task properties
                task.Name = properties["Name"].Value as string;
                task.Caption = task.Name;
                var taskIconPath = properties["Icon"].Value as string;

                task.Icon = string.IsNullOrEmpty(taskIconPath) ? string.Empty : Path.GetFileNameWithoutExtension(taskIconPath);

                if (task.Icon != string.Empty)
                {
                    System.IO.File.Copy(taskIconPath, Path.Combine(extensionImagesDirectory, Path.GetFileName(taskIconPath)), true);
                }

                task.Version = (int)properties["Version"].Value;
                var applicationPath = properties["Application Path"].Value as string;

                task.Properties = new List<PropertyBase>(new PropertyBase[]
                {
                        new PropertyGroup()
                        {
                            Visible = true,
                            NeedUpdate = true,
                            Parameterizable = false,
                            Persistent = true,
                            Display = PropertyDisplayEnum.Collapse,
                            Name = "ApplicationProperties",
                            Caption = "Application Properties",
                            Properties = new List<PropertyBase>(new PropertyBase[]
                            {
                                new Property()
                                {
                                    Name = "Target",
                                    Caption = "Target Executable",
                                    Default = Path.GetFileName(applicationPath),
                                    Control = "text",
                                    Persistent = true,
                                    Readonly = true,
                                    NeedUpdate = false,
                                    Visible = true,
                                    Parameterizable = false,
                                },
                                new Property()
                                {
                                    Name = "TargetDirectory",
                                    Caption = "Target Executable Directory",
                                    Default = Path.GetDirectoryName(applicationPath),
                                    Control = "folderopen",
                                    Persistent = true,
                                    Readonly = false,
                                    NeedUpdate = true,
                                    Visible = true,
                                    Parameterizable = false,
                                },
                                new Property()
                                {
                                    Name = "Args",
                                    Caption = "Command Line Arguments",
                                    Control = "list",
                                    ElementType = "text",
                                    Persistent = true,
                                    NeedUpdate = true,
                                    Visible = true,
                                    Parameterizable = false,
                                    IsValid = new Callback()
                                    {
                                        FunctionName = "validateCollection"
                                    }
                                },
                            }),
                        },
                        new PropertyGroup()
                        {
                            Visible = true,
                            NeedUpdate = true,
                            Parameterizable = false,
                            Persistent = true,
                            Display = PropertyDisplayEnum.Collapse,
                            Name = "InputSpecifications",
                            Caption = "Input Specifications",
                            Properties = new List<PropertyBase>(new PropertyBase[]
                            {
                                new Property()
                                {
                                    Name = "InputFiles",
                                    Caption = "Input Files",
                                    Control = "list",
                                    ElementType = "text",
                                    Persistent = true,
                                    NeedUpdate = true,
                                    Visible = true,
                                    Parameterizable = false,
                                    IsValid = new Callback()
                                    {
                                        FunctionName = "validateCollection"
                                    }
                                },
                                new Property()
                                {
                                    Name = "InputParams",
                                    Caption = "Input Parameters",
                                    Control = "dictionary",
                                    KeyType = "text",
                                    ValueType = "text",
                                    Persistent = true,
                                    NeedUpdate = true,
                                    Visible = true,
                                    Parameterizable = false,
                                    IsValid = new Callback()
                                    {
                                        FunctionName = "validateCollection"
                                    }
                                },
                            }),
                        },
                        new PropertyGroup()
                        {
                            Visible = true,
                            NeedUpdate = true,
                            Parameterizable = false,
                            Persistent = true,
                            Display = PropertyDisplayEnum.Collapse,
                            Name = "OutputSpecifications",
                            Caption = "Output Specifications",
                            Properties = new List<PropertyBase>(new PropertyBase[]
                            {
                                new Property()
                                {
                                    Name = "OutputFiles",
                                    Caption = "Output Files",
                                    Control = "list",
                                    ElementType = "text",
                                    Persistent = true,
                                    NeedUpdate = true,
                                    Visible = true,
                                    Parameterizable = false,
                                    IsValid = new Callback()
                                    {
                                        FunctionName = "validateCollection"
                                    }
                                },
                                new Property()
                                {
                                    Name = "OutputParams",
                                    Caption = "Output Parameters",
                                    Control = "dictionary",
                                    KeyType = "text",
                                    ValueType = "text",
                                    Persistent = true,
                                    NeedUpdate = true,
                                    Visible = true,
                                    Parameterizable = false,
                                    IsValid = new Callback()
                                    {
                                        FunctionName = "validateCollection"
                                    }
                                },
                            }),
                        },
                });

                task.OnUpdate = new Callback()
                {
                    FunctionName = string.Format("update{0}", System.Text.RegularExpressions.Regex.Replace(task.Name, "[^A-Za-z0-9_]", "")),
                };

                //Append python script to main.py
                StringBuilder functionBodyBuilder = new StringBuilder();

                functionBodyBuilder.AppendLine(@"import System
import clr
clr.AddReference('Melviren.Core')
import Melmedex.Core
clr.AddReference('Melmedex.ACT.WorkBench')
import Melmedex.ACT.WorkBench");

                functionBodyBuilder.AppendLine("def " + task.OnUpdate.FunctionName + "(task):");

                functionBodyBuilder.AppendLine("    ExtAPI.Log.WriteMessage('Updating ' + task.Name)");

                if (!string.IsNullOrEmpty(applicationPath))
                {
                    functionBodyBuilder.AppendLine(@"    #process input parameters for input file...
    activeDir = task.ActiveDirectory
    context = ExtAPI.DataModel.Context
    container = task.InternalObject
    lock = context.ContainerReadLock(container)
    paramRefs = context.Project.GetDataReferencesByType(container, 'ParameterAdapter')
    lock.Dispose()
    actInputFileExtension = '.actinput'
    inputFiles = task.Properties['InputSpecifications/InputFiles'].Value
    outputFiles = task.Properties['OutputSpecifications/OutputFiles'].Value
    for inputFile in inputFiles:
        actInputFileName = inputFile + actInputFileExtension
        actInputFilePath = System.IO.Path.Combine(activeDir, actInputFileName)
        inputFilePath = System.IO.Path.Combine(activeDir, inputFile)
        reader = System.IO.StreamReader(actInputFilePath)
        writer = System.IO.StreamWriter(inputFilePath, False)
        line = reader.ReadLine()
        while line != None:
            for parameter in paramRefs:
                if parameter.IsOutput:
                    continue
                paramToken = parameter.PreString + parameter.Token
                #set token with new value
                paramValueToken = parameter.PreString + parameter.Value.ToString()
                line = line.Replace(paramToken, paramValueToken)
            writer.WriteLine(line)
            line = reader.ReadLine()
        reader.Close()
        writer.Flush()
        writer.Close()
    #process command line arguments
    args = System.Collections.Generic.List[System.String]()
    for arg in task.Properties['ApplicationProperties/Args'].Value:
        if inputFiles.Contains(arg) or outputFiles.Contains(arg):
            arg = System.IO.Path.Combine(activeDir, arg)
        args.Add(arg)");

                    functionBodyBuilder.AppendLine(@"    exeName = task.Properties['ApplicationProperties/Target'].Value
    workingDirName = task.Properties['ApplicationProperties/TargetDirectory'].Value
    workingDir = System.Environment.ExpandEnvironmentVariables(workingDirName)
    exeFilePath = System.IO.Path.Combine(workingDir, exeName)
    if System.IO.File.Exists(exeFilePath) == False:
        raise System.Exception('Target executable does not exist or could not be found!')
    #start external process...this will wait for the external process to exit before continuing exection (blocking)
    exitCode = ExtAPI.ProcessUtils.Start(exeFilePath, False, args.ToArray())
    if exitCode != 0:
        raise System.Exception('Target executable did not successfully execute.')
    #process output parameters by extracting them from output files.
    #lines = System.Collections.Generic.List[System.String]()
    for file in outputFiles:
        outputFilePath = System.IO.Path.Combine(activeDir, file)
        reader = System.IO.StringReader(System.IO.File.ReadAllText(outputFilePath))
        line = reader.ReadLine()
        while line != None:
            for parameter in paramRefs:
                if parameter.IsOutput == False:
                    continue
                preString = parameter.PreString
                token = parameter.Token
                index = line.IndexOf(preString)
                if index < 0:
                    continue
                currString = line.Substring(index)
                currString = currString.Substring(preString.Length)
                unprocessedValue = ''
                if token == '':
                    unprocessedValue = currString
                else:
                    tokenValuePair = currString.Split(token)
                    if tokenValuePair.Length == 1:
                        unprocessedValue = tokenValuePair[0]
                    else:
                        unprocessedValue = tokenValuePair[1]                
                valueString = findValueFromString(unprocessedValue, parameter.ParameterType)
                valueSpec = parameter.GetTypeSpec(context).GetMember('Value', Melmedex.Core.DataSpecs.PropertyInclusionMode.All)
                value = valueSpec.ConvertToImplementationType(valueString, context)
                parameter.Value = value
            line = reader.ReadLine()
        reader.Close()
    cleanup(activeDir, inputFiles)
    cleanup(activeDir, outputFiles)
def findValueFromString(valueString, parameterType):
    foundFirstChar = False
    foundQuantity = False
    builder = System.Text.StringBuilder()
    for i in range(0, valueString.Length):
        if valueString[i] != ' ':
            foundFirstChar = True
            builder.Append(valueString[i])
        else:
            if foundFirstChar == False:
                continue
            else:
                if valueString[i-1].Equals(']'):
                    foundQuantity = True
                if parameterType != Melmedex.ACT.WorkBench.Schematic.Gui.TaskParameterType.Quantity or foundQuantity:
                    break
                else:
                    builder.Append(valueString[i])
    return builder.ToString()
def cleanup(activeDir, files):
    for file in files:
        filePath = System.IO.Path.Combine(activeDir, file)
        if System.IO.File.Exists(filePath):
            System.IO.File.Delete(filePath)");                    
                }

                string taskScript = functionBodyBuilder.ToString();

                pythonBuilder.Append(taskScript);

                StringBuilder nullCallbacks = new StringBuilder();

                nullCallbacks.AppendLine(@"def validateCollection(userTask, property):
    return True");

                pythonBuilder.Append(nullCallbacks.ToString());

                task.EnableGenericTransfer = true;

                taskList.Add(task);

                IncludeTask includeTask = new IncludeTask();

                includeTask.Name = task.Name;
                includeTask.Caption = task.Caption;

                includeTasksList.Add(includeTask);
            }

            taskGroup.Tasks = includeTasksList;

            workflow.Tasks = new Tasks()
            {
                TaskDefinitions = taskList
            };

            workflow.TaskGroups = new TaskGroups()
            {
                Groups = new List<TaskGroup>(new TaskGroup[]
                {
                    taskGroup
                })
            };

            var serializedExtensionXml = XmlWriters.WriteXml(extension);

            var extensionXmlDoc = new XmlDocument();

            extensionXmlDoc.LoadXml(serializedExtensionXml);

            var extensionXmlPath = Path.Combine(extensionDirectory, string.Format("{0}.xml", this.Name));

            extensionXmlDoc.Save(extensionXmlPath);

            var scriptStr = pythonBuilder.ToString();

            var scriptFile = new StreamWriter(scriptFilePath);

            scriptFile.Write(scriptStr);

            scriptFile.Close();

            var extensionManager = Addin.Contexts["Project"].ExtensionManager;

            extensionManager.AddExtensionFromFile(extensionXmlPath);

            LoadExtensionCommand.InvokeAndWait(extensionGUID.ToString(), null, null);

            ExtensionGUID.Set(extensionGUID);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Guid> InvokeAsync(IProtectedContext context, string Name, List<object> WorkflowBlocks)
        {
            var command = Create(Name, WorkflowBlocks);
            context.InvokeAsync(command);
            return command.ExtensionGUID;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(IProtectedContext context, string Name, List<object> WorkflowBlocks)
        {
            var command = Create(Name, WorkflowBlocks);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return command.ExtensionGUID.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Guid> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string Name, List<object> WorkflowBlocks)
        {
            var command = Create(Name, WorkflowBlocks);
            context.InvokeAsync(progressMonitor, command);
            return command.ExtensionGUID;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string Name, List<object> WorkflowBlocks)
        {
            var command = Create(Name, WorkflowBlocks);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
            return command.ExtensionGUID.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Guid> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, List<object> WorkflowBlocks)
        {
            var command = Create(Name, WorkflowBlocks);
            context.InvokeAsync(invokeConfiguration, command);
            return command.ExtensionGUID;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, List<object> WorkflowBlocks)
        {
            var command = Create(Name, WorkflowBlocks);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return command.ExtensionGUID.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Guid> InvokeAsync(string Name, List<object> WorkflowBlocks)
        {
            var command = Create(Name, WorkflowBlocks);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return command.ExtensionGUID;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(string Name, List<object> WorkflowBlocks)
        {
            var command = Create(Name, WorkflowBlocks);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return command.ExtensionGUID.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Guid> InvokeAsync(InvokeConfiguration invokeConfiguration, string Name, List<object> WorkflowBlocks)
        {
            var command = Create(Name, WorkflowBlocks);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return command.ExtensionGUID;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(InvokeConfiguration invokeConfiguration, string Name, List<object> WorkflowBlocks)
        {
            var command = Create(Name, WorkflowBlocks);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return command.ExtensionGUID.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static PublishWorkflowCommand Create()
        {
            return new PublishWorkflowCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static PublishWorkflowCommand Create(string Name, List<object> WorkflowBlocks)
        {
            var command = new PublishWorkflowCommand();
            command.SetName(Name);
            command.SetWorkflowBlocks(WorkflowBlocks);
            command.SetExtensionGUID(new Output<System.Guid>());
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public PublishWorkflowCommand SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public PublishWorkflowCommand SetWorkflowBlocks(List<object> new_WorkflowBlocks)
        {
            WorkflowBlocks = new_WorkflowBlocks;
            _arguments_.Add("WorkflowBlocks");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public PublishWorkflowCommand SetExtensionGUID(Output<System.Guid> new_ExtensionGUID)
        {
            ExtensionGUID = new_ExtensionGUID;
            _arguments_.Add("ExtensionGUID");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Guid InvokeAndWait(IProtectedContext context)
        {
            if (ReferenceEquals(ExtensionGUID, null))
            {
                SetExtensionGUID(new Output<System.Guid>());
            }
            context.InvokeAsync(this).Wait();
            return ExtensionGUID.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<System.Guid> InvokeAsync(IProtectedContext context)
        {
            if (ReferenceEquals(ExtensionGUID, null))
            {
                SetExtensionGUID(new Output<System.Guid>());
            }
            context.InvokeAsync(this);
            return ExtensionGUID;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Guid InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (ReferenceEquals(ExtensionGUID, null))
            {
                SetExtensionGUID(new Output<System.Guid>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return ExtensionGUID.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<System.Guid> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (ReferenceEquals(ExtensionGUID, null))
            {
                SetExtensionGUID(new Output<System.Guid>());
            }
            context.InvokeAsync(progressMonitor, this);
            return ExtensionGUID;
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
                return "<summary>\r\n This command publishes a workflow created using the workflow builder.  The result will be a fully independent ACT extension exported to the APPDATA location.\r\n </summary>";
            }
            if (paramName == "Name")
            {
                return "The workflow (extension) name.";
            }
            if (paramName == "WorkflowBlocks")
            {
                return "The container on which the refresh has been called.";
            }
            if (paramName == "ExtensionGUID")
            {
                return "The generated extension's GUID.";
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
