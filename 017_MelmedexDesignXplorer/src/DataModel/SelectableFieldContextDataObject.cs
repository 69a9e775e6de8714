using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.Commands;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.IO;

namespace Melmedex.DesignXplorer.DataModel
{
	/// <summary>
	/// Provide necessary information for managing the relation between meta models and selectable fields
	/// </summary>
	[DataEntity("SelectableFieldContext", IsParameterizable = false, Exposure = ExposureLevel.Exposed, Feature = "DesignXplorer.RomBuilder")]
    public class SelectableFieldContextDataObject : DataObject, IDisposable, IEventObserver
    {
		/// <summary>
		/// The type of this entity.
		/// </summary>
		public const string EntityType = "SelectableFieldContext";

		/// <summary>
		/// Set only from the file monitor callbacks and InitInfoFileExist; it mirrors whether the
		/// info file is present, and the label shown is "Enabled" rather than the field name.
		/// </summary>
		[Spec(Label = "Enabled", Exposure = ExposureLevel.Read)]
        public bool InfoFileExist;

		/// <summary>
		/// The associated meta model
		/// </summary>
		[Spec(Label = "Associated Model",
			Exposure = ExposureLevel.Read,
			Relationship = SpecRelationship.PartOf)]
        public ModelDataObject AssociatedModel;

        /// <summary>
        /// Replaced on every ConnectToInfoFileListener call; the previous monitor is unhooked and
        /// stopped first so only one callback source is ever active.
        /// </summary>
        private FileSystemMonitor _fsm;
        /// <summary>
        /// Owned by this object and disposed on disconnect; callbacks from the monitor run outside
        /// any command, so this context is the one they use.
        /// </summary>
        private IFullContext _callbackContext;

        /// <summary>
        /// Only the listener and the event subscription are set up here; InfoFileExist and
        /// AssociatedModel stay at their defaults.
        /// </summary>
        public SelectableFieldContextDataObject(
            string name,
            DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // need to connect to the existing RomBuilder, so that when the info file
            // is changed or deleted, the current job is affected, thus causing DX grid to clear up
            ConnectToInfoFileListener(CurrentContext.AsWriteContext);

            // need to let SelectableFieldContext listen to the events coming from SelectableField
            // if a SelectableField is modified, we need to adjusted the model state
            EventManager.FrameworkInstance.Subscribe(this, new StandardDataEventFilter("SelectableField", null, null));
        }

        /// <summary>
        /// Order matters: the listener starts before InfoFileExist is read, so a file created in
        /// between still raises a Created callback.
        /// </summary>
        public SelectableFieldContextDataObject(
            string name,
            DataObjectContainer owningContainer,
            IFullContext context,
            ModelDataObject associatedModel)
            : base(name, owningContainer)
        {
            // need to connect to the existing RomBuilder, so that when the info file
            // is changed or deleted, the current job is affected, thus causing DX grid to clear up
            ConnectToInfoFileListener(context);

            // make sure InfoFileExist reflects whether the info file is associated with
            // this SelectableFieldContext, not some other meta model...
            InitInfoFileExist(context);

            // Passing false means no container write lock is taken here, so the caller must
            // already hold one.
            ManageSelectableField(context, owningContainer, false);

            // Assigned after the listener starts, so a file event arriving before this line would
            // find AssociatedModel still null.
            AssociatedModel = associatedModel;

            // need to let SelectableFieldContext listen to the events coming from SelectableField
            // if a SelectableField is modified, we need to adjusted the model state
            EventManager.FrameworkInstance.Subscribe(this, new StandardDataEventFilter("SelectableField", null, null));
        }

        #region IDisposable Members       
		public override int Version => 1;

		/// <summary>
		/// Releases all resources used by this <see cref="T:System.Object"></see>.
		/// </summary>
		public void Dispose()
        {
            // Must run before the object is dropped, otherwise the monitor keeps a reference to
            // this handler and keeps firing.
            DisconnectFromInfoFileListener();

            EventManager.FrameworkInstance.Unsubscribe(this);
        }
        #endregion

