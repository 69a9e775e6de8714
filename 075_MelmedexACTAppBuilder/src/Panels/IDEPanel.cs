/*
 * Hosts the app builder IDE: a tab view switching among an editor manager, an XML builder page and
 * a resource manager, a breadcrumb of nested entities, a toolbar and a context menu. The
 * breadcrumb drives the rest: position 0 holds the root entity and position 1 the extension
 * entity, and each change of its current entity updates the toolbar, picks an editor for the
 * entity and sets the current project. One save dialog serves two routes, closing the container
 * (_wantQuit) and navigating back to the root (_wantedIndex), and OnNotSavedButtonClicked
 * completes whichever is pending. Warnings and errors from the log become throttled notifications.
 */
using System;
using System.Linq;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.DeveloperPage;
using Melmedex.ACT.AppBuilder.Editors;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Panels.Layouts;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Panels;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.AppBuilder.Panels
{
    [UIComponent]
    public class IDEPanel : PanelComponentRenderer, IDisposable
    {
        /// <summary>
        /// Both timestamps start at construction, so warnings or errors logged in the first five
        /// seconds raise no notification.
        /// </summary>
        private DateTime _lastWarning = DateTime.Now;
        private DateTime _lastError = DateTime.Now;

        /// <summary>
        /// Kind of asynchornous target, set this to the index you want to go when you cancel the close dialog.
        /// </summary>
        private int _wantedIndex = -1;

        /// <summary>
        /// Read throughout Initialize, so it must be assigned before Initialize runs.
        /// </summary>
        public IDEApp          IDEApp          { get;            set; }
        public IDEMoreMenu     IDEMoreMenu     { get; private set; }

        private TabsComponent _mainView;

        /// <summary>
        /// Edit the class of the main entity (extension)
        /// </summary>
        private IDEEditorManagerPanel _editorManagerPanel;
        private IDEXmlBuilderPanel    _xmlBuilderPanel;
        private IDEEditorManagerPanel _resourceEditorManager;
        private IDEToolbar            _toolbar;
        private IDEBreadCrumb         _breadCrumb;
        private OkCancelDialog        _notSavedDialog;
        private bool                  _wantQuit;

        /// <summary>
        /// The layout is set here because Initialize casts LayoutObject to IDEGeneralLayout and
        /// reads its parts.
        /// </summary>
        public IDEPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition, Component component) : base(container, parent, layoutDefinition, definition, component)
        {
            var layout = new IDEGeneralLayout();
            
            SetLayout(layout);
        }

        public override void Initialize()
        {
            var layout = (IDEGeneralLayout)LayoutObject;

            // Base Initialize
            base.Initialize();

            // Set components
            _mainView                       = layout.MainView;
            // Tab buttons are hidden; tabs are switched in code by the Show methods below.
            _mainView.GetButtonsComponent().Hide();
            _editorManagerPanel     = _mainView.AddTab<IDEEditorManagerPanel>("editorManager");
            _xmlBuilderPanel        = _mainView.AddTab<IDEXmlBuilderPanel>("devPage");
            _resourceEditorManager  = _mainView.AddTab<IDEEditorManagerPanel>("ressourceManager");

            _breadCrumb = layout.BreadCrumb;

            // Edition of the structure tree (CAREFUL never modify)
            _breadCrumb.PathButtonClicking  += PathButtonClicking;
            _breadCrumb.CurrentEntityChanged += OnCurrentEntityChanged;

            // Edition of the breadcrumb tools area
            var toolbar = layout.ActionsLeft;
            toolbar.Alignment = ComponentListAlignment.Left;
            toolbar.AddClassName("ideToolbar");

            var toolbarRight = layout.ActionsRight;
            toolbarRight.Alignment = ComponentListAlignment.Right;
            toolbarRight.AddClassName("ideToolbar");

            // Built before the two calls below, which forward to the toolbar and would fail
            // without it.
            _toolbar = new IDEToolbar(this, _container.Renderer.ApplicationContext.Manager, toolbar, toolbarRight);

            // Puts the toolbar and the current project into the "no entity" state until the
            // breadcrumb selects one.
            OnSelectingEntity(null);
            OnSelectedEntity(null);

            IDEMoreMenu = AddIndependantComponent<IDEMoreMenu>("ideContextMenu");

            // Connection events from IDEApp become info notifications naming the client's product.
            IDEApp.Connections.ClientAdded += (e, a) => IDEApp.Notify(TypeNotification.Info, $"New connection with produt '{a.Client.Product}' received", true);
            IDEApp.Connections.ClientRemoved += (e, a) => IDEApp.Notify(TypeNotification.Info, $"Connection with product '{a.Client.Product}' lost", true);

            /// Not saved dialog
            _notSavedDialog = CreateOKCancelDialog("SaveDialog", "Save Project", 400);
            _notSavedDialog.AddButton("save", "Save");
            _notSavedDialog.AddButton("nosave", "Do not save");
            _notSavedDialog.AddButton("cancel", "Cancel");
            _notSavedDialog.AutomaticClose = true;
            _notSavedDialog.Dialog.Resizable = false;
            _notSavedDialog.SetCallback(OnNotSavedButtonClicked);
          
            // On close: if nothing is modified, or a quit was already confirmed (_wantQuit), the
            // close goes through; otherwise it is interrupted, _wantQuit is set and the save
            // dialog is shown. When "Do not save" or a successful save then calls Close again,
            // _wantQuit is still true, so this handler lets it pass.
            if (Container is ICloseAttachable closeAttachable)
            {
                closeAttachable.Closing += (s, e) =>
                {
                    if (ExtensionEntity == null || !ExtensionEntity.IsModified || _wantQuit)
                    {
                        e.InteruptClose = false;
                        return;
                    }

                    e.InteruptClose = true;
                    _wantQuit = true;

                    ((UIRenderer)Container.Renderer).UICallDelegate(_notSavedDialog.Show);
                };
            }

            /// Dialog button alignment
            _notSavedDialog.Dialog.GetFirstComponentOfType<ButtonsComponentRenderer>().ComponentWebObject.TopAttachment = "Image";

            // Log messages arrive through OnNewMessagePosted, which rate-limits them.
            Log.NewMessagePosted += OnNewMessagePosted;

            ((UIContainer)Container).OnKeyDown += (s, k) =>
            {
                var appContext = ((UIRenderer)Container.Renderer).ApplicationContext;
                if (k.KeyCode == 117) // If press key F6
                {
                    appContext.ApplicationAPI.UICallDelegate(() =>
                    {
                        UILauncher.OpenConsole(Container.Renderer, appContext, null);
                    });
                }
            };
        }

        /// <summary>
        /// Warnings and errors each keep their own timer, and the timer only moves when a
        /// notification is sent. Example: a warning at t=0 notifies, one at t=3s is dropped (3 &lt;
        /// 5) and one at t=6s notifies, since 6s have passed since t=0. Ok messages are ignored.
        /// </summary>
        private void OnNewMessagePosted(object sender, NewMessageEventArgs args)
        {
            var type = args.LogStatus;
            switch (type)
            {
                case LogStatus.Ok: return;
                case LogStatus.Warning:
                    {
                        var now = DateTime.Now;
                        var timespan = now - _lastWarning;
                        if (timespan.TotalSeconds < 5) return;
                        _lastWarning = now;
                        IDEApp.Notify(TypeNotification.Warning, $"New warning. See logs for more info.", false);
                        break;
                    }
                case LogStatus.Error:
                {
                    var now = DateTime.Now;
                    var timespan = now - _lastError;
                    if (timespan.TotalSeconds < 5) return;
                    _lastError = now;
                    IDEApp.Notify(TypeNotification.Error, $"New error. See logs for more info.", false);
                    break;
                }
            }
        }

        /// <summary>
        /// Only navigation to the root entity while the extension has unsaved changes is
        /// intercepted: the target index is stored, the click is cancelled and the save dialog
        /// decides later whether GoToIndex runs.
        /// </summary>
        private void PathButtonClicking(object sender, PathButtonClickingEventArgs e)
        {
            if (!(e.Entity is IDERootEntity) || ExtensionEntity == null || !ExtensionEntity.IsModified) return;

            _wantedIndex = e.Index;
            _notSavedDialog.Show();
            e.Cancel = true;
        }

        /// <summary>
        /// Order matters: the toolbar is told first, then the editor is replaced, then the project
        /// and save message are updated.
        /// </summary>
        private void OnCurrentEntityChanged(object sender, EventArgs e)
        {
            IDEEntity entity = _breadCrumb.CurrentEntity;
            OnSelectingEntity(entity);
            SetEditorManagerEntity(entity);
            OnSelectedEntity(entity);
        }

        /// <summary>
        /// Returns false both when there is nothing to save and when saving throws; the exception
        /// is only logged, and the success notification is shown only after Save returns.
        /// </summary>
        public bool SaveCurrentExtension()
        {
            if (ExtensionEntity == null || !ExtensionEntity.IsModified) return false;
            CurrentEditor.BeforeReloadExtension();

            try
            {
                ExtensionEntity.Save();
                IDEApp.Notify(TypeNotification.Success, $"Saved", true);

            }
            catch (Exception e)
            {
                Log.WriteError(e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// "cancel" only clears the pending request. "save" goes on to the quit or navigation step
        /// only if nothing needed saving or the save worked, and a failed save drops the request.
        /// Any other button, such as "nosave", goes straight to that step.
        /// </summary>
        private void OnNotSavedButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs e)
        {

            switch (e.ButtonName)
            {
                case "cancel":
                    {
                        break; // Just nothing
                    }
                case "save":
                    {
                        if (ExtensionEntity != null && ExtensionEntity.IsModified && !SaveCurrentExtension())
                            break;
                        goto default; // Fall down. We just refresh the editor
                    }
                default: // "no save" case. Just want to quit
                    {
                        // Quitting wins over a pending navigation; the return skips the reset
                        // below, so _wantQuit stays true and the close passes the Closing check.
                        if (_wantQuit)
                        {
                            ((ICloseAttachable)sender.Container).Close();
                            return;
                        }

                        if (_wantedIndex >= 0)
                        {
                            _breadCrumb.GoToIndex(_wantedIndex);
                        }
                        else
                        {
                            Log.WriteWarning("No action introduce the no save warning?");
                        }

                        break;
                    }
            }

            // Both requests are cleared so that the next close or navigation asks again.
            _wantedIndex = -1;
            _wantQuit = false;
        }

        /// <summary>
        /// Function call when the current project is closed/destroyed
        /// </summary>
        public void Dispose()
        {
        }

        public bool DeveloperPageIsShown()
        {
            return _xmlBuilderPanel.IsVisible;
        }

        public bool ResourceManagerIsShown()
        {
            return _resourceEditorManager.IsVisible;
        }

        /// <summary>
        /// Refresh is locked for the whole switch, and the breadcrumb is hidden while the XML
        /// builder is shown. Non-public items are hidden unless the AdvancedXmlBuilder preference
        /// is on.
        /// </summary>
        public void ShowXmlBuilder(IDEEntity entity)
        {
            using (new ComponentRefreshLocker(this))
            { 
                _xmlBuilderPanel.IgnoreNonPublic = !IDEApp.Preferences.AdvancedXmlBuilder;
                _xmlBuilderPanel.SetEntity(entity);
                _xmlBuilderPanel.Show();
                _breadCrumb.Hide();
            }
        }

        /// <summary>
        /// The resource editor wraps whichever editor the main editor manager currently shows.
        /// </summary>
        public void ShowResourceManager()
        {
            using (new ComponentRefreshLocker(this))
            {
                _resourceEditorManager.SetEditor<ResourcesEditor>(new ResourcesEntity(_editorManagerPanel.GetCurrentEditor()));
                _resourceEditorManager.Show();
                _breadCrumb.Hide();
            }
        }

        /// <summary>
        /// Rebuilds the editor for the breadcrumb's current entity before showing it again with the
        /// breadcrumb.
        /// </summary>
        public void ShowAppBuilderView()
        {
            using (new ComponentRefreshLocker(this))
            {
                ResetEditor();
                _editorManagerPanel.Show();
                _breadCrumb.Show();
            }
        }

        /// <summary>
        /// The Modified handler is taken off the previous root before being added to the new one,
        /// so only the current root reports changes to the toolbar.
        /// </summary>
        public void SetRootEntity(IDERootEntity entity)
        {
            var oldEntity = (IDERootEntity)_breadCrumb.GetEntity(0);
            if (oldEntity != null)
            {
                oldEntity.Modified -= OnEntityModified;
            }
            entity.Modified += OnEntityModified;
            _breadCrumb.SetRootEntity(entity);
        }

        private void OnEntityModified(object sender, EntityEventArgs entityEvent)
        {
            _toolbar.OnModifyEntity(entityEvent.Entity);
        }

        private void OnSelectingEntity(IDEEntity entity)
        {
            _toolbar.OnSelectingEntity(entity);
        }

        /// <summary>
        /// When no extension is above the entity, the dialog keeps its previous message, but the
        /// current project is cleared.
        /// </summary>
        private void OnSelectedEntity(IDEEntity entity)
        {
            var xtensionEntity = entity?.GetParentOfType<ExtensionEntity>();
            if (xtensionEntity != null)
            {
                _notSavedDialog.SetMessage($"Save changes to {xtensionEntity.Name}?");
            }

            if (xtensionEntity != null)
            {
                IDEApp.CurrentProject = xtensionEntity.ProjectFile;
            }
            else
            {
                IDEApp.CurrentProject = null;
            }
        }

        public IIDEEditor CurrentEditor { get; private set; }

        /// <summary>
        /// With no registered editor, info is null and null is passed to SetEditor; with more than
        /// one, an exception is thrown.
        /// </summary>
        private void SetEditorManagerEntity(IDEEntity entity)
        {
            // Get editor info
            var edtInfo = IDEEditorsInfos.GetEditorsForEntity(entity.GetType());
            if(edtInfo.Count() > 1)
            {
                throw new Exception("Multiple editor are not handled correctly");
            }
            EditorInfo info = edtInfo.FirstOrDefault();

            // Set the editor
            CurrentEditor = _editorManagerPanel.SetEditor(info, entity);
        }

        /// <summary>
        /// Go to a new entity. This is a public API function.
        /// </summary>
        /// <param name="entity">The entity created (by a function for example)</param>
        public void GoToNewEntity(IDEEntity entity)
        {
            // Returns silently when the entity type has no editor or the entity is already
            // current; an invalid entity throws with its validation message instead of being
            // added.
            if (!IDEEditorsInfos.HasEditor(entity.GetType()))
                return; // No editor. Nothing will happend

            // Check if we are already on this entity
            if (_breadCrumb.CurrentEntity == entity)
                return; // Nothing to do

            string invalidMessage;
            if (!entity.IsValid(out invalidMessage))
            {
                throw new Exception(invalidMessage);
            }
            _breadCrumb.AddEntity(entity);
        }

        /// <summary>
        /// Reset the editor, but not the structure.
        /// This reset the 'CurrentEditor' on the top of the stack.
        /// </summary>
        public void ResetEditor()
        {
            // Check if the developer page is showing.
            if (_xmlBuilderPanel.IsVisible)
            {
                ShowXmlBuilder(_breadCrumb.CurrentEntity);
            }
            else
            {
                SetEditorManagerEntity(_breadCrumb.CurrentEntity);
            }
        }

        public IDERootEntity       RootEntity       => _breadCrumb.RootEntity;
        /// <summary>
        /// A direct cast, so anything at position 1 that is not an ExtensionEntity throws.
        /// </summary>
        public ExtensionEntity     ExtensionEntity  => (ExtensionEntity)_breadCrumb.GetEntity(1);

        public void GoToRoot()
        {
            _breadCrumb.GoToIndex(0);
        }
    }

    /// <summary>
    /// Wraps the developer page for one IDE entity: SetEntity loads the entity's XML tag, its
    /// extension's code information and the resource paths, and edits made on the page are reported
    /// back to the entity.
    /// </summary>
    [UIComponent]
    class IDEXmlBuilderPanel : Melmedex.ACT.AppBuilder.DeveloperPage.CoreDeveloperPagePanel, IDisposable
    {
        private const string Class     = @"ideXmlBuilderPanel";

        // Filters
        public static IFilter FilterAll = new Filter(Class, Filter.Prefix.Class);
        
        private IDEEntity  _entity;
        
        /// <summary>
        /// Needed
        /// </summary>
        public IDEXmlBuilderPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition, Component component) : base(container, parent, layoutDefinition, definition, component) {
            var layout = new XmlBuilderLayout();

            SetLayout(layout);
        }

        /// <summary>
        /// Standard dispose
        /// </summary>
        public void Dispose()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            AddClassName(Class);
            // Clears the background of the properties grid inside the attributes panel.
            GetFirstComponentOfType<XmlDataModelAttributesPropertiesPanel>().GetFirstComponentOfType<PropertiesComponentRenderer>().AddCSSProperty("background-color", "transparent");
        }

        /// <summary>
        /// Relies on SetEntity having set _entity before any edit is made.
        /// </summary>
        protected override void OnModified()
        {
            base.OnModified();

            _entity.NotifyChange();
        }

        /// <summary>
        /// Set the entity to handle
        /// </summary>
        public void SetEntity(IDEEntity entity)
        {
            _entity = entity;

            // Set the current tag
            var tag = entity.GetComponent<CXmlTag>().Tag;

            // Get the extension
            var extensionEntity = entity.GetParentOfType<ExtensionEntity>();
            // The entity must sit under an ExtensionEntity, because the code information and
            // resources come from it.
            if (extensionEntity == null) throw new ArgumentException("No parent of type ExtensionEntity");

            // Set the code information
            var info = extensionEntity.CodeModifier;

            // Get the root folder
            var rsc = extensionEntity.ProjectFile.ResourcesFolder;

            // Get relatives names
            var resourceNames = rsc.GetAllFilesRecursively().Select(f=>f.GetRelativePath(rsc, '/'));

            // Set the tag
            SetTag(tag, info, resourceNames.ToArray());
        }
    }
}
