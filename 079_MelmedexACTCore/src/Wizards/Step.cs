using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Melmedex.Utilities;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.Wizard;

namespace Melmedex.ACT.Core.Wizards
{
    [Serializable]
    public class Step : SimEntity
    {
        /// <summary>
        /// Raw XML of the data model, kept so the step can be serialized and rebuilt from it.
        /// </summary>
        private string _xml;

        /// <summary>
        /// Gets the user step
        /// </summary>
        public UserStep UserStep { get; private set; }

        /// <summary>
        /// Gets the wizard associated with this step
        /// </summary>
        public Wizard Wizard { get; private set; }

        /// <summary>
        /// Gets the step id
        /// </summary>
        public int StepId { get; private set; }

        /// <summary>
        /// Gets the step user interface
        /// </summary>
        public StepUserInterface UserInterface
        {
            get
            {
                // Created lazily on first access; not serialized, so it is rebuilt after
                // deserialization.
                if (_userInterface == null)
                {
                    _userInterface = new StepUserInterface(this);
                }

                return _userInterface;
            }
        }

        public XmlDataModel.Step DataModel { get; private set; }

        [DataModelCallbackMap("Refresh")]
        public ActionCallback<IWizardStep> Refresh;

        [DataModelCallbackMap("Update")]
        public ActionCallback<IWizardStep> Update;

        [DataModelCallbackMap("Reset")]
        public ActionCallback<IWizardStep> Reset;

        [DataModelCallbackMap("Create")]
        public ActionCallback<IWizardStep> Create;

        [DataModelAttributeMap("Context")]
        public string ContextName { get; internal set; }

        [DataModelAttributeMap("Enabled")]
        public bool Enabled { get; internal set; }

        [DataModelAttributeMap("HelpFile")]
        public string HelpFile { get; set; }

        [DataModelAttributeMap("Description")]
        public string Description { get; internal set; }

        protected string _layout = null;

        /// <summary>
        /// Gets the layout.
        /// If not set it returns the layout of the parent Wizard.
        /// If not set it returns the DefaultWizardLayout.
        /// </summary>
        [DataModelAttributeMap("Layout")]
        public string Layout
        {
            get
            {
                string layout = _layout;
                // Falls back from this step's layout to the wizard's, then to the default name;
                // blank counts as unset.
                if (string.IsNullOrWhiteSpace(layout))
                {
                    layout = Wizard.Layout;
                    if (string.IsNullOrWhiteSpace(layout))
                    {
                        layout = "DefaultWizardLayout";
                    }
                }

                return layout;
            }
            internal set
            {
                _layout = value;
            }
        }

        /// <summary>
        /// Default constructor for a new step
        /// </summary>
        /// <param name="wizard"></param>
        /// <param name="stepId"></param>
        /// <param name="manager"></param>
        public Step(Wizard wizard, int stepId, SimDataManager manager)
            : base(manager)
        {
            Wizard = wizard;
            StepId = stepId;
            UserStep = new UserStep(this);
        }

        public override void ReadDataModel(XmlDataModel.SimEntity dataModel)
        {
            _xml = dataModel.Xml;
            DataModel = (XmlDataModel.Step)dataModel;
            base.ReadDataModel(dataModel);
        }

        internal void ReadDataModelFromXml(Step oldStep)
        {
            // Rebuilds this step's data model by parsing the XML held by the other step.
            XmlDataModel.Step dm = XmlReaders.ReadXml<XmlDataModel.Step>(oldStep._xml);
            ReadDataModel(dm);
        }

        internal void InitAfterLoad(Wizard wizard)
        {
            // for deserialization purposes
            Wizard = wizard;
            // Wizard and UserStep are not serialized and must be restored here before the base
            // initialisation.
            UserStep = new UserStep(this);
            InitAfterLoad(wizard.Extension.SimulationDataManager);
        }

        /// <summary>
        /// Copies the passed entity into this entity
        /// </summary>
        /// <param name="other">The entity to copy from</param>
        /// <param name="callMigrate">Set to true to call Migrate methods on the copied entity</param>
        /// <param name="restorePropertyIds">Set to true to override the property Ids of the copied object</param>
        public override void CopyFrom(SimEntity other, bool callMigrate, bool restorePropertyIds)
        {
            base.CopyFrom(other, callMigrate, restorePropertyIds);

            // Assumes the other entity is a Step; any other type leaves step null and the next
            // line throws.
            var step = other as Step;

            SystemName = step.SystemName;
            ComponentName = step.ComponentName;
            Enabled = step.Enabled;
        }