        /// <summary>
        /// Created clears the missing-file reason and marks the model out of sync; Changed only
        /// marks it out of sync; Deleted sets the missing-file reason without touching
        /// synchronization. Other change types only reach the final property signal.
        /// </summary>
        private void ActionOnInfoFileChanged(object sender, FileSystemChangedEventArgs args)
        {
            if (WatcherChangeTypes.Created == args.ChangedType)
            {
                InfoFileExist = true;

                AssociatedModel.State.CheckCannotRunReasons(
                    CannotRunReasons.DOE_InfoFileDoesNotExist,
                    InfoFileExist);

                AssociatedModel.State.Set(ModelStateDetails.IsNotSynchronizedWithInfoFile);
            }
            else if (WatcherChangeTypes.Changed == args.ChangedType)
            {
                AssociatedModel.State.Set(ModelStateDetails.IsNotSynchronizedWithInfoFile);
            }
            else if (WatcherChangeTypes.Deleted == args.ChangedType)
            {
                InfoFileExist = false;

                AssociatedModel.State.CheckCannotRunReasons(
                    CannotRunReasons.DOE_InfoFileDoesNotExist,
                    InfoFileExist);
            }

            // Runs for every change type, so the UI refreshes even when no state was altered.
            using (CurrentContext.Use(_callbackContext))
            {
                AssociatedModel.SignalPropertyChangesForState(_callbackContext);
            }
        }

        public void ConnectToInfoFileListener(IFullContext context)
        {
            // Makes the method safe to call repeatedly, which RestartInfoFileListener relies on.
            DisconnectFromInfoFileListener();

            string parentFolderPath = RomBuilderUtilities.GetInfoFilePath(context);
            string nameFileMonitored = RomBuilderUtilities.GetInfoFileName();

            // Created before the monitor starts so the first callback already has a context to
            // use.
            _callbackContext = context.CreateCallbackContext();

            _fsm = new FileSystemMonitor(
                WatcherChangeTypes.All,
                NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.CreationTime,
                parentFolderPath,
                nameFileMonitored);
            // The handler is attached before Start so no event raised at startup is lost.
            _fsm.FileSystemChanged += ActionOnInfoFileChanged;
            _fsm.Start();
        }

        public void DisconnectFromInfoFileListener()
        {
            if (null != _fsm)
            {
                _fsm.FileSystemChanged -= ActionOnInfoFileChanged;

                // Stop is skipped when the monitor never started.
                if (_fsm.IsStarted)
                    _fsm.Stop();
            }

            if (_callbackContext != null)
            {
                _callbackContext.Dispose();
                // Cleared so a second disconnect does not dispose the same context twice.
                _callbackContext = null;
            }
        }

        /// <summary>
        /// A null info file path counts as missing; any non-null path counts as present, without
        /// checking the disk.
        /// </summary>
        private void InitInfoFileExist(IFullContext context)
        {
            // if there is no indo file associated with this rom builder
            if (RomBuilderUtilities.GetInfoFile(context) == null)
			    InfoFileExist = false;
		    else 
			    InfoFileExist = true;
        }

        /// <summary>
        /// This method is used to restart the file monitor, mainly used to handle the scenario of
        /// project update
        /// </summary>
        /// <param name="context"></param>
        public void RestartInfoFileListener(IFullContext context)
        {
            // Same as a fresh connect, because connecting always tears down the previous monitor
            // first.
            ConnectToInfoFileListener(context);
        }

