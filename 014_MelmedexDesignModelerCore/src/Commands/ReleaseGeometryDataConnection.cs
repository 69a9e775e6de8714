namespace Melmedex.DesignModeler.Core.Commands
{
    using Melmedex.Addins.Infrastructure.DataTransfer;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.ProgressMonitoring;
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    
    
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignModeler.Core.Addin:Geometry", "Geometry", "ReleaseDataConnection")]
    [Melmedex.Core.Commands.CommandAttribute("ReleaseGeometryDataConnection", Namespace="DesignModeler", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Debug)]
    public class ReleaseGeometryDataConnection : ICommand
    {
        [Melmedex.Core.Commands.ParameterAttribute()]
        public DataReference Entity;
        
        [Melmedex.Core.Commands.ParameterAttribute()]
        public Guid ConnectionKey;
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        public void Execute(IFullContext context)
        {
            TransferDataHelper.ReleaseDataConnection(context, this.Entity, this.ConnectionKey);
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, Guid ConnectionKey)
        {
            ReleaseGeometryDataConnection cmd = new ReleaseGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(cmd);
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Entity, Guid ConnectionKey)
        {
            ReleaseGeometryDataConnection cmd = new ReleaseGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            InvokeConfiguration __InvokeConfiguration__ = new InvokeConfiguration();
            __InvokeConfiguration__.WillBeWaitedFor = true;
            context.InvokeAsync(__InvokeConfiguration__, cmd).Wait();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, Guid ConnectionKey)
        {
            ReleaseGeometryDataConnection cmd = new ReleaseGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(progressMonitor, cmd);
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, Guid ConnectionKey)
        {
            ReleaseGeometryDataConnection cmd = new ReleaseGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            InvokeConfiguration __InvokeConfiguration__ = new InvokeConfiguration();
            __InvokeConfiguration__.WillBeWaitedFor = true;
            __InvokeConfiguration__.ProgressMonitor = progressMonitor;
            context.InvokeAsync(__InvokeConfiguration__, cmd).Wait();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
        {
            ReleaseGeometryDataConnection cmd = new ReleaseGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(invokeConfiguration, cmd);
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
        {
            ReleaseGeometryDataConnection cmd = new ReleaseGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Entity, Guid ConnectionKey)
        {
            ReleaseGeometryDataConnection cmd = new ReleaseGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Entity, Guid ConnectionKey)
        {
            ReleaseGeometryDataConnection cmd = new ReleaseGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            InvokeConfiguration __InvokeConfiguration__ = new InvokeConfiguration();
            __InvokeConfiguration__.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(__InvokeConfiguration__, cmd).Wait();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
        {
            ReleaseGeometryDataConnection cmd = new ReleaseGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
        {
            ReleaseGeometryDataConnection cmd = new ReleaseGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReleaseGeometryDataConnection Create()
        {
            return new ReleaseGeometryDataConnection();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReleaseGeometryDataConnection Create(DataReference Entity, Guid ConnectionKey)
        {
            ReleaseGeometryDataConnection cmd = new ReleaseGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            return cmd;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ReleaseGeometryDataConnection SetEntity(DataReference new_Entity)
        {
            this.Entity = new_Entity;
            this._arguments_.Add("Entity");
            return this;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ReleaseGeometryDataConnection SetConnectionKey(Guid new_ConnectionKey)
        {
            this.ConnectionKey = new_ConnectionKey;
            this._arguments_.Add("ConnectionKey");
            return this;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if ((paramName.Length == 0))
            {
                return "<summary>\r\n ReleaseGeometryDataConnection\r\n </summary>";
            }
            else if ((paramName == "Entity"))
            {
                return "Reference to GeometryDataObject";
            }
            else if ((paramName == "ConnectionKey"))
            {
                return "Guid which refers to the data transfer connection";
            }
            else
            {
                return null;
            }
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if ((this._argumentsList_ == null))
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
    }
}
