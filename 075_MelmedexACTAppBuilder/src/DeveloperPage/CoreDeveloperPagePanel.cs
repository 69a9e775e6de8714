/*
 * Hosts the developer-page editor for an extension's XML data model: a tag tree, an
 * attributes/properties panel and a row of callback buttons. Initialize must run before SetTag,
 * because it fetches the child panels and subscribes to their events. SetTag binds everything to
 * the extension that owns the given tag, then routes the tree's selection into SetSelectedTag.
 * SetSelectedTag keeps the attributes panel, the callback editor dialog and the button visibility
 * in step with the selection. Tree and attribute edits set IsModified, which raises Modified; the
 * Edit, New and Delete buttons act on the selected tag as a CallbackBase and on the shared
 * ExtensionCodeModifier.
 */
using System;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.CallbackEditor;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Core.UI.Panels;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.AppBuilder.DeveloperPage
{
    /// <summary>
    /// Main panel of the XmlBuilder
    /// </summary>
    [UIComponent("coreDeveloperPagePanel")]
    class CoreDeveloperPagePanel : PanelComponentRenderer
    {
        private readonly ApplicationContext _context;
        private Core.XmlDataModel.Extension _extensionTag;

        private Tag _selectedTag;
        private ExtensionCodeModifier _functionsModifiers;

        public CoreDeveloperPagePanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, 
            Core.XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            _context = ((UIRenderer)Container.Renderer).ApplicationContext;
        }

        /// <summary>
        /// A class-prefixed style filter that matches this panel's UIComponent name.
        /// </summary>
        public static IFilter FilterAll = new Core.UI.Style.Filter("coreDeveloperPagePanel", Core.UI.Style.Filter.Prefix.Class);

        private XmlDataModelAttributesPropertiesPanel _attrPropPanel;
        private XmlDataModelTreePanel _tagsTreePanel;
        private ButtonsComponentRenderer _callbackButtonsComp;

        private OkCancelDialog _errorInDataModelDialog;



        /// <summary>
        /// Call back editor dialog
        /// </summary>
        private CallbackEditorDialog _callbackEditorDialog;

        /// <summary>
        /// Initialize the components in the panel.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // The child panels are found by type; tree selection drives SetSelectedTag, while
            // attribute edits and tree additions or deletions only mark the panel modified.
            _attrPropPanel = GetFirstComponentOfType<XmlDataModelAttributesPropertiesPanel>();
            _attrPropPanel.AttributeChanged += AttributeChanged;

            _tagsTreePanel = GetFirstComponentOfType<XmlDataModelTreePanel>();
            _tagsTreePanel.TagSelected += ((s, t) => SetSelectedTag(t));
            _tagsTreePanel.TagAdded += TagAdded;
            _tagsTreePanel.TagDeleted += TagDeleted;

            // The name "CallbackButtons" matches the component declared in XmlBuilderLayout; the
            // three button names are the strings OnCallbackButtonClicked compares against.
            _callbackButtonsComp = GetComponent<ButtonsComponentRenderer>("CallbackButtons");
            _callbackButtonsComp.AddButton("Edit", Message.Format("Edit"), ButtonPositionType.Center, true, false);
            _callbackButtonsComp.AddButton("New", Message.Format("New"), ButtonPositionType.Center, true, false);
            _callbackButtonsComp.AddButton("Delete", Message.Format("Delete"), ButtonPositionType.Center, true, false);
            _callbackButtonsComp.ButtonClicked += OnCallbackButtonClicked;


            _errorInDataModelDialog = new OkCancelDialog(this, "ErrorInDataModelDialog", Message.Format("Error In XML"), 300);
            _errorInDataModelDialog.SetOkButton("ok");
            // The error dialog has a single ok button, and any callback from it just hides the
            // dialog.
            _errorInDataModelDialog.SetCallback((sender, b) => _errorInDataModelDialog.Hide());

            _callbackEditorDialog = new CallbackEditorDialog(this);
        }

        #region Events and properties

        public event EventHandler Modified;
        private bool _isModified;

        /// <summary>
        /// Modified is raised only when true is assigned, and again on every such assignment;
        /// assigning false, as SetTag does, clears the flag silently.
        /// </summary>
        public bool IsModified
        {
            get { return _isModified; }
            set
            {
                _isModified = value;
                if (value)
                {
                    OnModified();
                }
            }
        }

        /// <summary>
        /// Raises the Modified event
        /// </summary>
        protected virtual void OnModified()
        {
            if (Modified != null) Modified(this, EventArgs.Empty);
        }


        #endregion

        #region Tags tree events

        /// <summary>
        /// Deleting the currently selected tag clears the selection, so the attributes panel and
        /// callback buttons stop pointing at the removed tag.
        /// </summary>
        private void TagDeleted(object stc, Tag tag)
        {
            IsModified = true;
            if (_selectedTag == tag)
            {
                SetSelectedTag(null);
            }
        }

        private void TagAdded(object stc, Tag tag)
        {
            IsModified = true;
        }

        private void SetSelectedTag(Tag tag)
        {
            _selectedTag = tag;
            _attrPropPanel.SetActiveTag(tag);
            UpdateCallbackButtonsVisibility();
        }

        /// <summary>
        /// Re-applies the current selection so the attributes panel and button state are rebuilt
        /// after the tag changed underneath them, for example after a callback function was
        /// deleted.
        /// </summary>
        public void UpdateAttributes()
        {
            SetSelectedTag(_selectedTag);
        }


        #endregion

        #region Attributes panel events & call back buttons

        private void AttributeChanged(object src)
        {
            IsModified = true;
        }

        /// <summary>
        /// Call back function button: when "Edit" button is clicked
        /// </summary>
        private void OnCbEditClick()
        {
            // Opens the editor in edit mode (Show(false)) only if the callback's function name is
            // among the extension's known functions; otherwise it behaves like New. The cast
            // relies on the selection being a CallbackBase, which holds while the buttons are
            // shown.
            string funcName = ((CallbackBase)_selectedTag).FunctionName;
            var allFunctions = _functionsModifiers.GetAllFunctionsNames();
            if (allFunctions.Any(f => f == funcName))
            {
                _callbackEditorDialog.Show(false);
            }
            else // no function for this callback, so create a new one
            {
                OnCbNewClick();
            }
        }

        /// <summary>
        /// Call back function button: when "New" button is clicked
        /// </summary>
        private void OnCbNewClick()
        {
            _callbackEditorDialog.Show(true);
        }

        /// <summary>
        /// Call back function button: when "Delete" button is clicked
        /// </summary>
        private void OnCbDeleteClick()
        {
            // An empty or null function name does nothing. Otherwise the function is removed from
            // its code file when one is found, and the name is replaced by null across the whole
            // extension tag, even if no code existed.
            string funcName = ((CallbackBase)_selectedTag).FunctionName;
            if (!string.IsNullOrEmpty(funcName))
            {
                FunctionCodeModifier funcMod = _functionsModifiers.GetFunction(funcName);
                if (funcMod != null)
                {
                    funcMod.File.RemoveFunction(funcName);
                }
                CallbackEditorUtils.ChangeAllFunctionNameWith(_extensionTag, funcName, null);

                IsModified = true;

                UpdateAttributes();
            }
        }


        /// <summary>
        /// Dispatches on the names registered in Initialize; any other button name is ignored.
        /// </summary>
        private void OnCallbackButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs e)
        {
            if (e.ButtonName == "Edit")
            {
                OnCbEditClick();
            }
            else if (e.ButtonName == "New")
            {
                OnCbNewClick();
            }
            else if (e.ButtonName == "Delete")
            {
                OnCbDeleteClick();
            }
        }


        #endregion

        #region Public methods

        /// <summary>
        /// Refresh is suspended while every panel is rebound and resumed at the end. The owning
        /// Extension is looked up from the tag's parents, and the modifier is handed to the
        /// attributes panel before any tag is selected. The selection is then read back from the
        /// tree, so the tree's choice wins over the argument.
        /// </summary>
        public void SetTag(Tag tag, ExtensionCodeModifier functionsModifiers, string[] resourceFilenames)
        {
            // Suspend Refresh
            this.SuspendRefresh();

            IsModified = false;
            _extensionTag = tag.GetParentOfType<Core.XmlDataModel.Extension>(true);
            _functionsModifiers = functionsModifiers;

            _tagsTreePanel.SetActiveExtension(_extensionTag);

            _attrPropPanel.SetFunctionModifier(_functionsModifiers);
            _attrPropPanel.SetResourceFilenames(resourceFilenames);
            _tagsTreePanel.SelectTag(tag);
            SetSelectedTag(_tagsTreePanel.SelectedTag);

            this.AllowRefresh();
        }

        #endregion

        #region Private methods & Properties
        public void UpdateCallbackButtonsVisibility()
        {
            CallbackBase callBack = _selectedTag as CallbackBase;
            if (callBack != null)
            {
                // The editor dialog is rebound on every callback selection, so Edit and New always
                // target the current callback and extension.
                _callbackEditorDialog.SetCallback(callBack, _functionsModifiers, _extensionTag);
                _callbackButtonsComp.Show();
            }
            else
            {
                _callbackButtonsComp.Hide();
            }
        }

        /// <summary>
        /// Pass-through to the attributes panel's setting.
        /// </summary>
        public bool IgnoreNonPublic
        {
            get { return _attrPropPanel.IgnoreNonPublic; }
            set { _attrPropPanel.IgnoreNonPublic = value; }
        }
        #endregion
    }
}