        public void Receive(IEvent eventInformation)
        {
            StandardDataEvent e = eventInformation as StandardDataEvent;
            if (null == e)
            {
                return;
            }

            // Events raised outside a command carry no context and are ignored.
            IFullContext context = (IFullContext)e.GetData("CommandContext");
            if (context == null)
                return;

            if (e.Name == "EntityModified")
            {
                // if the entity involves in the event is not a SelectableField, just break
                DataReference entityRef = (DataReference)e.GetData("Entity");
                if (null == entityRef)
                {
                    return;
                }

                if (entityRef.Type == "SelectableField")
                {
                    // TryBind results are used without null checks, so the bound field and its
                    // meta model are expected to exist.
                    SelectableFieldDataObject selectableField = context.Project.TryBind<SelectableFieldDataObject>(entityRef);
                    DataReference metaModelDataRef = Addin.GetMetaModelFromContainer(context, entityRef.Container);
                    ModelDataObject metaModel = context.Project.TryBind<ModelDataObject>(metaModelDataRef);

                    // If the modified field is itself enabled the scan is skipped; otherwise
                    // siblings are checked by name, since field names are unique within a
                    // container.
                    bool hasEnabledField = selectableField.Enabled;
                    // we will not have two fields with the same name in the same container
                    if (!hasEnabledField)
                    {
                        var siblings = metaModel.Container.GetDataObjectsByType("SelectableField");
                        foreach (var ds in siblings)
                        {
                            var sibling = ds as SelectableFieldDataObject;
                            // Skips the modified field itself, whose new Enabled value is already
                            // known.
                            if (selectableField.FieldName != sibling.FieldName)
                            {
                                if (sibling.Enabled)
                                {
                                    hasEnabledField = true;
                                    break;
                                }
                            }
                        }
                    }

					// With hasEnabledField false, no field in the container is enabled and the
					// model records that reason.
					metaModel.State.CheckCannotRunReasons(
						CannotRunReasons.NoSelectableFieldEnabled,
                        hasEnabledField);
                }
            }
        }

        public void ManageSelectableField(
            IFullContext context,
			DataObjectContainer owningContainer,
            bool lockContainer)
        {
            // A null value in a using statement is allowed and disposes nothing, so no lock is
            // taken when lockContainer is false.
            using (lockContainer == true ? context.ContainerWriteLock(owningContainer.ContainerReference) : null)
            {
                ManageSelectableField_NoLock(context, owningContainer);
            }           
        }

        /// <summary>
        /// The caller must hold the container write lock.
        /// </summary>
        public void ManageSelectableField_NoLock(
            IFullContext context,
			DataObjectContainer owningContainer)
        {
            string infoFile = RomBuilderUtilities.GetInfoFile(context);
			var selectableFieldManager = new SelectableFieldManager(infoFile);
			selectableFieldManager.CreateSelectableFields(owningContainer);
        }

        /// <summary>
        /// This method is to refresh the state based on info file existence and its associated meta model.
        /// </summary>
        /// <param name="context"></param>
        public void UpdateStateDueToInfoFileExistence(IFullContext context)
        {
            // Check info file existence
            InitInfoFileExist(context);

            // Re-reads existence from the context rather than trusting the last file event, for
            // example after a project update.
            AssociatedModel.State.CheckCannotRunReasons(
                CannotRunReasons.DOE_InfoFileDoesNotExist,
                InfoFileExist);
        }
    }

	/// <summary>
	/// Provide necessary information for constructing a selectablefield
	/// </summary>
	[TypeSpec]
	public class FieldInformation
    {
		/// <summary>
		/// The field names and their [Spec] attributes are part of the persisted type, so renaming
		/// them changes stored data.
		/// </summary>
		[Spec]
        public List<string> _componentNames;
		[Spec]
        public string _fieldName;
		[Spec]
        public int _order;

        public FieldInformation()
        {
            // -1 marks an unset order; 0 is scalar and 1 covers multi-component fields.
            _order = -1; // not-defined
            _fieldName = null;
            _componentNames = null;
        }

        public FieldInformation(string fieldName)
        {
            _order = 0; // scalar
            _fieldName = fieldName;
            // A scalar lists itself as its only component, so component lists are never empty for
            // scalars.
            _componentNames = new List<string> {fieldName};
        }

        public FieldInformation(string fieldName, List<string> componentName)
        {
            _order = 1; // can be vector, tensor, symmetric tensor 
            _fieldName = fieldName;
            // The list is stored by reference, so later changes made by the caller show up here.
            _componentNames = componentName;
        }

        public string GetFieldName()
        {
            return _fieldName;
        }
    }
}
