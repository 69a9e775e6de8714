using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ACT.WorkBench.Commands
{
      [Melmedex.Core.Commands.CommandAttribute("ReloadOneExtension", Namespace="Extensions", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Python)]
      public class ReloadOneExtensionCommand : ICommand
      {
        
        [Melmedex.Core.Commands.ParameterAttribute()]
        public string Id;/// <summary>
/// Id argument containing the GUID of the extension.
/// </summary>


        [Melmedex.Core.Commands.ParameterAttribute(IsOptional=true)]
        public string Version;/// <summary>
/// Version argument containing the version of the extension.
/// </summary>


        [Melmedex.Core.Commands.ParameterAttribute(IsOptional=true)]
        public string Format;/// <summary>
/// Format argument containing the format of the extension (Scripted or Binary).
/// </summary>


        [Melmedex.Core.Commands.ParameterAttribute(IsOptional=true)]
        public bool ReadXml;/// <summary>
/// True by default, usefull if you have modify directly the datamodel without changing it.
/// And you want to that modification to take effect.
/// </summary>


        
        
        
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            lock (Melmedex.ACT.WorkBench.Addin.ExtMagicKey)
            {
                Melmedex.ACT.WorkBench.Addin addin = (ACT.WorkBench.Addin)((Melmedex.Core.Commands.IQueryContext)context).AddinManager.GetAddin(typeof(ACT.WorkBench.Addin).FullName);

            
            
            
            
            NativeManager natManager = addin.Manager;
            if (natManager == null)
                return;

            var extDefs = ((Melmedex.ACT.Interop._ExtensionManagerClass)natManager.ExtensionManager).ExtensionDefinitionCollection;

            string form = Melmedex.ACT.Core.ExtensionFormat.GetFromString(Format);
            var awV = Melmedex.ACT.Core.ExtensionHelper.VersionFromString(Version);

            var def = extDefs.Query(Id, form, awV, Format != null, Version != null);
            if (def != null)
                {
                    
                    natManager.GetReloadServices().ReloadExtension(def, ReadXml);
                
                
                
                
                }
            else
                {
                    string msg = Melmedex.Core.Locale.Message.Format("Unable to find extension.");


                    throw new System.Exception(msg);
                }
            
            }
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionCommand command = new ReloadOneExtensionCommand();
            command.SetId(Id);
            command.SetVersion(Version);
            command.SetFormat(Format);
            command.SetReadXml(ReadXml);
            return context.InvokeAsync(command);
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionCommand command = new ReloadOneExtensionCommand();
            command.SetId(Id);
            command.SetVersion(Version);
            command.SetFormat(Format);
            command.SetReadXml(ReadXml);
            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionCommand command = new ReloadOneExtensionCommand();
            command.SetId(Id);
            command.SetVersion(Version);
            command.SetFormat(Format);
            command.SetReadXml(ReadXml);
            return context.InvokeAsync(progressMonitor, command);
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionCommand command = new ReloadOneExtensionCommand();
            command.SetId(Id);
            command.SetVersion(Version);
            command.SetFormat(Format);
            command.SetReadXml(ReadXml);
            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionCommand command = new ReloadOneExtensionCommand();
            command.SetId(Id);
            command.SetVersion(Version);
            command.SetFormat(Format);
            command.SetReadXml(ReadXml);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionCommand command = new ReloadOneExtensionCommand();
            command.SetId(Id);
            command.SetVersion(Version);
            command.SetFormat(Format);
            command.SetReadXml(ReadXml);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionCommand command = new ReloadOneExtensionCommand();
            command.SetId(Id);
            command.SetVersion(Version);
            command.SetFormat(Format);
            command.SetReadXml(ReadXml);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionCommand command = new ReloadOneExtensionCommand();
            command.SetId(Id);
            command.SetVersion(Version);
            command.SetFormat(Format);
            command.SetReadXml(ReadXml);
            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionCommand command = new ReloadOneExtensionCommand();
            command.SetId(Id);
            command.SetVersion(Version);
            command.SetFormat(Format);
            command.SetReadXml(ReadXml);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionCommand command = new ReloadOneExtensionCommand();
            command.SetId(Id);
            command.SetVersion(Version);
            command.SetFormat(Format);
            command.SetReadXml(ReadXml);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReloadOneExtensionCommand Create()
        {
            return new ReloadOneExtensionCommand();
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReloadOneExtensionCommand Create(string Id)
        {
            ReloadOneExtensionCommand command = new ReloadOneExtensionCommand();
            command.SetId(Id);
            return command;
        }
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReloadOneExtensionCommand Create(string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionCommand command = new ReloadOneExtensionCommand();
            command.SetId(Id);
            command.SetVersion(Version);
            command.SetFormat(Format);
            command.SetReadXml(ReadXml);
            return command;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReloadOneExtensionCommand SetId(string new_Id)
        {
            this.Id = new_Id;
            this._arguments_.Add("Id");
            return this;
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReloadOneExtensionCommand SetVersion(string new_Version)
        {
            this.Version = new_Version;
            this._arguments_.Add("Version");
            return this;
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReloadOneExtensionCommand SetFormat(string new_Format)
        {
            this.Format = new_Format;
            this._arguments_.Add("Format");
            return this;
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReloadOneExtensionCommand SetReadXml(bool new_ReadXml)
        {
            this.ReadXml = new_ReadXml;
            this._arguments_.Add("ReadXml");
            return this;
        }
        
        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                return this._argumentsList_;
            }
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Reloads one loaded extensions\r\n </summary>";
            }
            if (paramName == "Id")
            {
                return "Id argument containing the GUID of the extension.";
            }
            if (paramName == "Version")
            {
                return "Version argument containing the version of the extension.";
            }
            if (paramName == "Format")
            {
                return "Format argument containing the format of the extension (Scripted or Binary).";
            }
            if (paramName == "ReadXml")
            {
                return "True by default, usefull if you have modify directly the datamodel without changing it.\r\n And you want to that modification to take effect.";
            }
            return null;
        }
    }
}
