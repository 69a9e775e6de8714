using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands;
using Melmedex.AQWA.DataModel;

namespace Melmedex.AQWA.Commands
{
    using Melmedex;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.Utilities;
    
    /// <summary>
    /// Reads the list of analysis to be removed from a resumed file due to delete/disconenct of WB2 systems
    /// </summary>
    [Command("ProcessAQWAModelSavedList", Namespace = "AQWA")]
    public class ProcessAQWAModelSavedList : ICommand
    {
        
        [Parameter()]
        public DataContainerReference ModelContainer;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        
        public void Execute(IFullContext context)
		{
            DataSourceHelper dataHelper = new DataSourceHelper(context);
            DataReference aqwaModel = dataHelper.GetEntity(this.ModelContainer, "AqwaModel");
            string hashKey = DataModelHelper.GetProperty<string>(context, aqwaModel, "ModelHash");
            CoreAddin.AddinConnectionManager addinConMgr;
            CoreAddin._addinConMgrDic.TryGetValue(hashKey, out addinConMgr);
            bool isClientUpNRunning = (addinConMgr != null && addinConMgr._AQWAConnection != null && addinConMgr._AQWAConnection.IsClientRunningAndConnected()) ? true : false;

            if (isClientUpNRunning)
            {
                bool aqwaRDBFilesWritten = DataModelHelper.GetProperty<bool>(context, aqwaModel, "AQDBDatabaseFilesWritten");
                if (aqwaRDBFilesWritten)
                {
                     DataObjectContainer magicKeyContainer = null;
                     using (context.ContainerReadLock(ModelContainer))
                     {
                        magicKeyContainer = (DataObjectContainer)context.Project.GetContainerObject(this.ModelContainer, AQWACommandsStringConstants.MagicKey);
                     }
                     ModelDataObject modelData = ListOperations.GetSingleItem(magicKeyContainer.GetDataObjectsByType<ModelDataObject>());
                     
                     foreach (string removeItem in modelData.RemoveList.ToList())
                     {
                        foreach (string processedItem in modelData.LivestateProcessedRemoveList.ToList())
                        {
                           if (removeItem.Equals(processedItem))
                           {
                              modelData.RemoveList.Remove(removeItem);
                              modelData.LivestateProcessedRemoveList.Remove(processedItem);
                           }
                        }
                     }
                }
                
            }
       }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference ModelContainer)
        {
            ProcessAQWAModelSavedList _invokeCmd_ = new ProcessAQWAModelSavedList();
            _invokeCmd_.SetModelContainer(ModelContainer);
            return context.InvokeAsync(_invokeCmd_);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference ModelContainer)
        {
            ProcessAQWAModelSavedList _invokeCmd_ = new ProcessAQWAModelSavedList();
            _invokeCmd_.SetModelContainer(ModelContainer);
            InvokeConfiguration _invokeConfig_ = new InvokeConfiguration();
            _invokeConfig_.WillBeWaitedFor = true;
            context.InvokeAsync(_invokeConfig_, _invokeCmd_).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference ModelContainer)
        {
            ProcessAQWAModelSavedList _invokeCmd_ = new ProcessAQWAModelSavedList();
            _invokeCmd_.SetModelContainer(ModelContainer);
            return context.InvokeAsync(progressMonitor, _invokeCmd_);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference ModelContainer)
        {
            ProcessAQWAModelSavedList _invokeCmd_ = new ProcessAQWAModelSavedList();
            _invokeCmd_.SetModelContainer(ModelContainer);
            InvokeConfiguration _invokeConfig_ = new InvokeConfiguration();
            _invokeConfig_.WillBeWaitedFor = true;
            _invokeConfig_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_invokeConfig_, _invokeCmd_).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer)
        {
            ProcessAQWAModelSavedList _invokeCmd_ = new ProcessAQWAModelSavedList();
            _invokeCmd_.SetModelContainer(ModelContainer);
            return context.InvokeAsync(invokeConfiguration, _invokeCmd_);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer)
        {
            ProcessAQWAModelSavedList _invokeCmd_ = new ProcessAQWAModelSavedList();
            _invokeCmd_.SetModelContainer(ModelContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _invokeCmd_).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference ModelContainer)
        {
            ProcessAQWAModelSavedList _invokeCmd_ = new ProcessAQWAModelSavedList();
            _invokeCmd_.SetModelContainer(ModelContainer);
            return CurrentContext.AsCommandContext.InvokeAsync(_invokeCmd_);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference ModelContainer)
        {
            ProcessAQWAModelSavedList _invokeCmd_ = new ProcessAQWAModelSavedList();
            _invokeCmd_.SetModelContainer(ModelContainer);
            InvokeConfiguration _invokeConfig_ = new InvokeConfiguration();
            _invokeConfig_.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(_invokeConfig_, _invokeCmd_).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer)
        {
            ProcessAQWAModelSavedList _invokeCmd_ = new ProcessAQWAModelSavedList();
            _invokeCmd_.SetModelContainer(ModelContainer);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _invokeCmd_);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer)
        {
            ProcessAQWAModelSavedList _invokeCmd_ = new ProcessAQWAModelSavedList();
            _invokeCmd_.SetModelContainer(ModelContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _invokeCmd_).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ProcessAQWAModelSavedList Create()
        {
            return new ProcessAQWAModelSavedList();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ProcessAQWAModelSavedList Create(DataContainerReference ModelContainer)
        {
            ProcessAQWAModelSavedList _retval_ = new ProcessAQWAModelSavedList();
            _retval_.SetModelContainer(ModelContainer);
            return _retval_;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ProcessAQWAModelSavedList SetModelContainer(DataContainerReference new_ModelContainer)
        {
            this.ModelContainer = new_ModelContainer;
            _arguments_.Add("ModelContainer");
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
 Reads the list of analysis to be removed from a resumed file due to delete/disconenct of WB2 systems
 </summary>";
            }
            if ((paramName == "ModelContainer"))
            {
                return "";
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
