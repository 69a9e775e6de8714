namespace Melmedex.DesignModeler.Core.Commands
{
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    
    
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignModeler.Core.Addin:Geometry", "Geometry", "AcquireDataConnection")]
    [Melmedex.Core.Commands.CommandAttribute("AcquireGeometryDataConnection", Namespace="DesignModeler", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Debug)]
    public class AcquireGeometryDataConnection : ICommand
    {
        
        [Melmedex.Core.Commands.ParameterAttribute()]
        public DataReference Entity;
        
        [Melmedex.Core.Commands.ParameterAttribute()]
        public string DataType;
        
        [Melmedex.Core.Commands.ParameterAttribute(IsReturnValue=true)]
        public Output<Guid> ConnectionKey;
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        

        public void Execute(IFullContext context)
        {
            DMGeometryTransferDataArgs transferDataArgs = new DMGeometryTransferDataArgs();
            transferDataArgs.DataType = this.DataType;
            ITransferData transfertData = DataModelHelper.TryBind<ITransferData>(context, this.Entity);
            if (transfertData == null)
            {
                throw new InvalidOperationException("The entity does not support transfer data.");
            }
            var key = transfertData.AcquireDataConnection(context, transferDataArgs);
            if ((this.ConnectionKey != null))
            {
                this.ConnectionKey.Set(key);
            }
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(IProtectedContext context, DataReference Entity, string DataType)
        {
            AcquireGeometryDataConnection cmd = new AcquireGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetDataType(DataType);
            Output<Guid> __ConnectionKey__ = new Output<Guid>();
            cmd.SetConnectionKey(__ConnectionKey__);
            context.InvokeAsync(cmd);
            return __ConnectionKey__;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(IProtectedContext context, DataReference Entity, string DataType)
        {
            AcquireGeometryDataConnection cmd = new AcquireGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetDataType(DataType);
            Output<Guid> __ConnectionKey__ = new Output<Guid>();
            cmd.SetConnectionKey(__ConnectionKey__);
            InvokeConfiguration __InvokeConfiguration__ = new InvokeConfiguration();
            __InvokeConfiguration__.WillBeWaitedFor = true;
            context.InvokeAsync(__InvokeConfiguration__, cmd).Wait();
            return __ConnectionKey__.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity, string DataType)
        {
            AcquireGeometryDataConnection cmd = new AcquireGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetDataType(DataType);
            Output<Guid> __ConnectionKey__ = new Output<Guid>();
            cmd.SetConnectionKey(__ConnectionKey__);
            context.InvokeAsync(progressMonitor, cmd);
            return __ConnectionKey__;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity, string DataType)
        {
            AcquireGeometryDataConnection cmd = new AcquireGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetDataType(DataType);
            Output<Guid> __ConnectionKey__ = new Output<Guid>();
            cmd.SetConnectionKey(__ConnectionKey__);
            InvokeConfiguration __InvokeConfiguration__ = new InvokeConfiguration();
            __InvokeConfiguration__.WillBeWaitedFor = true;
            __InvokeConfiguration__.ProgressMonitor = progressMonitor;
            context.InvokeAsync(__InvokeConfiguration__, cmd).Wait();
            return __ConnectionKey__.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
        {
            AcquireGeometryDataConnection cmd = new AcquireGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetDataType(DataType);
            Output<Guid> __ConnectionKey__ = new Output<Guid>();
            cmd.SetConnectionKey(__ConnectionKey__);
            context.InvokeAsync(invokeConfiguration, cmd);
            return __ConnectionKey__;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
        {
            AcquireGeometryDataConnection cmd = new AcquireGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetDataType(DataType);
            Output<Guid> __ConnectionKey__ = new Output<Guid>();
            cmd.SetConnectionKey(__ConnectionKey__);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
            return __ConnectionKey__.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(DataReference Entity, string DataType)
        {
            AcquireGeometryDataConnection cmd = new AcquireGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetDataType(DataType);
            Output<Guid> __ConnectionKey__ = new Output<Guid>();
            cmd.SetConnectionKey(__ConnectionKey__);
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(cmd);
            return __ConnectionKey__;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(DataReference Entity, string DataType)
        {
            AcquireGeometryDataConnection cmd = new AcquireGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetDataType(DataType);
            Output<Guid> __ConnectionKey__ = new Output<Guid>();
            cmd.SetConnectionKey(__ConnectionKey__);
            InvokeConfiguration __InvokeConfiguration__ = new InvokeConfiguration();
            __InvokeConfiguration__.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(__InvokeConfiguration__, cmd).Wait();
            return __ConnectionKey__.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
        {
            AcquireGeometryDataConnection cmd = new AcquireGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetDataType(DataType);
            Output<Guid> __ConnectionKey__ = new Output<Guid>();
            cmd.SetConnectionKey(__ConnectionKey__);
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
            return __ConnectionKey__;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
        {
            AcquireGeometryDataConnection cmd = new AcquireGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetDataType(DataType);
            Output<Guid> __ConnectionKey__ = new Output<Guid>();
            cmd.SetConnectionKey(__ConnectionKey__);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
            return __ConnectionKey__.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static AcquireGeometryDataConnection Create()
        {
            return new AcquireGeometryDataConnection();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static AcquireGeometryDataConnection Create(DataReference Entity, string DataType)
        {
            AcquireGeometryDataConnection cmd = new AcquireGeometryDataConnection();
            cmd.SetEntity(Entity);
            cmd.SetDataType(DataType);
            Output<Guid> __ConnectionKey__ = new Output<Guid>();
            cmd.SetConnectionKey(__ConnectionKey__);
            return cmd;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireGeometryDataConnection SetEntity(DataReference new_Entity)
        {
            this.Entity = new_Entity;
            this._arguments_.Add("Entity");
            return this;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireGeometryDataConnection SetDataType(string new_DataType)
        {
            this.DataType = new_DataType;
            this._arguments_.Add("DataType");
            return this;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireGeometryDataConnection SetConnectionKey(Output<Guid> new_ConnectionKey)
        {
            this.ConnectionKey = new_ConnectionKey;
            this._arguments_.Add("ConnectionKey");
            return this;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Guid InvokeAndWait(IProtectedContext context)
        {
            if ((this.ConnectionKey == null))
            {
                this.SetConnectionKey(new Output<Guid>());
            }
            context.InvokeAsync(this).Wait();
            return this.ConnectionKey.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Guid> InvokeAsync(IProtectedContext context)
        {
            if ((this.ConnectionKey == null))
            {
                this.SetConnectionKey(new Output<Guid>());
            }
            context.InvokeAsync(this);
            return this.ConnectionKey;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Guid InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if ((this.ConnectionKey == null))
            {
                this.SetConnectionKey(new Output<Guid>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.ConnectionKey.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Guid> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if ((this.ConnectionKey == null))
            {
                this.SetConnectionKey(new Output<Guid>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.ConnectionKey;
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
                return "<summary>\r\n AcquireGeometryDataConnection for Geometry Data Object\r\n " +
                    "</summary>";
            }
            else if ((paramName == "Entity"))
            {
                return "The reference to GeometryDataObject";
            }
            else if ((paramName == "DataType"))
            {
                return "TransferData type";
            }
            else if ((paramName == "ConnectionKey"))
            {
                return "The Guid that referes to the new data tranfer connection. Return Value.";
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
