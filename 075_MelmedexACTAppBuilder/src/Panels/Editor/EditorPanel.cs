/*
 * Hosts the shared behaviour of an IDE editor panel: a toolbar of tool buttons, a list of entity
 * components, a dialog for tool properties and a help popup, all driven by the IIDEEditor given to
 * SetEditor. Initialize must run before SetEditor, because SetEditor fills the tools component and
 * help dialog that Initialize looks up or creates. A tool starts entity creation by a click, a
 * drag onto the entities component or the editor's CreateEntityStarted event. The entity is
 * created at once if the tool has no properties, and otherwise after the properties dialog is
 * confirmed. Editor events then add or remove entity components through the abstract members that
 * subclasses implement.
 */
namespace Melmedex.ACT.AppBuilder.Panels.Editor
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Melmedex.ACT.Core.UI.HTMLRenderer;
    using Melmedex.ACT.Core.UI;
    using Melmedex.ACT.Interfaces.UserInterface.Components;
    using Melmedex.Core.Locale;
    using Melmedex.ACT.Interfaces.UserInterface;
    using Melmedex.ACT.Core.XmlDataModel.UI;
    using Melmedex.ACT.AppBuilder.Panels.Layouts;
    using Melmedex.ACT.Core.UI.Panels;

    /// <summary>
    /// Base for concrete editor panels, which supply how entity components are added, removed and
    /// cleared.
    /// </summary>
    internal abstract class EditorPanel : PanelComponentRenderer
    {
        #region public members
        public IIDEEditor IDEEditor { get; private set; }

        public ComponentRenderer EntitiesComponent
        {
            get => _entitiesComponent;
            // Detaches the drop handler from any earlier component before attaching it to the new
            // one, so a replaced component no longer creates entities. The drop scope "tool" is
            // the same as the drag scope given to tool buttons.
            protected set
            {
                if (_entitiesComponent != null)
                {
                    _entitiesComponent.Dropped -= EntitiesOnDropped;
                }
                _entitiesComponent = value;
                _entitiesComponent.Droppable = true;
                _entitiesComponent.DropScope = "tool";
                _entitiesComponent.Dropped += EntitiesOnDropped;
            }
        }

        #endregion

        #region protected part

        /// <summary>
        /// Walks up the Parent chain from this panel to the first IDEPanel ancestor and keeps it
        /// for navigation and the shared context menu, so the panel must sit beneath an IDEPanel.
        /// Tool buttons default to 30 pixels.
        /// </summary>
        protected EditorPanel(UIContainer container, PanelComponentRenderer parent,
            LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition, Component component) : base(container, parent, layoutDefinition, definition, component)
        {
            ComponentRenderer currentParent = this;
            while (!(currentParent is IDEPanel))
            {
                currentParent = currentParent.Parent;
            }
            IDEPanel = (IDEPanel)currentParent;
            ToolImageSize = 30;
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Implementations may return null. Callers then skip tagging the component with its
        /// entity. The init flag is true during a full rebuild and false for a single added entity.
        /// </summary>
        protected abstract ComponentRenderer AddEntityComponent(IDEEntity entity, bool init);
        protected abstract void RemoveEntityComponent(IDEEntity entity);
        protected abstract void ClearEntities();
        #endregion

        /// <summary>
        /// Looked up as "tools" in Initialize and may be null, in which case UpdateTools does
        /// nothing.
        /// </summary>
        protected ComponentListComponentRenderer ToolsComponent;

        protected PropertiesOkCancelDialog CreateEntityDialog { get; private set; }

        private DialogComponentRenderer _helpDialog;

        private ButtonComponentRenderer _helpButton;

        private ComponentRenderer _entitiesComponent;
        /// <summary>
        /// Like EntitiesComponent, unhooks the click handler from the previous button so only the
        /// current button opens the help dialog, then styles the new one as a 32x32 button with a
        /// 20x20 image.
        /// </summary>
        protected ButtonComponentRenderer HelpButton
        {
            get => _helpButton;
            set
            {
                if(_helpButton != null)
                {
                    _helpButton.ButtonClicked -= OnHelpButtonClicked;
                }
                _helpButton = value;
                _helpButton.ButtonClicked += OnHelpButtonClicked;
                _helpButton.Image = "images/help.png";
                _helpButton.SetSize(32, 32);
                _helpButton.SetImageSize(20, 20);
                _helpButton.AddClassName("buttonBorderHover");
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            ToolsComponent = GetComponent<ComponentListComponentRenderer>("tools");
            if (ToolsComponent != null)
            {
                // A fixed-height list is treated as a horizontal toolbar, and any other height
                // type stacks the buttons vertically.
                if (ToolsComponent.HeightType == ComponentLengthType.Fixed)
                {
                    ToolsComponent.Alignment = ComponentListAlignment.Left;
                }
                else
                {
                    ToolsComponent.Alignment = ComponentListAlignment.Top;
                }
            }

            // Create entity dialog

            CreateEntityDialog = AddIndependantComponent<PropertiesOkCancelDialog>("createEntityDialog");

            CreateEntityDialog.Title = Message.Format("Create Entity");
            CreateEntityDialog.Width = 500;
            CreateEntityDialog.SetLayout(UIFactories.GetLayoutDefinitionByName("DefautlPropertiesOkCancelLayout"));
            CreateEntityDialog.Initialize();
            // The handlers read the tool data stored in Tag by UpdateCreateEntityDialog, so the
            // dialog must only be shown through StartCreateEntity.
            CreateEntityDialog.OnOk += (s, a) => CreateEntityDialogOnOk();
            CreateEntityDialog.OnCancel += (s, a) => CreateEntityDialogOnCancel();
            CreateEntityDialog.PropertiesComponent.OneLineDisplay = false;
            CreateEntityDialog.AutomaticHide = true;
            CreateEntityDialog.Resizable = false;

            _helpDialog = CreateDialog("helpDialog", "help", 500, 0);
            _helpDialog.SetLayout(new IDEHelpLayout());
            _helpDialog.Initialize();
            _helpDialog.HeightType = ComponentLengthType.FitToContent;

            _helpDialog.Modal = false;
            _helpDialog.CloseWhenClickOutside = true;
            _helpDialog.ShowHeader = false;
            _helpDialog.Resizable = false;
            // Marks the help button as in use while the popup is open and clears that mark when it
            // hides, including when it closes from a click outside.
            _helpDialog.OnShow += delegate (object sender, EventArgs args)
            {
                if (HelpButton != null)
                {
                    HelpButton.Used = true;
                }
            };
            _helpDialog.OnHide += delegate (object sender, EventArgs args)
            {
                if (HelpButton != null)
                {
                    HelpButton.Used = false;
                }
            };

            _helpDialog.GetComponent("title").AddClassName("noselect");
            _helpDialog.GetComponent("help").AddClassName("noselect");


            CreateEntityDialog.PropertiesComponent.ControlsHeight = 20;
            CreateEntityDialog.PropertiesComponent.OneLineDisplay = true;
        }

        void OnHelpButtonClicked(object sender, PositionDimensionButtonClickedEventArgs e)
        {
            // Places the popup's top-left corner just below the clicked button: a button at X 100,
            // Y 40 with Height 32 opens it at (100, 72).
            _helpDialog.SetPosition(e.X, e.Y + e.Height, DialogAlignement.TopLeft);
            _helpDialog.Show();
        }

        /// <summary>
        /// Rebinds the panel to a new editor: rebuilds the tools and entity list, refreshes the
        /// help content, and only then subscribes to the new editor's entity events.
        /// </summary>
        public virtual void SetEditor(IIDEEditor editor)
        {
            // De-register events if already linked to another IDEEditor
            if (IDEEditor != null)
            {
                IDEEditor.ExistingEntityAdded -= OnEntityAdded;
                IDEEditor.EntityModified -= OnEntityModified;
                IDEEditor.EntityDestroyed -= OnEntityRemoved;
                IDEEditor.CreateEntityStarted -= OnCreateEntityStarted;
            }

            IDEEditor = editor;

            UpdateTools();

            InitEntities();

            // Help info decides whether the help button is visible: null hides it, and otherwise
            // the title, tooltip and wrapped HTML content are copied in. The content is only
            // reassigned when it differs, which avoids needless re-rendering.
            EditorHelpInfo editorHelpInfo = editor.GetHelpInfo();
            if (HelpButton != null)
            {
                if (editorHelpInfo != null)
                {
                    HtmlComponentRenderer titleRenderer = _helpDialog.GetComponent<HtmlComponentRenderer>("title");
                    if (titleRenderer.Content == null || titleRenderer.Content != editorHelpInfo.Title)
                    {
                        titleRenderer.Content = editorHelpInfo.Title;
                    }
                    HelpButton.Tooltip = editorHelpInfo.Tooltip;
                    HtmlComponentRenderer contentRenderer = _helpDialog.GetComponent<HtmlComponentRenderer>("help");
                    string newContent = "<div class='helpContent'>" +
                                        editorHelpInfo.Content +
                                        "</div>";
                    if (contentRenderer.Content == null || contentRenderer.Content != newContent)
                    {
                        contentRenderer.Content = newContent;
                    }
                    HelpButton.Show();
                }
                else
                {
                    HelpButton.Hide();
                }
            }

            IDEEditor.ExistingEntityAdded += OnEntityAdded;
            IDEEditor.EntityModified += OnEntityModified;
            IDEEditor.EntityDestroyed += OnEntityRemoved;
            IDEEditor.CreateEntityStarted += OnCreateEntityStarted;
        }

        private void OnCreateEntityStarted(object sender, ToolInfoEventArgs e)
        {
            StartCreateEntity(e.ToolInfo);
        }

        public IIDEEditor GetEditor()
        {
            return IDEEditor;
        }

        private void UpdateCreateEntityDialog(IDEToolInfo toolInfo)
        {
            // Centers the dialog, which replaces any position set just before, and shows the
            // tool's properties for editing.
            CreateEntityDialog.SetPosition("center");

            IDEProperties toolInfoProperties = toolInfo.GetProperties();
            CreateEntityDialog.Properties = toolInfoProperties.Properties;

            // Data to retrieve in Ok or Cancel events
            CreateEntityDialog.Tag = new object[] {toolInfo, toolInfoProperties};
        }

        void CreateEntityDialogOnOk()
        {
            // The Tag array holds the tool info at index 0 and its properties at index 1, in the
            // order UpdateCreateEntityDialog writes them. The edited properties object is passed
            // to CreateEntity.
            object[] eventDatas = (object[])CreateEntityDialog.Tag;
            IDEToolInfo toolInfo = (IDEToolInfo)eventDatas[0];
            IDEProperties toolInfoProperties = (IDEProperties)eventDatas[1];
            IDEEditor.CreateEntity(toolInfo, toolInfoProperties);
        }

        void CreateEntityDialogOnCancel()
        {
            object[] eventDatas = (object[])CreateEntityDialog.Tag;
            IDEToolInfo toolInfo = (IDEToolInfo)eventDatas[0];
            IDEEditor.CancelCreateEntity(toolInfo);
        }

        /// <summary>
        /// Used as both button size and image size for tool buttons. A change only reaches the
        /// buttons on the next UpdateTools.
        /// </summary>
        public int ToolImageSize { get; set; }

        void UpdateTools()
        {
            if (ToolsComponent == null)
            {
                return;
            }
            // An editor with no visible tools hides the toolbar and leaves any old buttons in
            // place.
            List<IDEToolInfo> toolInfoList = IDEEditor.VisibleTools.ToList();
            if (!toolInfoList.Any())
            {
                ToolsComponent.Hide();
                return;
            }
            using (new ComponentRefreshLocker(this))
            {
                // The cast assumes every child of the tools list is a button, which holds because
                // only this method adds children.
                var buttonList = ToolsComponent.GetComponents().Cast<ButtonComponentRenderer>().ToList();

                // When the count is unchanged the existing buttons are reused in order and only
                // their data is updated. Their click lambda reads Tag at click time, so it picks
                // up the new tool info without being resubscribed.
                if (buttonList.Count == toolInfoList.Count)
                {
                    ToolsComponent.Show(false);
                    for (int i = 0; i < buttonList.Count(); i++)
                    {
                        ButtonComponentRenderer button = buttonList[i];
                        IDEToolInfo toolInfo = toolInfoList[i];
                        button.Image = toolInfo.Image;
                        button.Tag = toolInfo;
                        button.SetSize(ToolImageSize, ToolImageSize);
                        button.Tooltip = toolInfo.Tooltip;
                        InitToolBehavior(button, toolInfo, false);
                    }
                }
                else
                {
                    // Otherwise the buttons are rebuilt from scratch. The counter keeps IDs unique
                    // when tooltips repeat: two tools with tooltip "Text" get "Text__0" and
                    // "Text__1".
                    ToolsComponent.ClearComponents();
                    ToolsComponent.Show(false);
                    uint buttonId = 0;
                    foreach (var toolInfo in toolInfoList)
                    {
                        string tooltip = toolInfo.Tooltip;
                        string toolID = tooltip + "__" + (buttonId++);
                        ButtonComponentRenderer button = ToolsComponent.AddComponent<ButtonComponentRenderer>(toolID);
                        button.SetBasicDatas(null, toolInfo.Image, tooltip);
                        button.SetImageSize(ToolImageSize, ToolImageSize);
                        button.Tag = toolInfo;
                        button.SetSize(ToolImageSize, ToolImageSize);
                        button.AddClassName("buttonBorderHover");
                        InitToolBehavior(button, toolInfo, true);
                        button.ButtonClicked += (PositionDimensionButtonClickedEventHandler)((sender, args) =>
                        {
                            StartCreateEntity((IDEToolInfo)((ComponentRenderer)sender).Tag);
                        });
                    }
                    ToolsComponent.Refresh();
                }
            }
        }

        /// <summary>
        /// Drag setup and handler subscription happen only on first creation, so reused buttons do
        /// not collect duplicate DragStart/DragStop handlers. The drag data is refreshed every
        /// time, because drops read it back as IDEToolInfo.
        /// </summary>
        protected virtual void InitToolBehavior(ButtonComponentRenderer button, IDEToolInfo toolInfo, bool firstTime)
        {
            if (firstTime)
            {
                button.Draggable = true;
                button.DragScope = "tool";
                button.DragStart += ToolDragStart;
                button.DragStop += ToolDragStop;
            }
            button.SetDragDropData(toolInfo);
        }

        protected virtual void ToolDragStart(object sender, EventArgs e)
        {
        }

        protected virtual void ToolDragStop(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The tool's AutomaticSwitch flag is stored here and stays in effect for every later added
        /// entity until another creation starts.
        /// </summary>
        protected void StartCreateEntity(IDEToolInfo toolInfo)
        {
            AutomaticGoToTheNewEntity = toolInfo.AutomaticSwitch;

            // Tools without properties create the entity immediately with null properties. The
            // others open the properties dialog, which finishes through CreateEntityDialogOnOk or
            // CreateEntityDialogOnCancel.
            if (!toolInfo.HaveToolProperties())
            {
                IDEEditor.CreateEntity(toolInfo, null);
            }
            else
            {
                UpdateCreateEntityDialog(toolInfo);
                CreateEntityDialog.Title = toolInfo.Name;
                CreateEntityDialog.Show();
            }
        }

        protected void RefreshEntitiesComponent()
        {
            EntitiesComponent?.Refresh();
        }

        /// <summary>
        /// Clears and re-adds one component per editor entity, tagging each with its entity, then
        /// refreshes the entities component once at the end.
        /// </summary>
        protected virtual void InitEntities()
        {
            ClearEntities();
            foreach (IDEEntity entity in IDEEditor.Entities)
            {
                var component = AddEntityComponent(entity, true);
                if (component != null)
                {
                    component.Tag = entity;

                }
            }

            RefreshEntitiesComponent();
        }

        protected bool AutomaticGoToTheNewEntity { get; set; }

        private void OnEntityAdded(object sender, EntityEventArgs entityEventArgs)
        {
            IDEEntity entity = entityEventArgs.Entity;

            // When navigation was requested and an editor exists for the entity's type, the IDE
            // panel switches to that entity and no component is added to this panel's list.
            if (AutomaticGoToTheNewEntity && IDEEditorsInfos.HasEditor(entity.GetType()))
            {
                IDEPanel.GoToNewEntity(entity);
            }
            else
            {
                // Refresh is suspended around the add so the single change and the entities
                // refresh are not rendered separately.
                SuspendRefresh();
                var component = AddEntityComponent(entity, false);
                if (component != null)
                {
                    component.Tag = entity;

                }
                RefreshEntitiesComponent();
                AllowRefresh();
            }
        }

        protected virtual void OnEntityModified(object sender, EntityEventArgs e)
        {
        }

        private void OnEntityRemoved(object sender, EntityEventArgs entityEventArgs)
        {
            SuspendRefresh();
            RemoveEntityComponent(entityEventArgs.Entity);
            RefreshEntitiesComponent();
            AllowRefresh();
        }

        public void OpenIDEContextMenu(IDEEntity entity, int x, int y)
        {
            // The context menu is shared through the IDE panel. Refresh stays suspended while its
            // entity and position are set, so it renders once when shown.
            var menu = IDEPanel.IDEMoreMenu;
            menu.SuspendRefresh();

            menu.SetEntity(IDEEditor, entity);
            menu.SetPosition(x, y, DialogAlignement.TopLeft);
            menu.AllowRefresh();
            menu.Show(true);
        }

        protected virtual void EntitiesOnDropped(object sender, DroppedEventArgs droppedEventArgs)
        {
            // The drop data is the tool info set by InitToolBehavior. The drop position is given
            // to the dialog before StartCreateEntity, which decides whether the dialog is used at
            // all.
            IDEToolInfo toolInfo = (IDEToolInfo)droppedEventArgs.Data;
            CreateEntityDialog.SetPosition(droppedEventArgs.AbsoluteX, droppedEventArgs.AbsoluteY, DialogAlignement.Center);
            StartCreateEntity(toolInfo);
        }

        /// <summary>
        /// Set once in the constructor from the nearest IDEPanel ancestor.
        /// </summary>
        public IDEPanel IDEPanel { get; private set; }
    }
}
