namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Constructing this reader only checks that the entity has this type. It throws
    /// ArgumentException otherwise and exposes no fields.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class VariableDataObjectIntEntityReader
    {
        /// <summary>
        /// This is type string of the data entity. Use this instead of hard-coding
        /// type string so that in case of a rename change you do not need to fix this.
        /// </summary>
        public const string TypeString = "VariableDataObjectInt";

        /// <summary>
        /// This is a reference to the underlying data entity that is being read or written.
        /// </summary>
        protected readonly global::Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// This is the ProjectSystem.Project object that owns this data and supports reading and writing.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        /// <summary>
        /// The constructor to initialize a reader object instance.
        ///
        /// entityReference: a reference to the data owned by the ProjectSystem object.
        ///
        /// project: the ProjectSystem.Project object that owns this entity and supports reading and writing.
        /// </summary>
        public VariableDataObjectIntEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new global::System.ArgumentException("Expected entity of type VariableDataObjectInt, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }
    }
}

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Like the other readers in this file, this one only performs the type check on construction.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CustomConstraintPropertiesDataObjectEntityReader
    {
        /// <summary>
        /// This is type string of the data entity. Use this instead of hard-coding
        /// type string so that in case of a rename change you do not need to fix this.
        /// </summary>
        public const string TypeString = "CustomConstraintPropertiesDataObject";

        /// <summary>
        /// This is a reference to the underlying data entity that is being read or written.
        /// </summary>
        protected readonly global::Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// This is the ProjectSystem.Project object that owns this data and supports reading and writing.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        /// <summary>
        /// The constructor to initialize a reader object instance.
        ///
        /// entityReference: a reference to the data owned by the ProjectSystem object.
        ///
        /// project: the ProjectSystem.Project object that owns this entity and supports reading and writing.
        /// </summary>
        public CustomConstraintPropertiesDataObjectEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new global::System.ArgumentException("Expected entity of type CustomConstraintPropertiesDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }
    }
}

