namespace Melmedex.ICEngine.Commands
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    using Melmedex.ICEngine;
    using Melmedex.ICEngine.GUI;
    using Melmedex.Core.CodeGeneration;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;

    /// <summary>
    /// Refresh ICE solver setup  command.
    /// </summary>
    [DataContainerMethodForJournalingAttribute("Melmedex.ICEngine.Addin:ICESetupContainer", "Refresh")]
    [Command("RefreshICESetupComponent", Exposure = (ExposureLevel)0, Namespace = "ICEngine")]
    public partial class RefreshICESetupComponentCommand : ICommand, ICommandBase
    {
        /// <summary>
        /// argument for Container 
        /// </summary>
        ///
        [Parameter]
        public DataContainerReference Container;
        
        
        /// <summary>
        /// argument for UpstreamList 
        /// </summary>
        ///
        [Parameter(IsOptional = true, Default = null)]
        public IEnumerable<DataContainerReference> UpstreamList;
        
        
        /// <summary>
        /// Refresh ICE solver setup  command.
        /// </summary>
        public void Execute(IFullContext context)
        {
            ICUtility.setICESetupComponent(Container);

            if(UpstreamList == null)
            {
                UpstreamList = GetModifiedUpstreamContainersQuery.InvokeAndWait((IQueryContext)context, Container);
            }

            foreach (DataContainerReference UpstreamContainer in UpstreamList)
            {
                if (ICUtility.isRefreshRequired(context, Container) == false)
                    break;
                CopyDuplicateSystem(context);
                RefreshKeyGridDictionaries(context);
                break;
            }
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                context.Project.SignalRefreshed(Container);
            }
        }

        public void CopyDuplicateSystem(IFullContext context)
        {
            DataReference ICESetupData;
            using (((IReadLockContainer)context).ContainerReadLock(Container))
            {
                ICESetupData = context.Project.GetDataReferencesByType(Container, "ICESetupData")[0];
            }
            int KeyGridSytemType = (int)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "KeyGridSytemType");
            if (KeyGridSytemType != (int)ICUtility.KeyGridSystemType.BASIC_KEYGRID_SYSTEM)
            { 
              return;
            }
            double DefaultRevolution = 0;
            DataReference SlaveData;
            KeyGridUpdater.GetSlaveSystem(Container, context, out SlaveData);

            DataContainerReference ICEContainer = GetContainerForSystemComponentQuery.InvokeAndWait(SlaveData, "ICE Solver Setup");
            DataReference ICEData;
            using (((IReadLockContainer)context).ContainerReadLock(ICEContainer))
            {
                ICEData = context.Project.GetDataReferencesByType(ICEContainer, "ICESetupData")[0];
            }

            DefaultRevolution = (double)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "DefaultAngle");
            SetEntityPropertyCommand.InvokeAndWait(ICEData, "DefaultAngle", DefaultRevolution);

            KeyGridUpdater keyGridUpdater;
            KeyGridUpdater.CreateUpdaterAsync(Container, context, out keyGridUpdater);
            keyGridUpdater.CopyGeomMeshFromMasterToSlave(DefaultRevolution); 
            KeyGridUpdater.clearUpdaters(keyGridUpdater.GetUpdaterId());
        }

        public void RefreshKeyGridDictionaries(IFullContext context)
        {
            DataReference ICESetupData;

            DataReference SlaveData;
            KeyGridUpdater.GetSlaveSystem(Container, context, out SlaveData);

            DataContainerReference ICEContainer = GetContainerForSystemComponentQuery.InvokeAndWait(SlaveData, "ICE Solver Setup");
            using (((IReadLockContainer)context).ContainerReadLock(ICEContainer))
            {
                ICESetupData = context.Project.GetDataReferencesByType(ICEContainer, "ICESetupData")[0];
            }

            int KeyGridSystemType = (int)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "KeyGridSytemType");

            List<double> AllCARevolutions = new List<double>();
            List<double> UnUsedCARevolutions = new List<double>();
            Dictionary<double, string> CAMeshStatus = new Dictionary<double, string>();
            Dictionary<double, string> CAMeshZoneDictionary = new Dictionary<double, string>();
            Dictionary<double, double> CASkewness = new Dictionary<double, double>();
            Dictionary<double, double> CANumElements = new Dictionary<double, double>();
            Dictionary<double, string> CAFileDictionary = new Dictionary<double, string>();
            Dictionary<double, string> CASettingsDictionary = new Dictionary<double, string>();
            Dictionary<double, int> CAModelDictionary = new Dictionary<double, int>();
            double DefaultRevolution = 0;
            AllCARevolutions = (List<double>)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "SelectedCrankAngles");
            UnUsedCARevolutions = (List<double>)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "UnUsedCrankAngles");
            CAMeshStatus = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "CAMeshStatus");
            CAMeshZoneDictionary = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "CAMeshZoneList");
            CASkewness = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "CASkewness"); 
            CAModelDictionary = (Dictionary<double, int>)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "CAModelId");
            CANumElements = (Dictionary<double, double>)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "CANumElements");
            CAFileDictionary = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "CAMeshFile");
            CASettingsDictionary = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "CAMeshSettings");
            DefaultRevolution = (double)GetEntityPropertyQuery.InvokeAndWait(ICESetupData, "DefaultAngle");
            for (int i = 0; i < AllCARevolutions.Count;i++)
            {
                if(AllCARevolutions[i] != DefaultRevolution)
                {
                   CAMeshStatus[AllCARevolutions[i]] = "Not generated";
                   string GeomSize = "";
                   string GeomSizeUnit = "";

                   ICUtility.GetDefaultMeshTypeSize(ref GeomSizeUnit, ref GeomSize);

                   if (CASettingsDictionary.ContainsKey(AllCARevolutions[i]))
                   {
                       UtilityClass _utilityObj = new UtilityClass();  
                       string NewMeshSettings = _utilityObj.ChangeValueinNameValueString(CASettingsDictionary[AllCARevolutions[i]], "Mesh Size",
                            GeomSizeUnit, ';', '=');
                       CASettingsDictionary[AllCARevolutions[i]] = NewMeshSettings;
                   }
                   if (CAMeshZoneDictionary.ContainsKey(AllCARevolutions[i]))
                   {
                       CAMeshZoneDictionary.Remove(AllCARevolutions[i]);
                   }
                   if (CAFileDictionary.ContainsKey(AllCARevolutions[i]))
                   {
                       CAFileDictionary.Remove(AllCARevolutions[i]);
                   }
                   if (CASkewness.ContainsKey(AllCARevolutions[i]))
                   {
                       CASkewness.Remove(AllCARevolutions[i]);
                   }
                   if (CANumElements.ContainsKey(AllCARevolutions[i]))
                   {
                       CANumElements.Remove(AllCARevolutions[i]);
                   }
                }

            }
            SetEntityPropertyCommand.InvokeAndWait(ICESetupData,"CAMeshStatus",CAMeshStatus);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupData, "CAMeshZoneList", CAMeshZoneDictionary);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupData, "CASkewness", CASkewness);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupData, "CAModelId", CAModelDictionary);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupData, "CANumElements", CANumElements);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupData, "CAMeshFile", CAFileDictionary);
            SetEntityPropertyCommand.InvokeAndWait(ICESetupData, "CAMeshSettings", CASettingsDictionary);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshICESetupComponentCommand theCommand = new RefreshICESetupComponentCommand();
            theCommand.SetContainer(Container);
            theCommand.SetUpstreamList(UpstreamList);
            return context.InvokeAsync((ICommandBase)theCommand);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshICESetupComponentCommand theCommand = new RefreshICESetupComponentCommand();
            theCommand.SetContainer(Container);
            theCommand.SetUpstreamList(UpstreamList);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)theCommand).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshICESetupComponentCommand theCommand = new RefreshICESetupComponentCommand();
            theCommand.SetContainer(Container);
            theCommand.SetUpstreamList(UpstreamList);
            return context.InvokeAsync(progressMonitor, (ICommandBase)theCommand);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshICESetupComponentCommand theCommand = new RefreshICESetupComponentCommand();
            theCommand.SetContainer(Container);
            theCommand.SetUpstreamList(UpstreamList);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync((InvokeConfiguration)invokeConfiguration, (ICommandBase)theCommand).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshICESetupComponentCommand theCommand = new RefreshICESetupComponentCommand();
            theCommand.SetContainer(Container);
            theCommand.SetUpstreamList(UpstreamList);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)theCommand);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshICESetupComponentCommand theCommand = new RefreshICESetupComponentCommand();
            theCommand.SetContainer(Container);
            theCommand.SetUpstreamList(UpstreamList);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)theCommand).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshICESetupComponentCommand theCommand = new RefreshICESetupComponentCommand();
            theCommand.SetContainer(Container);
            theCommand.SetUpstreamList(UpstreamList);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)theCommand);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshICESetupComponentCommand theCommand = new RefreshICESetupComponentCommand();
            theCommand.SetContainer(Container);
            theCommand.SetUpstreamList(UpstreamList);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync((InvokeConfiguration)invokeConfiguration, (ICommandBase)theCommand).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshICESetupComponentCommand theCommand = new RefreshICESetupComponentCommand();
            theCommand.SetContainer(Container);
            theCommand.SetUpstreamList(UpstreamList);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)theCommand);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshICESetupComponentCommand theCommand = new RefreshICESetupComponentCommand();
            theCommand.SetContainer(Container);
            theCommand.SetUpstreamList(UpstreamList);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)theCommand).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshICESetupComponentCommand Create()
        {
            return new RefreshICESetupComponentCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshICESetupComponentCommand Create(DataContainerReference Container)
        {
            RefreshICESetupComponentCommand theCommand = new RefreshICESetupComponentCommand();
            theCommand.SetContainer(Container);
            return theCommand;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshICESetupComponentCommand Create(DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshICESetupComponentCommand theCommand = new RefreshICESetupComponentCommand();
            theCommand.SetContainer(Container);
            theCommand.SetUpstreamList(UpstreamList);
            return theCommand;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshICESetupComponentCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshICESetupComponentCommand SetUpstreamList(IEnumerable<DataContainerReference> new_UpstreamList)
        {
            UpstreamList = new_UpstreamList;
            _arguments_.Add("UpstreamList");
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
                return "<summary>\r\n Refresh ICE solver setup  command.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "The container for the ICE solver setup";
            }
            if (paramName == "UpstreamList")
            {
                return "A list of upstream data containers that supply data to this cell";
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
