using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using System.CodeDom.Compiler;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using System.IO;
using System.Runtime;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.DesignModeler.Core.Commands
{
    [Command("RunScript", Namespace = "DesignModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "RunScript")]
    public class RunScript : ICommand
    {
        [Parameter]
        public DataContainerReference GeometryContainer;
        [Parameter]
        public string ScriptFile;
        [Parameter(IsOptional = true, Default = true)]
        public bool useAsMacro;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            // find the geometry data container
            DataReference geometryRef = Addin.GetDataReferenceFromContainer(context, this.GeometryContainer, "Geometry");
            GeometryDataObject geometry = context.Project.Bind<GeometryDataObject>(geometryRef);

            if (ScriptFile == null || ScriptFile == "")
            {
                throw new CommandArgumentException("Script file name argument is not valid.");
            }

            // Check to see if extension is of a known file type.
            FileInfo fileInfo = new FileInfo(ScriptFile);
            String fileExtension = fileInfo.Extension;

            if (fileExtension != ".js" && fileExtension != ".py" && fileExtension != ".scjournal" && fileExtension != ".scscript")
            {
                throw new CommandArgumentException(Message.Format("The supplied script file is not a recognized file type for scripting"));
            }

            // if open run
            if (geometry.IsRunning)
            {
				Addin.throwExceptionIfGeometryAppBusy(context, geometryRef);
                geometry.GeometryEditor.RunScript(ScriptFile, useAsMacro);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
        {
            RunScript command = new RunScript();
            command.SetGeometryContainer(GeometryContainer);
            command.SetScriptFile(ScriptFile);
            command.SetuseAsMacro(useAsMacro);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
        {
            RunScript command = new RunScript();
            command.SetGeometryContainer(GeometryContainer);
            command.SetScriptFile(ScriptFile);
            command.SetuseAsMacro(useAsMacro);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
        {
            RunScript command = new RunScript();
            command.SetGeometryContainer(GeometryContainer);
            command.SetScriptFile(ScriptFile);
            command.SetuseAsMacro(useAsMacro);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
        {
            RunScript command = new RunScript();
            command.SetGeometryContainer(GeometryContainer);
            command.SetScriptFile(ScriptFile);
            command.SetuseAsMacro(useAsMacro);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
        {
            RunScript command = new RunScript();
            command.SetGeometryContainer(GeometryContainer);
            command.SetScriptFile(ScriptFile);
            command.SetuseAsMacro(useAsMacro);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
        {
            RunScript command = new RunScript();
            command.SetGeometryContainer(GeometryContainer);
            command.SetScriptFile(ScriptFile);
            command.SetuseAsMacro(useAsMacro);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
        {
            RunScript command = new RunScript();
            command.SetGeometryContainer(GeometryContainer);
            command.SetScriptFile(ScriptFile);
            command.SetuseAsMacro(useAsMacro);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
        {
            RunScript command = new RunScript();
            command.SetGeometryContainer(GeometryContainer);
            command.SetScriptFile(ScriptFile);
            command.SetuseAsMacro(useAsMacro);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
        {
            RunScript command = new RunScript();
            command.SetGeometryContainer(GeometryContainer);
            command.SetScriptFile(ScriptFile);
            command.SetuseAsMacro(useAsMacro);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
        {
            RunScript command = new RunScript();
            command.SetGeometryContainer(GeometryContainer);
            command.SetScriptFile(ScriptFile);
            command.SetuseAsMacro(useAsMacro);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RunScript Create()
        {
            return new RunScript();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RunScript Create(DataContainerReference GeometryContainer, string ScriptFile)
        {
            RunScript command = new RunScript();
            command.SetGeometryContainer(GeometryContainer);
            command.SetScriptFile(ScriptFile);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RunScript Create(DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
        {
            RunScript command = new RunScript();
            command.SetGeometryContainer(GeometryContainer);
            command.SetScriptFile(ScriptFile);
            command.SetuseAsMacro(useAsMacro);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RunScript SetGeometryContainer(DataContainerReference new_GeometryContainer)
        {
            GeometryContainer = new_GeometryContainer;
            _arguments_.Add("GeometryContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RunScript SetScriptFile(string new_ScriptFile)
        {
            ScriptFile = new_ScriptFile;
            _arguments_.Add("ScriptFile");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RunScript SetuseAsMacro(bool new_useAsMacro)
        {
            useAsMacro = new_useAsMacro;
            _arguments_.Add("useAsMacro");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n <para>Executes a script in the assigned geometry editor, which must be running. SpaceClaim will\r\n accept Python (.py) and SpaceClaim Script (.scscript) files. DesignModeler will accept JavaScript\r\n (.js) or Python (.py) files.</para>\r\n <list>\r\n <listheader><term>Required Parameters:</term></listheader>\r\n   <item>\r\n     <term>ScriptFile</term>\r\n     <description>Path of the script file to be run.</description>\r\n   </item>\r\n </list>\r\n </summary>";
            }
            if (paramName == "GeometryContainer")
            {
                return "The Geometry Container data reference";
            }
            if (paramName == "ScriptFile")
            {
                return "Path of the script file";
            }
            if (paramName == "useAsMacro")
            {
                return "For internal use only.";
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
