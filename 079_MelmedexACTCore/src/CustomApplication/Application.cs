/*
 * Hosts one custom application described by an ApplicationDefinition, tying its data models,
 * converters, workflow and Python actions to the shared action Repository. Initialize must supply
 * the context first. StartApplication then restores window placement from preferences, registers
 * operators and actions, resolves a controller, fires the started callback, and opens the startup
 * project or starts a new one. Opening or starting a project clears the current data, rebuilds
 * data models, converters and workflow from the definition, launches the workflow and fires
 * OnProjectLoaded. Saved projects hold the data model name, a byte count and the bytes from the
 * context's SaveToArray. SaveApplicationData and ResumeApplicationData binary-serialize the data
 * model dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Language;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Products;
using Melmedex.ACT.Core.Remoting;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Workflow;
using Melmedex.ACT.Core.Workflow.Executors;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Language.Core;
using Melmedex.Core.Locale;
using Message = Melmedex.Core.Locale.Message;

namespace Melmedex.ACT.Core.CustomApplication
{
    public class Application : ApplicationAPI, ICustomApplication
    {
        /// <summary>
        /// Runs once, before the type is first used, so events and actions declared in this
        /// assembly are registered before any instance exists.
        /// </summary>
        static Application()
        {
            Helpers.RegisterAllEventsAndActionsFromAssembly(System.Reflection.Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Written to the stream ahead of the data model dictionary; ResumeApplicationData reads an
        /// int first so that the dictionary read that follows stays aligned.
        /// </summary>
        private const int _versionObj = 1;

        /// <summary>
        /// Keyed by data model name. CreateDataModelDefinitions fills it and ClearApplicationData
        /// empties it; Add throws on a name that is already present, so the two must alternate.
        /// </summary>
        protected Dictionary<string, DataModelInstance> _dataModels = new Dictionary<string, DataModelInstance>();
        protected List<ProductDataModelConverter> _converters = new List<ProductDataModelConverter>();

        private ApplicationsManager _applicationsManager;
        private ApplicationDefinition _applicationDefinition;
        private CustomApplicationContext _applicationContext;

        /// <summary>
        /// A new launcher is created each time a project opens or starts, but only when the
        /// definition has a workflow. Exit, ClearApplicationData and OpenProject stop it.
        /// </summary>
        private ApplicationWorkflowLauncher _launcher;
        /// <summary>
        /// Built in StartApplication. OpenProject and StopApplication use it, so they are only
        /// valid after StartApplication has run.
        /// </summary>
        private GeneralPreferenceHelper _preferenceHelper;

        /// <summary>
        /// Set by ConnectToProject from the third command-line argument and read by
        /// RetrieveProjectData.
        /// </summary>
        public string ProjectApplicationId { get; set; }

        [ActionDefinition("ExecuteNextTasks", Description = "Execute next tasks of the current workflow.")]
        public void ExecuteNextTasks()
        {
            // Resumes the running workflow after a blocking task. It needs a launcher, which
            // exists only after a project with a workflow was opened or started.
            _launcher.BlockingTaskCompleted();
        }

        [OperatorDefinition("RetrieveProjectData", typeof(object), Description = "Retrieve data shared from project page.")]
        public object RetrieveProjectData()
        {
            // Passes no client URI, unlike ConnectToProject. The lookup is keyed by
            // ProjectApplicationId, so ConnectToProject must have set it first.
            Services services = Services.CreateServices(null, "Remote");
            return services.ServiceRegistration.RetrieveDataForApplication(ProjectApplicationId);
        }

        [ActionDefinition("Exit", Description = "Exit the current application.")]
        public void ExitAction()
        {
            Exit();
        }

        [ActionDefinition("Save", Description = "Save.")]
        public void Save()
        {
            // Saves only to the path given at startup, not to CurrentProject; when no startup
            // project was given, nothing is written.
            if (!string.IsNullOrWhiteSpace(ProjectAtStartUp))
            {
                SaveProject(ProjectAtStartUp);
            }
        }

        [ActionDefinition("ConnectToProject", Description = "Connect to project page.")]
        public void ConnectToProject()
        {
            // Expects arguments of the form "-wb", client URI, project id, so at least three
            // entries are needed. For example, Args ["-wb", uri, "42"] sets ProjectApplicationId
            // to "42". Any other shape is ignored.
            if (Args.Count > 2 && Args[0] == "-wb")
            {
                string clientUri = Args[1];
                this.ProjectApplicationId = Args[2];

                Services services = Services.CreateServices(clientUri, "Remote");

                // Requests the "Project" repository content and hands over this side's remoting
                // server URI.
                services.ServiceRegistration.GetRepositoryContent("Project", services.RemotingServerUri.ToString());
                Repository repository = Repository.GetOrCreate();
            }
        }

        [ActionDefinition("ExecuteWorkflow", Description = "Execute a given workflow.")]
        public void ExecuteWorkflow(string name)
        {
            // Blank names and names matching no workflow in the definition are ignored without
            // error; when several workflows share a name, the first one wins.
            if (!string.IsNullOrWhiteSpace(name))
            {
                XmlDataModel.Language.Workflow workflow =
                    this._applicationDefinition.DataModel.Workflows.FirstOrDefault(w => w.Name == name);

                if (workflow != null)
                {
                    // Converts the XML workflow into an executable ActionInstance against the
                    // shared repository and runs it on the caller's thread.
                    ActionInstance action = Language.Utilities.ReadFromXml(Repository.GetOrCreate(), workflow);
                    action.Execute();
                }
            }
        }

        /// <summary>
        /// Wraps a function from the extension's Python script scope as an action in an existing
        /// category. Each argument name becomes an object-typed input and is used for both of the
        /// first two values of its InOutDefinition.
        /// </summary>
        public void RegisterPythonAction(string categoryName, string name, string description, string functionName, IEnumerable<string> args)
        {
            Category category = Repository.GetOrCreate().FindCategory(categoryName);
            PythonFunctionAsActionDefinition action = new PythonFunctionAsActionDefinition(category, name, description, this.Extension.ScriptScope, functionName);
            foreach (string arg in args)
            {
                action.Inputs.Add(new InOutDefinition(arg, arg, typeof(object)));
            }

            Repository.GetOrCreate().RegisterAction(action);
        }

        public Application(ApplicationDefinition definition, UI.UIContainer mainContainer)
        {
            // Stays null when there is no container or when its renderer is not a UIRenderer.
            _uiRenderer = mainContainer != null ? mainContainer.Renderer as UIRenderer : null;
            MainContainer = mainContainer;

            // With no main container, the application runs in batch mode.
            if (MainContainer == null)
            {
                IsBatch = true;
            }

            // For example, data model "Wizard" in extension "Demo" gives ContextName
            // "Wizard@Demo".
            ContextName = definition.DataModel.Name + "@" + definition.Extension.Name;
        }

        public override ReadOnlyCollection<string> SupportedControls
        {
            // Builds a fresh read-only list on every get, so callers cannot change the set of
            // supported control types.
            get { return new List<string>()
                        {
                            "integer",
                            "float",
                            "text",
                            "select",
                            "custom",
                            "applycancel",
                            "fileopen",
                            "folderopen",
                            "tabulardata",
                            "password",
                            "boolean",
                        }.AsReadOnly(); }
        }

        /// <summary>
        /// Chooses between OpenProject and StartNewProject in StartApplication, and is the only
        /// target used by Save.
        /// </summary>
        public string ProjectAtStartUp { get; set; }

        public List<string> Args { get; set; }

        public string CurrentProject { get; protected set; }

        public IProductsFactory ProductsFactory { get; private set; }

        internal Melmedex.ACT.Interfaces.UserInterface.IPanel CurrentPanel { get; set; }

        /// <summary>
        /// Stops the workflow launcher first, if there is one, and then asks the base context's
        /// applications manager to stop the current application.
        /// </summary>
        public void Exit()
        {
            if (_launcher != null)
            {
                _launcher.Stop();
            }

            _applicationContext.BaseContext.ApplicationsManager.StopCurrentApplication();
        }

        public string GetProjectFileFilter()
        {
            // Produces a file-dialog filter in "description|pattern" form. For example, Name
            // "Wizard" and ProjectExtName "wiz" give "Wizard Project Files (*.act_wiz)|*.act_wiz".
            return string.Format("{0} Project Files (*.act_{1})|*.act_{1}", _applicationDefinition.DataModel.Name, _applicationDefinition.DataModel.ProjectExtName);
        }

        /// <summary>
        /// Creates one DataModelInstance per data model tag and one converter per converter tag. It
        /// relies on ClearApplicationData having emptied both collections beforehand.
        /// </summary>
        private void CreateDataModelDefinitions()
        {
            foreach (DataModel dataModel in _applicationDefinition.DataModel.DataModels)
            {
                DataModelDefinition dataModelDefinition = new DataModelDefinition(this, dataModel);
                _dataModels.Add(dataModel.Name, new DataModelInstance(this, dataModelDefinition));
            }

            foreach (XmlDataModel.Application.ProductDataModelConverter converter in _applicationDefinition.DataModel.ProductDataModelConverters)
            {
                var converterDefinition = new ProductDataModelConverter(this, converter);
                _converters.Add(converterDefinition);
            }
        }

        /// <summary>
        /// Rebuilds _workflow from the definition's single ApplicationWorkflow, or leaves it
        /// untouched when the definition has none. Task tags of types not handled here produce no
        /// runtime task.
        /// </summary>
        private void CreateWorkflow()
        {
            ApplicationWorkflow workflow = this._applicationDefinition.DataModel.Workflow;

            if (workflow != null)
            {
                _workflow = new Workflow.Workflow();

                foreach (BaseTaskTag task in workflow.Tasks)
                {
                    Task workflowTask = null;

                    // Each task type gets its own runtime task kind. Data models named in a tag
                    // must already exist in _dataModels, otherwise the dictionary lookup throws.
                    if ((task is XmlDataModel.Application.UserDefinedTask))
                    {
                        workflowTask = this._workflow.CreateTask<Workflow.UserDefinedTask>(task.Name);
                    }
                    else if ((task is UserInputApplicationTask))
                    {
                        workflowTask = this._workflow.CreateTask<UserInputTask>(task.Name);

                        UserInputTask userInputTask = (UserInputTask)workflowTask;
                        // User input tasks take the panel name, and each data model they reference
                        // is attached as "DataModel" output data.
                        userInputTask.PanelName = ((UserInputApplicationTask)task).Panel;

                        foreach (DataModelInOut dataModelInOut in ((UserInputApplicationTask)task).DataModels)
                        {
                            DataModelInstance _dataModels = this._dataModels[dataModelInOut.Name];
                            userInputTask.AddOutputData("DataModel", new Data(_dataModels.Name, _dataModels));
                        }
                    }
                    else if ((task is ProductApplicationTask))
                    {
                        // Product tasks take the product name, and each data model they reference
                        // is attached as "DataModel" input data, the opposite direction from user
                        // input tasks.
                        ProductApplicationTask pt = (ProductApplicationTask)task;

                        workflowTask = this._workflow.CreateTask<ProductTask>(task.Name);
                        ((ProductTask)workflowTask).ProductName = pt.Product;

                        foreach (DataModelInOut dataModelInOut in pt.DataModels)
                        {
                            DataModelInstance _dataModels = this._dataModels[dataModelInOut.Name];
                            workflowTask.AddInputData("DataModel", new Data(_dataModels.Name, _dataModels));
                        }
                    }
                    // Only tasks that were actually created get a caption.
                    if (workflowTask != null)
                    {
                        workflowTask.Caption = task.Caption;
                    }
                }

                foreach (var link in workflow.Links)
                {
                    // Link endpoints have the form "port@task". For example, "out@Task1" gives
                    // port "out" and task "Task1". An endpoint without '@' throws when index 1 is
                    // read.
                    string[] f = link.From.Split('@');
                    string fromPort = f[0];
                    string fromTask = f[1];
                    Task fromTask2 = _workflow.GetTask(fromTask);

                    string[] t = link.To.Split('@');
                    string toPort= t[0];
                    string toTask = t[1];
                    Task toTask2 = _workflow.GetTask(toTask);

                    // The link name joins both endpoints around "2". For example, "out@A" to
                    // "in@B" is named "out@A2in@B".
                    _workflow.CreateLink(link.From + "2" + link.To, fromTask2, fromPort, toTask2, toPort);
                }
            }
        }

        public IEnumerable<ProductDataModelConverter> GetConvertersForDataModel(string productName, DataModelInstance dataModel)
        {
            // Returns a deferred query, so it reflects _converters at the time it is enumerated.
            // It matches converters by both data model name and product name.
            return _converters.Where(o => o.DataModel == dataModel.Name && o.Product == productName);
        }

        public void StartApplication(ApplicationDefinition applicationDefinition)
        {
            _preferenceHelper = new GeneralPreferenceHelper(_applicationContext);

            if (MainContainer is IWindow)
            {
                // Window preferences apply only to IWindow containers. A saved state is applied
                // first, and position and size are restored only when the resulting state is
                // Normal.
                object state = _preferenceHelper.GetGenericPreferenceAsEnum("WindowState", typeof(WindowState));
                if (state != null)
                {
                    (MainContainer as IWindow).WindowState = (WindowState)state;
                }

                if ((MainContainer as IWindow).WindowState == WindowState.Normal)
                {
                    int? locationX = _preferenceHelper.GetGenericPreferenceAsInt("LocationX");
                    int? locationY = _preferenceHelper.GetGenericPreferenceAsInt("LocationY");
                    int? sizeW = _preferenceHelper.GetGenericPreferenceAsInt("SizeW");
                    int? sizeH = _preferenceHelper.GetGenericPreferenceAsInt("SizeH");

                    // Position and size are each restored only when both of their stored values
                    // are present.
                    if (locationX.HasValue && locationY.HasValue)
                    {
                        (MainContainer as IWindow).SetLocation(locationX.Value, locationY.Value);
                    }

                    if (sizeW.HasValue && sizeH.HasValue)
                    {
                        (MainContainer as IWindow).SetSize(sizeW.Value, sizeH.Value);
                    }
                }
            }

            _applicationDefinition = applicationDefinition;
            this.ProductsFactory = new ProductsFactory();

            Helpers.RegisterMethods("Application", this);
            // The three Python expression operators and the Python condition action are bound to
            // the extension's script scope, so expressions evaluate in that scope.
            Repository.GetOrCreate().RegisterOperator(PythonExpressionOperator.GetCustomDefinition(applicationDefinition.Extension.ScriptScope));
            Repository.GetOrCreate().RegisterOperator(PythonExpressionOperator1.GetCustomDefinition(applicationDefinition.Extension.ScriptScope));
            Repository.GetOrCreate().RegisterOperator(PythonExpressionOperator2.GetCustomDefinition(applicationDefinition.Extension.ScriptScope));

            Repository.GetOrCreate().RegisterAction(PythonConditionAction.GetCustomDefinition(applicationDefinition.Extension.ScriptScope));

            // Register UI category
            var newCategory = new Category();
            newCategory.Description = "UI";
            newCategory.Identifier = "UI";
            Repository.GetOrCreate().RegisterCategory(newCategory);
            Repository.GetOrCreate().RegisterAction(UserInputAction.GetCustomDefinition(this));

            // If callback initialization yields no controller, the fallback resolves
            // DataModel.Class by name and constructs it with this application as its only
            // constructor argument. A type name that does not resolve leaves Controller null
            // without error.
            Controller = AttributeHelper.InitializeCallbacksAndController(_applicationDefinition.Extension, _applicationDefinition.DataModel, this);

            if (Controller == null && !string.IsNullOrWhiteSpace(_applicationDefinition.DataModel.Class))
            {
                Type controllerType = Type.GetType(_applicationDefinition.DataModel.Class);

                if (controllerType != null)
                {
                    Controller = Activator.CreateInstance(controllerType, this);
                    if (Controller == null)
                    {
                        string message = Message.Format("Can't create controller '{0}' for application {1}.", _applicationDefinition.DataModel.Class, _applicationDefinition.DataModel.Name);
                        Log.WriteError(message);
                        throw new Exception(message);
                    }

                    // Wires the definition's callbacks to the newly created controller.
                    AttributeHelper.InitializeCallbacks(this, false, Controller, _applicationDefinition.DataModel.GetType(), null, this);
                }
            }

            // Fires after the controller is ready and before any project is opened or started.
            if (OnApplicationStartedCB != null)
            {
                OnApplicationStartedCB.Invoke(this);
            }

            if (string.IsNullOrWhiteSpace(ProjectAtStartUp))
            {
                StartNewProject();
            }
            else
            {
                OpenProject(ProjectAtStartUp);
            }

        }

        /// <summary>
        /// Saves window state and bounds, fires the finished callback, runs a full garbage
        /// collection with finalizers, and then drops the products factory. It depends on
        /// StartApplication having created _preferenceHelper and ProductsFactory.
        /// </summary>
        public void StopApplication()
        {
            if (MainContainer is IWindow)
            {
                _preferenceHelper.SetGenericPreference("WindowState", (MainContainer as IWindow).WindowState);

                int locationX, locationY;
                (MainContainer as IWindow).GetLocation(out locationX, out locationY);

                int sizeW, sizeH;
                (MainContainer as IWindow).GetSize(out sizeW, out sizeH);

                _preferenceHelper.SetGenericPreference("LocationX", locationX);
                _preferenceHelper.SetGenericPreference("LocationY", locationY);
                _preferenceHelper.SetGenericPreference("SizeW", sizeW);
                _preferenceHelper.SetGenericPreference("SizeH", sizeH);
            }

            if (OnApplicationFinishedCB != null)
            {
                OnApplicationFinishedCB.Invoke(this);
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();

            ProductsFactory.Clear();
            ProductsFactory = null;
        }

        public Melmedex.ACT.Interfaces.UserInterface.IContainer MainContainer { get; private set; }

        public override ApplicationContext ApplicationContext
        {
            get { return _applicationContext; }
        }

        public ApplicationDefinition ApplicationDefinition
        {
            get { return _applicationDefinition; }
        }

        
        /// <summary>
        /// Throws KeyNotFoundException for an unknown name, and also for any name between
        /// ClearApplicationData and the next rebuild of the data models.
        /// </summary>
        public Melmedex.ACT.Interfaces.DataModel.ICustomDataModel GetDataModelByName(string name)
        {
            return _dataModels[name];
        }

        public Workflow.Workflow Workflow
        {
            get { return _workflow; }
        }

        /// <summary>
        /// These callback fields are matched by the names in their attributes. Each stays null
        /// unless mapped, which is why every call site checks it before invoking.
        /// </summary>
        [DataModelCallbackMap("OnProjectLoaded")]
        protected ActionCallback<Application> OnProjectLoadedCB;

        [DataModelCallbackMap("OnBeforeProjectClosed")]
        protected ActionCallback<Application> OnBeforeProjectClosedCB;

        [DataModelCallbackMap("OnBeforeSave")]
        protected ActionCallback<Application> OnBeforeSaveCB;

        [DataModelCallbackMap("OnApplicationStarted")]
        protected ActionCallback<Application> OnApplicationStartedCB;

        [DataModelCallbackMap("OnApplicationFinished")]
        protected ActionCallback<Application> OnApplicationFinishedCB;

        protected Workflow.Workflow _workflow;

        /// <summary>
        /// Must run before StartApplication, Exit and CreateExtensionApi, since all of them read
        /// _applicationContext.
        /// </summary>
        internal void Initialize(CustomApplicationContext applicationContext)
        {
            _applicationContext = applicationContext;
        }

        public object Controller { get; private set; }

        protected override ExtensionAPI CreateExtensionApi(Extension extension)
        {
            // Returns no extension API when the context has no base context.
            if (_applicationContext.BaseContext != null)
            {
                return new CustomAppExtAPI(this, extension);
            }

            return null;
        }


        public Extension Extension
        {
            get { return _applicationDefinition.Extension; }
        }

        public void SaveApplicationData(System.IO.Stream stream)
        {
            Log.WriteMessage("SaveApplicationData", LogMessageVisibility.Debug);
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // Simple assembly style records assembly names without version details.
            binaryFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            try
            {
                binaryFormatter.Serialize(stream, _versionObj);
                binaryFormatter.Serialize(stream, _dataModels);

            }
            catch (SerializationException exc)
            {
                Log.WriteError(exc, LogMessageVisibility.Always);
                // Serialization failures are logged and then rethrown with their original stack.
                throw;
            }
        }

        public void ResumeApplicationData(System.IO.Stream stream)
        {
            Log.WriteMessage("ResumeApplicationData", LogMessageVisibility.Debug);
            // The Extension travels in the StreamingContext, and the ACT binder resolves the
            // serialized type names.
            StreamingContext context = new StreamingContext(StreamingContextStates.All, Extension);
            BinaryFormatter binaryFormatter = new BinaryFormatter(null, context);
            binaryFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            ActSerializationBinder binder = new ActSerializationBinder();
            binaryFormatter.Binder = binder;

            try
            {
                // Reads in the order SaveApplicationData wrote: the version int first, then the
                // dictionary.
                int version = (int)binaryFormatter.Deserialize(stream);

                Dictionary<string, DataModelInstance> dataModels = binaryFormatter.Deserialize(stream) as Dictionary<string, DataModelInstance>;

                foreach (KeyValuePair<string, DataModelInstance> item in dataModels)
                {
                    DataModelInstance oldInstanceData = item.Value;
                    // Every saved key must already exist in _dataModels, so
                    // CreateDataModelDefinitions has to run before the stream is resumed.
                    DataModelInstance newInstanceData = _dataModels[item.Key];

                    // Each saved object is moved into the live instance of the same name, wrapped
                    // in a new UserObject, and repointed to that live instance, so the
                    // deserialized instances themselves are not kept.
                    oldInstanceData.InitAfterLoad();

                    foreach (DataModelUserObject dm in oldInstanceData.AllCreatedObjects)
                    {
                        newInstanceData.AddExistingObject(dm);
                        dm.BindWithApplication(new UserObject(dm));

                        dm.DataModel=newInstanceData;

                    }
                }


            }
            catch (Exception exc)
            {
                Log.WriteError(exc, LogMessageVisibility.Always);
                throw;
            }
        }

        public void ClearApplicationData()
        {
            Log.WriteMessage("ClearApplicationData", LogMessageVisibility.Debug);
            // Fires while the data is still present, before the launcher stops and the objects are
            // removed.
            if (OnBeforeProjectClosedCB != null)
            {
                OnBeforeProjectClosedCB.Invoke(this);
            }

            if (_launcher != null)
            {
                _launcher.Stop();
            }

            // Each created object is removed from the context before the dictionaries are cleared,
            // because clearing them first would lose the objects to iterate.
            foreach (DataModelInstance instance in _dataModels.Values)
            {
                foreach (DataModelUserObject userObject in instance.AllCreatedObjects)
                {
                    this.ApplicationContext.RemoveDataModelUserObject(userObject, false);
                }
            }

            _dataModels.Clear();
            _converters.Clear();
        }

        public void OpenProject(string filename)
        {
            Log.WriteMessage("OpenProject", LogMessageVisibility.Debug);
            ClearApplicationData();

            if (_launcher != null)
            {
                _launcher.Stop();
            }

            // Keeps at most four recent projects, oldest first, with the opened file moved to the
            // end. For example, [a,b,c,d] plus b gives a,c,d,b, while [a,b,c,d] plus e gives
            // b,c,d,e. Only one entry is dropped per call.
            IEnumerable<string> files = _preferenceHelper.GetGenericPreferenceAsEnumerable(
                        "RecentProjects");
            Queue<string> list = new Queue<string>();
            if (files != null)
            {
                foreach (string file in files)
                {
                    if (file != filename)
                    {
                        list.Enqueue(file);
                    }
                }
            }

            list.Enqueue(filename);
            if (list.Count > 4)
            {
                list.Dequeue();
            }
            _preferenceHelper.SetGenericPreference("RecentProjects", list);

            CreateDataModelDefinitions();

            CreateWorkflow();

            CurrentProject = filename;

            // A missing file still opens a project with fresh data models, and CurrentProject is
            // set to that path.
            if (File.Exists(filename))
            {

                using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (BinaryReader binaryReader = new System.IO.BinaryReader(fileStream))
                    {
                        // Skips the data model name that SaveProject wrote, then reads the byte
                        // count and exactly that many bytes.
                        binaryReader.ReadString();

                        int length = binaryReader.ReadInt32();
                        byte[] singleByteArray = binaryReader.ReadBytes(length);

                        this.ApplicationContext.LoadFromArray(singleByteArray);
                    }
                }

            }

            if (_workflow != null)
            {
                _launcher = new ApplicationWorkflowLauncher(this, _workflow);
                _launcher.Execute();
            } 

            if (OnProjectLoadedCB != null)
            {
                OnProjectLoadedCB.Invoke(this);
            }

            if (!string.IsNullOrWhiteSpace(this._applicationDefinition.DataModel.WorkflowToStart))
            {
                // Here the startup workflow runs on a new thread, whereas StartNewProject runs it
                // on the calling thread.
                new System.Threading.Thread(() => 
                {
                    this.ExecuteWorkflow(this._applicationDefinition.DataModel.WorkflowToStart);
                }).Start();
            }
        }

        public void SaveProject(string filename)
        {
            Log.WriteMessage("SaveProject", LogMessageVisibility.Debug);
            if (OnBeforeSaveCB != null)
            {
                // Fires before the snapshot is taken, so changes it makes are included in the
                // save.
                OnBeforeSaveCB.Invoke(this);
            }

            byte[] singleByteArray = _applicationContext.SaveToArray();
            // FileMode.Create overwrites any existing file. The length-prefixed string and the
            // count that follows match what OpenProject reads back.
            using (System.IO.FileStream fileStream = new System.IO.FileStream(filename, System.IO.FileMode.Create))
            {
                using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
                {
                    binaryWriter.Write(this.ApplicationDefinition.DataModel.Name);
                    binaryWriter.Write(singleByteArray.Count());
                    binaryWriter.Write(singleByteArray);
                }
            }
        }

        public void StartNewProject()
        {
            Log.WriteMessage("StartNewProject", LogMessageVisibility.Debug);
            ClearApplicationData();

            CreateDataModelDefinitions();
            CreateWorkflow();

            // A new project has no file path until it is saved.
            CurrentProject = null;

            if (_workflow != null)
            {
                _launcher = new ApplicationWorkflowLauncher(this, _workflow);
                _launcher.Execute();
            }

            if (OnProjectLoadedCB != null)
            {
                OnProjectLoadedCB.Invoke(this);
            }

            if (!string.IsNullOrWhiteSpace(this._applicationDefinition.DataModel.WorkflowToStart))
            {
                this.ExecuteWorkflow(this._applicationDefinition.DataModel.WorkflowToStart);
            }
        }

        /// <summary>
        /// UI and callback dispatch are forwarded to the base context's ApplicationAPI.
        /// </summary>
        public override void CBCallDelegate(System.Action action)
        {
            (ApplicationContext as CustomApplicationContext).BaseContext.ApplicationAPI.CBCallDelegate(action);
        }

        public override void UICallDelegate(System.Action action)
        {
            (ApplicationContext as CustomApplicationContext).BaseContext.ApplicationAPI.UICallDelegate(action);
        }


    }
}