namespace Melmedex.DesignXplorer.DataModel
{
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CustomObjectivePropertiesDataObjectEntityReader
    {
        /// <summary>
        /// This is type string of the data entity. Use this instead of hard-coding
        /// type string so that in case of a rename change you do not need to fix this.
        /// </summary>
        public const string TypeString = "CustomObjectivePropertiesDataObject";

        /// <summary>
        /// This is a reference to the underlying data entity that is being read or written.
        /// </summary>
        protected readonly global::Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// This is the ProjectSystem.Project object that owns this data and supports reading and writing.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        /// <summary>
        /// The constructor to initialize a reader object instance.
        ///
        /// entityReference: a reference to the data owned by the ProjectSystem object.
        ///
        /// project: the ProjectSystem.Project object that owns this entity and supports reading and writing.
        /// </summary>
        public CustomObjectivePropertiesDataObjectEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new global::System.ArgumentException("Expected entity of type CustomObjectivePropertiesDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }
    }
}

namespace Melmedex.DesignXplorer.DataModel
{
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CustomParameterPropertiesDataObjectEntityReader
    {
        /// <summary>
        /// This is type string of the data entity. Use this instead of hard-coding
        /// type string so that in case of a rename change you do not need to fix this.
        /// </summary>
        public const string TypeString = "CustomParameterPropertiesDataObject";

        /// <summary>
        /// This is a reference to the underlying data entity that is being read or written.
        /// </summary>
        protected readonly global::Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// This is the ProjectSystem.Project object that owns this data and supports reading and writing.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        /// <summary>
        /// The constructor to initialize a reader object instance.
        ///
        /// entityReference: a reference to the data owned by the ProjectSystem object.
        ///
        /// project: the ProjectSystem.Project object that owns this entity and supports reading and writing.
        /// </summary>
        public CustomParameterPropertiesDataObjectEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new global::System.ArgumentException("Expected entity of type CustomParameterPropertiesDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }
    }
}

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The check is an exact string match. An entity whose Type is one of the other
    /// Custom...PropertiesDataObject strings, such as CustomObjectivePropertiesDataObject, is
    /// rejected here.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CustomPropertiesBaseDataObjectEntityReader
    {
        /// <summary>
        /// This is type string of the data entity. Use this instead of hard-coding
        /// type string so that in case of a rename change you do not need to fix this.
        /// </summary>
        public const string TypeString = "CustomPropertiesBaseDataObject";

        /// <summary>
        /// This is a reference to the underlying data entity that is being read or written.
        /// </summary>
        protected readonly global::Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// This is the ProjectSystem.Project object that owns this data and supports reading and writing.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        /// <summary>
        /// The constructor to initialize a reader object instance.
        ///
        /// entityReference: a reference to the data owned by the ProjectSystem object.
        ///
        /// project: the ProjectSystem.Project object that owns this entity and supports reading and writing.
        /// </summary>
        public CustomPropertiesBaseDataObjectEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new global::System.ArgumentException("Expected entity of type CustomPropertiesBaseDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }
    }
}

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Abandon needs both the entity and the add-in task key. Both are optional in the fluent form,
    /// where an unset one is simply not sent.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AbandonInvoker
    {
        /// <summary>
        /// Every call on this class sends the command under this name. The field is static and
        /// writable, so changing it retargets every invoker of this class.
        /// </summary>
        public static string Name = "Abandon";

        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, string AddinTaskInfoKey)
        {
            // Each static call builds a fresh invoker, so every call gets its own argument
            // dictionary and nothing carries over from earlier calls.
            var invoker = new AbandonInvoker();
            invoker.SetEntity(Entity);
            invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, string AddinTaskInfoKey)
        {
            var invoker = new AbandonInvoker();
            invoker.SetEntity(Entity);
            invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
            // Wait blocks the calling thread until the command's async result completes.
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Each instance owns one dictionary. Invoking the same instance more than once sends that
        /// same dictionary each time, including any values set in between.
        /// </summary>
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        public static AbandonInvoker Create()
        {
            return new AbandonInvoker();
        }

        public AbandonInvoker SetEntity(global::Melmedex.Core.DataModel.DataReference Entity)
        {
            // The key strings are the argument names sent with the command, so renaming one
            // changes what the command receives. Calling a setter twice overwrites the same key,
            // and the last value wins.
            _args["Entity"] = Entity;
            return this;
        }

        public AbandonInvoker SetAddinTaskInfoKey(string AddinTaskInfoKey)
        {
            _args["AddinTaskInfoKey"] = AddinTaskInfoKey;
            return this;
        }

        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            // The instance form sends only the keys that were set. A setter that was never called
            // leaves its argument out of the dictionary entirely.
            context.InvokeAsync(Name, _args).Wait();
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Reconnect sends only the entity.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReconnectInvoker
    {
        public static string Name = "Reconnect";

        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity)
        {
            var invoker = new ReconnectInvoker();
            invoker.SetEntity(Entity);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity)
        {
            var invoker = new ReconnectInvoker();
            invoker.SetEntity(Entity);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        public static ReconnectInvoker Create()
        {
            return new ReconnectInvoker();
        }

        public ReconnectInvoker SetEntity(global::Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.DesignXplorer.DataModel
{
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResumeInvoker
    {
        public static string Name = "Resume";

        /// <summary>
        /// Resume sends the entity together with the update options.
        /// </summary>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, object UpdateOptions)
        {
            var invoker = new ResumeInvoker();
            invoker.SetEntity(Entity);
            invoker.SetUpdateOptions(UpdateOptions);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, object UpdateOptions)
        {
            var invoker = new ResumeInvoker();
            invoker.SetEntity(Entity);
            invoker.SetUpdateOptions(UpdateOptions);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        public static ResumeInvoker Create()
        {
            return new ResumeInvoker();
        }

        public ResumeInvoker SetEntity(global::Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public ResumeInvoker SetUpdateOptions(object UpdateOptions)
        {
            // UpdateOptions is typed as object, and no check is made on it before it is sent.
            _args["UpdateOptions"] = UpdateOptions;
            return this;
        }

        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.DesignXplorer.DataModel
{
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class StopInvoker
    {
        public static string Name = "Stop";

        /// <summary>
        /// Stop sends the task record, the interrupt type and the add-in task key.
        /// </summary>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Task, object InterruptType, string AddinTaskInfoKey)
        {
            // The order of these setter calls does not matter, since each one writes its own key.
            var invoker = new StopInvoker();
            invoker.SetTask(Task);
            invoker.SetInterruptType(InterruptType);
            invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Task, object InterruptType, string AddinTaskInfoKey)
        {
            var invoker = new StopInvoker();
            invoker.SetTask(Task);
            invoker.SetInterruptType(InterruptType);
            invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        public static StopInvoker Create()
        {
            return new StopInvoker();
        }

        public StopInvoker SetTask(global::Melmedex.Core.DataModel.DataReference Task)
        {
            // Stop and GetBackgroundTaskStatus send the record under the key "Task". Abandon,
            // Reconnect and Resume use "Entity".
            _args["Task"] = Task;
            return this;
        }

        public StopInvoker SetInterruptType(object InterruptType)
        {
            // InterruptType is typed as object, so nothing here checks what is passed. The value
            // goes into the arguments exactly as given.
            _args["InterruptType"] = InterruptType;
            return this;
        }

        public StopInvoker SetAddinTaskInfoKey(string AddinTaskInfoKey)
        {
            _args["AddinTaskInfoKey"] = AddinTaskInfoKey;
            return this;
        }

        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.DesignXplorer.DataModel
{
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetBackgroundTaskStatusInvoker
    {
        public static string Name = "GetBackgroundTaskStatus";

        /// <summary>
        /// The static InvokeAndWait returns nothing, so the status reaches the caller only through
        /// the IsComplete output object. This command runs on an IQueryContext, while the other
        /// commands take an IProtectedContext.
        /// </summary>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, string AddinTaskInfoKey, global::Melmedex.Core.Commands.Output<bool> IsComplete, global::Melmedex.Core.DataModel.DataReference Task)
        {
            var invoker = new GetBackgroundTaskStatusInvoker();
            invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
            invoker.SetIsComplete(IsComplete);
            invoker.SetTask(Task);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, string AddinTaskInfoKey, global::Melmedex.Core.Commands.Output<bool> IsComplete, global::Melmedex.Core.DataModel.DataReference Task)
        {
            var invoker = new GetBackgroundTaskStatusInvoker();
            invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
            invoker.SetIsComplete(IsComplete);
            invoker.SetTask(Task);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        public static GetBackgroundTaskStatusInvoker Create()
        {
            return new GetBackgroundTaskStatusInvoker();
        }

        public GetBackgroundTaskStatusInvoker SetAddinTaskInfoKey(string AddinTaskInfoKey)
        {
            _args["AddinTaskInfoKey"] = AddinTaskInfoKey;
            return this;
        }

        public GetBackgroundTaskStatusInvoker SetIsComplete(global::Melmedex.Core.Commands.Output<bool> IsComplete)
        {
            _args["IsComplete"] = IsComplete;
            return this;
        }

        public GetBackgroundTaskStatusInvoker SetTask(global::Melmedex.Core.DataModel.DataReference Task)
        {
            _args["Task"] = Task;
            return this;
        }

        public void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// This reader reads fields through IReadDataModel only. The writer subclass adds the setters.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BackgroundTaskDataObjectEntityReader
    {
        /// <summary>
        /// This is type string of the data entity. Use this instead of hard-coding
        /// type string so that in case of a rename change you do not need to fix this.
        /// </summary>
        public const string TypeString = "BackgroundTaskDataObject";

        /// <summary>
        /// This is a reference to the underlying data entity that is being read or written.
        /// </summary>
        protected readonly global::Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// This is the ProjectSystem.Project object that owns this data and supports reading and writing.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        /// <summary>
        /// The constructor to initialize a reader object instance.
        ///
        /// entityReference: a reference to the data owned by the ProjectSystem object.
        ///
        /// project: the ProjectSystem.Project object that owns this entity and supports reading and writing.
        /// </summary>
        public BackgroundTaskDataObjectEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // The comparison is an exact, case-sensitive string match. TypeString is a const, so
            // assemblies compiled against it keep the old string until they are rebuilt. The
            // project is not checked here; a null project only fails on the first property read.
            if (entityReference.Type != TypeString)
            {
                // The message names the entity by its DataIdentifier, not by the Type that failed
                // the check.
                throw new global::System.ArgumentException("Expected entity of type BackgroundTaskDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }

        public string StandaloneStatusQuery
        {
            // A null stored value comes back as null. A value that is not a string throws
            // InvalidCastException.
            get { return (string)_project.GetProperty(_entity, "StandaloneStatusQuery"); }
        }

        public global::Melmedex.Core.DataModel.DataReference Model
        {
            // A stored value of any other type throws InvalidCastException here.
            get { return (global::Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "Model"); }
        }

        public bool IsCompleted
        {
            // The stored value is unboxed to bool. A null value throws NullReferenceException, and
            // a value of any other type throws InvalidCastException.
            get { return (bool)_project.GetProperty(_entity, "IsCompleted"); }
        }

        /// <summary>
        /// Every static accessor builds a new reader or writer. The entity type check therefore
        /// runs on each call, and a wrong type throws ArgumentException before anything is read or
        /// written.
        /// </summary>
        public static string GetStandaloneStatusQuery(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new BackgroundTaskDataObjectEntityReader(entity, project).StandaloneStatusQuery;
        }

        /// <summary>
        /// Setters take a Project rather than an IReadDataModel because the writer needs a Project
        /// to call SetProperties.
        /// </summary>
        public static void SetStandaloneStatusQuery(global::Melmedex.Core.DataModel.DataReference entity, string StandaloneStatusQuery, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new BackgroundTaskDataObjectEntityWriter(entity, project).StandaloneStatusQuery = StandaloneStatusQuery;
        }

        public static global::Melmedex.Core.DataModel.DataReference GetModel(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new BackgroundTaskDataObjectEntityReader(entity, project).Model;
        }

        public static void SetModel(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.DataReference Model, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new BackgroundTaskDataObjectEntityWriter(entity, project).Model = Model;
        }

        public static bool GetIsCompleted(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new BackgroundTaskDataObjectEntityReader(entity, project).IsCompleted;
        }

        public static void SetIsCompleted(global::Melmedex.Core.DataModel.DataReference entity, bool IsCompleted, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new BackgroundTaskDataObjectEntityWriter(entity, project).IsCompleted = IsCompleted;
        }
    }
}

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The writer derives from the reader, so it gets the same type check in its constructor and
    /// the same getters.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BackgroundTaskDataObjectEntityWriter : BackgroundTaskDataObjectEntityReader
    {
        /// <summary>
        /// This is the ProjectSystem.Project object that owns this data and supports reading and writing.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.Project _project;

        /// <summary>
        /// The constructor to initialize a writer object instance.
        ///
        /// entityReference: a reference to the data owned by the ProjectSystem object.
        ///
        /// project: the ProjectSystem.Project object that owns this entity and supports reading and writing.
        /// </summary>
        public BackgroundTaskDataObjectEntityWriter(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        : base(entityReference, project)
        {
            // The base class keeps its own private reference typed as IReadDataModel, which offers
            // no write call. This field holds the same object typed as Project, so SetProperties
            // can be reached.
            _project = project;
        }

        /// <summary>
        /// This hides the base property instead of overriding it. The setter is reachable only
        /// through a reference typed as the writer; through a reader-typed reference the property
        /// stays read-only.
        /// </summary>
        public new string StandaloneStatusQuery
        {
            // Reads always go to the project. The writer keeps no cached copy, so a read after a
            // write returns whatever the project stored.
            get { return base.StandaloneStatusQuery; }
            set
            {
                // Each setter sends a one-entry dictionary. Writing all three fields therefore
                // makes three separate SetProperties calls, not one combined update.
                var properties = new global::System.Collections.Generic.Dictionary<string, object>();
                properties.Add("StandaloneStatusQuery", value);
                // The entity reference is the protected field set by the base constructor, which
                // has already passed the type check.
                _project.SetProperties(_entity, properties);
            }
        }

        public new global::Melmedex.Core.DataModel.DataReference Model
        {
            get { return base.Model; }
            set
            {
                var properties = new global::System.Collections.Generic.Dictionary<string, object>();
                properties.Add("Model", value);
                _project.SetProperties(_entity, properties);
            }
        }

        public new bool IsCompleted
        {
            get { return base.IsCompleted; }
            set
            {
                var properties = new global::System.Collections.Generic.Dictionary<string, object>();
                properties.Add("IsCompleted", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