        #region Serialization

        protected Step(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            StepId = info.GetInt32("StepId");
            SystemName = info.GetString("SystemName");
            ComponentName = info.GetString("ComponentName");
            _xml = info.GetString("Xml");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("StepId", StepId);
            info.AddValue("SystemName", SystemName);
            info.AddValue("ComponentName", ComponentName);
            info.AddValue("Xml", _xml);
        }

        #endregion

        private StepUserInterface _userInterface;

        public string SystemName { get; set; }
        public string ComponentName { get; set; }

        /// <summary>
        /// Gets the next step.
        /// This does not guarantee that it is enabled.
        /// </summary>
        public Step NextStep
        {
            get
            {
                // StepId is one-based, so the step id as an index already points at the next step;
                // the last step gets null.
                int index = StepId;
                if (index >= Wizard.Steps.Count)
                {
                    return null;
                }

                return Wizard.Steps[index];
            }
        }

        /// <summary>
        /// Gets the previous Step.
        /// This does not guarantee that it is enabled.
        /// </summary>
        public Step PreviousStep
        {
            get
            {
                // The previous step has id StepId - 1 and sits at index StepId - 2; the first step
                // gets null.
                int index = StepId - 1;
                if (index < 1)
                {
                    return null;
                }

                return Wizard.Steps[index - 1];
            }
        }

        /// <summary>
        /// Gets the next enabled Step.
        /// </summary>
        public Step NextEnabledStep
        {
            get
            {
                Step tmpStep = NextStep;
                // Walks forward over disabled steps and yields null when none remain enabled.
                while (tmpStep != null && !tmpStep.Enabled)
                {
                    tmpStep = tmpStep.NextStep;
                }

                return tmpStep;
            }
        }

        /// <summary>
        /// Gets the previous enabled Step.
        /// </summary>
        public Step PreviousEnabledStep
        {
            get
            {
                Step tmpStep = PreviousStep;
                while (tmpStep != null && !tmpStep.Enabled)
                {
                    tmpStep = tmpStep.PreviousStep;
                }

                return tmpStep;
            }
        }

        public override string GetContextName()
        {
            return ContextName;
        }

        public string GetIconPath()
        {
            // Prefers the install images folder and otherwise the add-in images folder under the
            // root environment path.
            string imagesPath = Path.Combine(ACTAppConfiguration.ACTInstallFolder, "images");
            if (!Directory.Exists(imagesPath))
            {
                imagesPath = Path.Combine(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue, "Addins", "Images");
            }

            string iconFullPath = Path.Combine(imagesPath, "wizard.png");
            // The extension's own icon replaces the default only when it can be found.
            if (Icon != null)
            {
                string extIcon = Wizard.Extension.FindImage(Icon);
                if (extIcon != null)
                {
                    iconFullPath = extIcon;
                }
            }

            return iconFullPath;
        }

        #region Change Event

        public delegate void ChangeEventHandler(object sender);

        public event ChangeEventHandler Change;

        public void NotifyChange()
        {
            // Checked so that raising the event with no subscribers does nothing.
            if (Change != null)
            {
                Change(this);
            }
        }

        #endregion
    }

    public class StepUserInterface : IStepUserInterface
    {
        private Step _step;
        private PanelComponentRenderer _panel;

        internal StepUserInterface(Step step)
        {
            _step = step;
        }

        /// <summary>
        /// Sets the panel
        /// </summary>
        /// <param name="panel">The panel object</param>
        internal void SetPanel(PanelComponentRenderer panel)
        {
            _panel = panel;
        }

        /// <summary>
        /// Gets a subcomponent of this step
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IComponentRenderer GetComponent(string name)
        {
            // Throws until SetPanel has supplied a panel.
            return _panel.GetComponent(name);
        }

        /// <summary>
        /// Panel
        /// </summary>
        public IPanel Panel
        {
            get
            {
                return _panel;
            }
        }
    }
}
