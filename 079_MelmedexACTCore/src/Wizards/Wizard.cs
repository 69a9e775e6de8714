namespace Melmedex.ACT.Core.Wizards
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;

    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Core.Messages;
    using Melmedex.ACT.Core.Utilities;
    using Melmedex.ACT.Core.Xml;
    using Melmedex.ACT.Core.XmlDataModel;
    using Extension = Melmedex.ACT.Core.Extension;
    using Melmedex.ACT.Interfaces.Common;
    using Melmedex.ACT.Interfaces.Wizard;
    using Melmedex.Utilities;

    /// <summary>
    /// Class containing a wizard with n steps
    /// </summary>
    [Serializable()]
    public class Wizard : ACTMarshalByRefObject, ISerializable
    {
        /// <summary>
        /// Name of the wizard
        /// </summary>
        [DataModelAttributeMap("Name")]
        public string Name { get; internal set; }
        
        /// <summary>
        /// Caption of the wizard
        /// </summary>
        [DataModelAttributeMap("Caption")]
        public string Caption { get; internal set; }

        /// <summary>
        /// Icon name.
        /// </summary>
        [DataModelAttributeMap("Icon")]
        public string Icon { get; internal set; }

        /// <summary>
        /// List of steps
        /// </summary>
        public IList<Step> Steps
        {
            get { return this._steps; } 
        }

        /// <summary>
        /// List of context names
        /// </summary>
        public ReadOnlyCollection<string> ContextNames
        {
            get { return _contextNames.AsReadOnly(); }
        }

        /// <summary>
        /// Description of the wizard
        /// </summary>
        [DataModelAttributeMap("Description")]
        public string Description { get; internal set; }

        /// <summary>
        /// Layout, could be IRONPYTHON, XML or HTML
        /// </summary>
        [DataModelAttributeMap("Layout")]
        public string Layout { get; internal set; }

        /// <summary>
        /// Whether navigation between the steps is allowed
        /// </summary>
        [DataModelAttributeMap("AllowNavigation")]
        public bool AllowNavigation { get; internal set; }

        /// <summary>
        /// Persistent wizard.
        /// Start only once in a session.
        /// </summary>
        [DataModelAttributeMap("Persistent")]
        public bool Persistent { get; internal set; }

        /// <summary>
        /// Filename of the wizard
        /// </summary>
        public string Filename
        {
            get
            {
                if (_fileInfo != null)
                {
                    return _fileInfo.FullName;
                }

                return null;
            } 
        }

        /// <summary>
        /// Path of the wizard
        /// </summary>
        public string Folder
        {
            get
            {
                if (_fileInfo != null)
                {
                    return _fileInfo.DirectoryName;
                }

                return null;
            } 
        }

        /// <summary>
        /// Extension
        /// </summary>
        public Extension Extension
        {
            get { return _extension; }
        }

        /// <summary>
        /// API for custom applications
        /// </summary>
        public UserWizard UserWizard { get; protected set; }

        /// <summary>
        /// Get the icon path of the wizard.
        /// </summary>
        /// <returns>The file path of the icon.</returns>
        public string GetIconPath()
        {
            string iconsFolder = Path.Combine(ACTAppConfiguration.ACTInstallFolder, "images");
            if (!Directory.Exists(iconsFolder))
            {
                iconsFolder = Path.Combine(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue, "Addins", "Images");
            }

            string iconFile = Path.Combine(iconsFolder, "custom-template.png");
            if (this.Icon != null)
            {
                string iconPath = this.Extension.FindImage(this.Icon);
                if (iconPath != null)
                {
                    iconFile = iconPath;
                }
            }

            return iconFile;            
        }
        
        /// <summary>
        /// Defines the state of the wizard.
        /// </summary>
        public bool Started { get; set; }

        /// <summary>
        /// Current step
        /// </summary>
        public Step CurrentStep { get; set; }

        /// <summary>
        /// Copies the state of another wizard to self.
        /// </summary>
        /// <param name="other">The other <see cref="Wizard">wizard</see>.</param>
        /// <param name="restorePropertyIds">Readon property ids on restoring wizard state.</param>
        public void CopyFrom(Wizard other, bool restorePropertyIds = true)
        {
            // copy common steps
            foreach (Step step in _steps)
            {
                Step dirtyStep = other.Steps.FirstOrDefault(s => s.Name == step.Name);
                if (dirtyStep != null)
                {
                    step.CopyFrom(dirtyStep, true, restorePropertyIds);
                }
            }

            // restore current step
            if (other.CurrentStep != null)
            {
                this.CurrentStep = _steps.FirstOrDefault(s => s.Name == other.CurrentStep.Name);
            }

            if (this.CurrentStep == null)
            {
                this.CurrentStep = _steps.FirstOrDefault();
            }
        }

        /// <summary>
        /// Init after load (deserialize)
        /// </summary>
        /// <param name="wizardManager">The manager owning the wizard.</param>
        public void InitAfterLoad(WizardsManager wizardManager)
        {
            this.UserWizard = new UserWizard(this);
            _wizardsManager = wizardManager;

            Melmedex.ACT.Core.XmlDataModel.Wizard dataModel = null;

            if (_extensionIdentifier != null)
            {
                Extension ext = _wizardsManager.ApplicationContext.Extensions.FirstOrDefault(e => e.Identifier.Serialize() == this._extensionIdentifier);
                _extension = ext;
            }

            if (_extension != null)
            {
                dataModel = _extension.DataModel.Wizards.FirstOrDefault(def => def.Name == Name);
            }

            List<Step> oldSteps = this._steps;
            int order = 1;
            _steps = new List<Step>();

            foreach (Step oldStep in oldSteps)
            {
                Step newStep = new Step(this, order, _extension != null ? _extension.SimulationDataManager : null);
                if (dataModel != null)
                {
                    Melmedex.ACT.Core.XmlDataModel.Step stepDataModel = dataModel.Steps.FirstOrDefault(s => s.Name == oldStep.Name);
                    newStep.ReadDataModel(stepDataModel);
                }
                else
                {
                    newStep.ReadDataModelFromXml(oldStep);
                }

                newStep.BindWithApplication(newStep.UserStep, null);
                _steps.Add(newStep);

                oldStep.InitAfterLoad(this);

                newStep.CopyFrom(oldStep, true, true);

                newStep.OnInit();

                order++;
            }

            if (this.CurrentStep != null)
            {
                string currentStepName = this.CurrentStep.Name;
                this.CurrentStep = _steps.FirstOrDefault(s => s.Name == currentStepName);
            }
        }

        /// <summary>
        /// WizardsManager
        /// </summary>
        public WizardsManager WizardsManager
        {
            get
            {
                return _wizardsManager;
            }
        }

        /// <summary>
        /// List of steps
        /// </summary>
        private List<Step> _steps = new List<Step>();
        private int _numSteps = -1;

        internal Wizard(WizardsManager wizardsManager, WizardDefinition wizardDefinition)
        {
            this.UserWizard = new UserWizard(this);
            _wizardDefinition = wizardDefinition;
            this._extension = _wizardDefinition.Extension;

            _wizardsManager = wizardsManager;

            ReadDataModel(wizardDefinition.DataModel);
        }

        /// <summary>
        /// Read DataModel into the wizard
        /// </summary>
        /// <param name="dataModel">The data model of the wizard.</param>
        private void ReadDataModel(Melmedex.ACT.Core.XmlDataModel.Wizard dataModel)
        {
            XmlHelpers.PopulatePropertiesFromDataModel(this, dataModel);

            Extension ext = this.Extension;
            int stepOrder = 1;
            foreach (Melmedex.ACT.Core.XmlDataModel.Step stepDefinition in dataModel.Steps)
            {
                Step step = new Step(this, stepOrder, ext.SimulationDataManager);

                step.ReadDataModel(stepDefinition);

                step.BindWithApplication(step.UserStep, null);

                _steps.Add(step);

                step.OnAdd();

                step.OnInit();

                stepOrder++;
            }
        }

        #region Public Methods

        /// <summary>
        /// Start the wizard, switch the context to the first step
        /// </summary>
        public void StartWizard()
        {
            if (this.Started == true)
            {
                return;
            }

            Extension ext = this.Extension;
            ext.ScriptScope.SetVariable("CurrentWizard", UserWizard);
            this.Started = true;
            this.CurrentStep = this.Steps.FirstOrDefault();
        }

        /// <summary>
        /// Stop the wizard
        /// </summary>
        public void StopWizard()
        {
            if (this.Started == false)
            {
                return;
            }

            Extension ext = this.Extension;
            ext.ScriptScope.RemoveVariable("CurrentWizard");
            this.Started = false;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>.</param>
        /// <param name="context">The <see cref="StreamingContext"/>.</param>
        protected Wizard(SerializationInfo info, StreamingContext context)
        {
            this.Name = info.GetString("Name");
            this.Caption = info.GetString("Caption", this.Name);
            this.Description = info.GetString("Description");
            this.Icon = info.GetString("Icon");            
            this.Layout = info.GetString("Layout");
            
            this._steps = info.GetValue("Steps", typeof(List<Step>)) as List<Step>;
            this._contextNames = info.GetValue("ContextNames", typeof(List<string>)) as List<string>;
            this.Started = info.GetBoolean("Started");
            this.CurrentStep = info.GetValue("CurrentStep", typeof(Step)) as Step;
            this._fileInfo = info.GetValue("FileInfo", typeof(FileInfo)) as FileInfo;
            this._extensionIdentifier = info.GetString("ExtensionIdentifier");
        }

        /// <summary>
        /// Implementation of ISerializable.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>.</param>
        /// <param name="context">The <see cref="StreamingContext"/>.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", this.Name);
            info.AddValue("Caption", this.Caption);
            info.AddValue("Description", this.Description);
            info.AddValue("Icon", this.Icon);            
            info.AddValue("Layout", this.Layout);

            info.AddValue("Steps", this._steps);
            info.AddValue("ContextNames", this._contextNames);
            info.AddValue("Started", this.Started);
            info.AddValue("CurrentStep", this.CurrentStep);
            info.AddValue("FileInfo", this._fileInfo);
            info.AddValue("ExtensionIdentifier", this.Extension.Identifier.Serialize());
        }

        #endregion

        /// <summary>
        /// WizardsManager
        /// </summary>
        private WizardsManager _wizardsManager;

        /// <summary>
        /// WizardDefinition
        /// </summary>
        private WizardDefinition _wizardDefinition;

        /// <summary>
        /// Serialized identifier of the extension, read on deserialization
        /// </summary>
        private string _extensionIdentifier;

        /// <summary>
        /// _extension
        /// </summary>
        private Extension _extension;
            
        /// <summary>
        /// Checks if a template is used by the wizard. 
        /// Usually navigation with templates forces 
        /// to revert to initial state of wizard.
        /// </summary>
        public bool IsTemplate
        {
            get
            {
                return _wizardDefinition != null && _wizardDefinition.DataModel.Steps.Count > 0;
            }
        }

        /// <summary>
        /// The wizard definition of the used wizard.
        /// </summary>
        public WizardDefinition WizardDefinition 
        {
            get
            {
                return _wizardDefinition;
            }
        }

        /// <summary>
        /// Returns "true", if the wizard is a mixed wizard, e.g. containing step with project and step with study context.
        /// </summary>
        public bool IsMixed
        {
            get
            {
                bool projectContextFirst = Steps.Count > 0 && Steps.First().ContextName == "Project";
                if(projectContextFirst)
                {
                    return Steps.Any(s => s.ContextName != null && s.ContextName != "Project");
                }

                return false;
            }
        }

        /// <summary>
        /// Resets the wizard instance
        /// </summary>
        internal void Reset()
        {
            Started = false;
            CurrentStep = null;
            _steps.Clear();
        }

        /// <summary>
        /// File of the wizard.
        /// </summary>
        private FileInfo _fileInfo;
        private List<string> _contextNames = new List<string>();
    }

}
