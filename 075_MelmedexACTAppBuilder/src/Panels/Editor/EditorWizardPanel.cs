/*
 * Shows a wizard's steps as a horizontal, scrollable row of buttons and ties the selected step to
 * two editor areas, one for its properties and one for its callbacks. The base panel drives the
 * row through AddEntityComponent, RemoveEntityComponent, ClearEntities and InitEntities as step
 * entities come and go. Each button is kept in a dictionary keyed by its step, so selection can
 * switch the button's Used highlight. SelectStep swaps the highlight and both editors together
 * inside SuspendRefresh and AllowRefresh. InitEntities restores the selection by name once the
 * entities are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.AppBuilder.Editors;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Panels.Layouts;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.AppBuilder.Panels.Editor
{
    /// <summary>
    /// Panel to manage wizard steps
    /// </summary>
    [UIComponent]
    internal class EditorWizardPanel : EditorPanel
    {
        #region Constructors

        /// <summary>
        /// default  constructor with IDE parameters
        /// </summary>
        public EditorWizardPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // Initialize casts LayoutObject to EditorWizardLayout, so the layout has to be set
            // here first.
            SetLayout(new EditorWizardLayout());
        }

        #endregion

        #region Fields

        public static string ClassName = "IDEWizardEditor";
        private ComponentListComponentRenderer _stepsButtons;

        /// <summary>
        /// SelectStep and RemoveEntityComponent read this with the indexer, so a step with no entry
        /// here would throw KeyNotFoundException.
        /// </summary>
        private Dictionary<IDEEntity, ButtonComponentRenderer> _entityToComp = new Dictionary<IDEEntity, ButtonComponentRenderer>();
        private IDEEditorManagerPanel _propertiesEditor;
        private IDEEditorManagerPanel _callbacksEditor;

        /// <summary>
        /// The step shown in both editors, or null. It is compared by reference, so an equal but
        /// newly created entity does not count as selected.
        /// </summary>
        private StepEntity _selectedStep;
        /// <summary>
        /// Appended to each button name so that steps sharing a name still get distinct component
        /// names, for example "Step0" and "Step1". Only ClearEntities resets it.
        /// </summary>
        private int _buttonId;
        #endregion

        #region Initializations

        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // CSS Class
            AddClassName(ClassName);
            ToolsComponent.AddClassName("addStepButton");
            ToolsComponent.Alignment = ComponentListAlignment.Right;

            // Get Layout
            var layout = (EditorWizardLayout)LayoutObject;
            // SavedComponents
            _stepsButtons = layout.Steps;
            _stepsButtons.AddClassName("entities");
            _stepsButtons.Alignment = ComponentListAlignment.Full;
            _stepsButtons.SetOffset(10, 0);
            _propertiesEditor = layout.Properties;
            _callbacksEditor = layout.Callbacks;
            // string.Format with no arguments returns the text unchanged. The message is shown
            // while no step editor is loaded.
            _propertiesEditor.NoEditorMessage = string.Format("Select a step");
            _callbacksEditor.NoEditorMessage = string.Format("Select a step");

            // Scroll Buttons
            var scrollButton = layout.ScrollRight;
            // Both scroll buttons drive the same step row at speed 250. Forward picks the
            // direction: right scrolls forward and left scrolls back.
            scrollButton.SetTargetComp(_stepsButtons);
            scrollButton.Forward = true;
            scrollButton.SetSpeed(250);

            scrollButton = layout.ScrollLeft;
            scrollButton.SetTargetComp(_stepsButtons);
            scrollButton.Forward = false;
            scrollButton.SetSpeed(250);

            // Save on behalf of panel
            EntitiesComponent = _stepsButtons;

            // Help
            HelpButton = layout.HelpButton;
            HelpButton.SetSize(20, 20);
            HelpButton.SetImageSize(18, 18);
        }

        /// <summary>
        /// Set tool buttons behaviors
        /// </summary>
        /// <param name="button"></param>
        /// <param name="toolInfo"></param>
        /// <param name="firstTime"></param>
        protected override void InitToolBehavior(ButtonComponentRenderer button, IDEToolInfo toolInfo, bool firstTime)
        {
            // Tool buttons are fixed 50x50, which matches the 50 px height of the step buttons.
            button.TotalWidth = "100%";
            button.TotalHeight = "100%";
            button.WidthType = ComponentLengthType.Fixed;
            button.Width = 50;
            button.HeightType = ComponentLengthType.Fixed;
            button.Height = 50;
            button.MaxHeight = 50;
        }

        #endregion

        #region Selection

        /// <summary>
        /// Select Step
        /// </summary>
        /// <param name="stepEntity"></param>
        private void SelectStep(StepEntity stepEntity)
        {
            // Choosing the current step again does nothing, and neither does null when nothing is
            // selected, so repeated clicks don't rebuild the editors.
            if (stepEntity == _selectedStep)
            {
                return;
            }

            // Suspend
            SuspendRefresh();

            // Cancel old selection
            if (_selectedStep != null)
            {
                // The old button loses its highlight before the field is overwritten, because
                // afterwards the old step is no longer known.
                _entityToComp[_selectedStep].Used = false;
            }

            // Save step
            _selectedStep = stepEntity;

            // Activate new
            if (_selectedStep != null)
            {
                _entityToComp[_selectedStep].Used = true;
            }

            // Update editor
            if (stepEntity != null)
            {
                // The two editors get the step's sub-entities. A null selection resets them to the
                // "Select a step" message instead.
                _propertiesEditor.SetEditor<StepPropertiesEditor>(stepEntity.PropertiesEntity);
                _callbacksEditor.SetEditor<StepCallbacksEditor>(stepEntity.CallbacksEntity);
            }
            else
            {
                _propertiesEditor.Reset();
                _callbacksEditor.Reset();
            }

            // Allow refresh
            AllowRefresh();
        }

        #endregion

        #region Entities management

        /// <summary>
        /// Click on step component
        /// </summary>
        /// <param name="componentRenderer"></param>
        /// <param name="buttonClickedEventArgs"></param>
        private void OnStepClick(IComponentRenderer componentRenderer, ButtonClickedEventArgs buttonClickedEventArgs)
        {
            // Get entity
            var stepEntity = (StepEntity)componentRenderer.Tag;
            // The button's Tag is cast to StepEntity, so it must hold the step that the button
            // shows.
            SelectStep(stepEntity);
        }

        /// <summary>
        /// Event on right click on step
        /// </summary>
        /// <param name="componentRenderer"></param>
        /// <param name="buttonClickedEventArgs"></param>
        private void OnStepRightClick(IComponentRenderer componentRenderer, ButtonClickedEventArgs buttonClickedEventArgs)
        {
            // Get entity button
            var stepEntity = (StepEntity)componentRenderer.Tag;

            // The shared more menu is bound to this step and opened at the last mouse position,
            // anchored top-left.
            IDEPanel.IDEMoreMenu.SetEntity(IDEEditor, stepEntity);
            IDEPanel.IDEMoreMenu.SetPosition(Container.LastMouseX, Container.LastMouseY, DialogAlignement.TopLeft);
            IDEPanel.IDEMoreMenu.Show();
        }


        /// <summary>
        /// Add a new component when editor is filled with a new narray entity
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="init"></param>
        /// <returns></returns>
        protected override ComponentRenderer AddEntityComponent(IDEEntity entity, bool init)
        {
            // Get Entity
            var stepEntity = (StepEntity)entity;

            // Step XML tag
            var stepXML = stepEntity.Tag;
            // The button's position comes from the step's index in its parent Wizard's Steps, so
            // buttons follow XML order. For example, a step at index 1 of three lands between the
            // first and third buttons.
            var wizardXml = (Wizard)stepXML.XmlParent;
            var index = wizardXml.Steps.IndexOf(stepXML);

            // Create button
            var stepButton = _stepsButtons.AddComponent<ButtonComponentRenderer>(entity.Name + _buttonId, index);
            stepButton.Caption = stepEntity.Name;
            stepButton.FixSize = true;
            stepButton.AllowTextBreak = false;
            stepButton.TotalWidth = "100%";
            stepButton.TotalHeight = "100%";
            stepButton.Tooltip = entity.Name;
            stepButton.WidthType = ComponentLengthType.Fixed;
            stepButton.Width = 13;
            stepButton.MinWidth = 100;
            stepButton.MaxWidth = 250;
            stepButton.HeightType = ComponentLengthType.Fixed;
            stepButton.Height = 50;
            stepButton.MaxHeight = 50;

            // Add event
            stepButton.ButtonClicked += OnStepClick;
            stepButton.ButtonRightClicked += OnStepRightClick;

            // Name change event
            entity.NameChanged += (sender, args) =>
            {
                // The caption comes from the sender and the tooltip from the captured entity. Both
                // update on rename.
                stepButton.Caption = ((IDEEntity)sender).Name;
                stepButton.Tooltip = entity.Name;
            };

            // Increment button id
            _buttonId++;

            // Keep links
            _entityToComp.Add(stepEntity, stepButton);

            // Select new block step byt default
            if (!init || _selectedStep == null)
            {
                // This must run after the dictionary entry exists, since SelectStep reads it.
                // During init only the first step is selected, when nothing is selected yet. Later
                // additions always select the new step.
                SelectStep(stepEntity);
            }

            return stepButton;
        }

        /// <summary>
        /// Remove a component when a entity is unpluged
        /// </summary>
        /// <param name="entity"></param>
        protected override void RemoveEntityComponent(IDEEntity entity)
        {
            // Unselect if need
            if (_selectedStep == entity)
            {

                // Select an other step
                SelectStep((StepEntity)IDEEditor.Entities.FirstOrDefault());
            }

            // Remove comp
            _stepsButtons.RemoveComponent(_entityToComp[entity]);
            // The selection handoff above runs while this button is still mapped, so SelectStep
            // can still clear its highlight.
            _entityToComp.Remove(entity);
        }

        /// <summary>
        /// Clear all entities
        /// </summary>
        protected override void ClearEntities()
        {
            // _selectedStep is kept on purpose. InitEntities uses it afterwards to find the
            // matching step by name.
            _entityToComp.Clear();
            _buttonId = 0;
            _stepsButtons.ClearComponents();
        }

        /// <summary>
        /// Init entities
        /// </summary>
        protected override void InitEntities()
        {
            base.InitEntities();

            // Select after init (if selected step is not here, try to find it with same name. Useful after a save and reload.
            if (_selectedStep != null && !_entityToComp.ContainsKey(_selectedStep))
            {
                // The stored step is no longer a key, for example after a reload creates new
                // entity objects. A step with the same name is looked for, otherwise the editor's
                // first entity is used.
                var step = _entityToComp.Keys.Where(e => e is StepEntity).FirstOrDefault(e => e.Name == _selectedStep.Name) as StepEntity;
                // This is cleared first because SelectStep would otherwise index the dictionary
                // with the stale step and throw.
                _selectedStep = null;
                step = step ?? (StepEntity)IDEEditor.Entities.FirstOrDefault();
                if (step != null)
                {
                    SelectStep(step);
                }
                else
                {
                    // No step is left to show, so both editors fall back to the "Select a step"
                    // message.
                    _propertiesEditor.Reset();
                    _callbacksEditor.Reset();
                }
            }
        }

        #endregion
    }
}
