using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.AQWA.DataModel;

namespace Melmedex.AQWA.Commands
{
    using Melmedex;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.ProgressMonitoring;
    
    /// <summary>
    /// Resets the component by removing all user input and result data.
    /// If the AQWA editor is open this discards the AQWA editor data and creates a new .aqdb model in the AQWA editor, attaches any upstream Geometry.
    /// </summary>
    [Command("NewModel", Namespace = "AQWA", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.ScriptingOnly)]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "Reset")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSetup", "Reset")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaResults", "Reset")]
    public class NewModel : ICommand
    {
        
        [Parameter()]
        public DataContainerReference Container;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        
        public void Execute(IFullContext context)
        {           
            DataReference system = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, this.Container);
            DataContainerReference modelContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context, system);

            //back up the database
            BackupAQWAProjectInvoker.InvokeAndWait(context, modelContainer);
            //Clear the database
            CoreAddin.ClearAllAQWAFiles(context, modelContainer);

            DataSourceHelper dataHelper = new DataSourceHelper(context);
            DataReference aqwaModel = dataHelper.GetEntity(modelContainer, "AqwaModel");
            string hashKey = DataModelHelper.GetProperty<string>(context, aqwaModel, "ModelHash");
            CoreAddin.AddinConnectionManager addinConMgr;
            CoreAddin._addinConMgrDic.TryGetValue(hashKey, out addinConMgr);
            bool isClientUpNRunning = (addinConMgr != null && addinConMgr._AQWAConnection != null && addinConMgr._AQWAConnection.IsClientRunningAndConnected()) ? true : false;
            long pvalue = 0;
            DataModelHelper.SetProperty<long>(context, aqwaModel, "GeomUsedUpdate", pvalue);
            DataModelHelper.SetProperty<bool>(context, aqwaModel, "AQDBDatabaseFilesWritten", false);
            DataModelHelper.SetProperty<int>(context, aqwaModel, "RefreshChanges", 1);
            DataModelHelper.SetProperty<bool>(context, aqwaModel, "GeometryAttached", false);
            // Don't reset in WB1, it might cause problems with WB2 <> WB1 connection
            if (isClientUpNRunning)
            {
                addinConMgr._melvirenHelper.WB2NewProject();
                RefreshModelInvoker.InvokeAndWait(context, modelContainer);
            }    
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            NewModel _invokeCmd_ = new NewModel();
            _invokeCmd_.SetContainer(Container);
            return context.InvokeAsync(_invokeCmd_);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            NewModel _invokeCmd_ = new NewModel();
            _invokeCmd_.SetContainer(Container);
            InvokeConfiguration _invokeConfig_ = new InvokeConfiguration();
            _invokeConfig_.WillBeWaitedFor = true;
            context.InvokeAsync(_invokeConfig_, _invokeCmd_).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            NewModel _invokeCmd_ = new NewModel();
            _invokeCmd_.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, _invokeCmd_);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            NewModel _invokeCmd_ = new NewModel();
            _invokeCmd_.SetContainer(Container);
            InvokeConfiguration _invokeConfig_ = new InvokeConfiguration();
            _invokeConfig_.WillBeWaitedFor = true;
            _invokeConfig_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_invokeConfig_, _invokeCmd_).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            NewModel _invokeCmd_ = new NewModel();
            _invokeCmd_.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, _invokeCmd_);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            NewModel _invokeCmd_ = new NewModel();
            _invokeCmd_.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _invokeCmd_).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            NewModel _invokeCmd_ = new NewModel();
            _invokeCmd_.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(_invokeCmd_);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            NewModel _invokeCmd_ = new NewModel();
            _invokeCmd_.SetContainer(Container);
            InvokeConfiguration _invokeConfig_ = new InvokeConfiguration();
            _invokeConfig_.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(_invokeConfig_, _invokeCmd_).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            NewModel _invokeCmd_ = new NewModel();
            _invokeCmd_.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _invokeCmd_);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            NewModel _invokeCmd_ = new NewModel();
            _invokeCmd_.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _invokeCmd_).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static NewModel Create()
        {
            return new NewModel();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static NewModel Create(DataContainerReference Container)
        {
            NewModel _retval_ = new NewModel();
            _retval_.SetContainer(Container);
            return _retval_;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public NewModel SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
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
            if ((paramName.Length == 0))
            {
                return @"<summary>
 Resets the component by removing all user input and result data.
 If the AQWA editor is open this discards the AQWA editor data and creates a new .aqdb model in the AQWA editor, attaches any upstream Geometry.
 </summary>";
            }
            if ((paramName == "Container"))
            {
                return "Container selected, use to find Model container to reset.";
            }
            return null;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if ((this._argumentsList_ == null))
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
