using System.IO;

namespace Melmedex.ACT.Core.Wizards
{
    using Attributes;
    using CustomApplication;
    using Interfaces.Wizard;
    using Callbacks;
    using XmlDataModel;
    using XmlDataModel.Application;
    using Extension = Melmedex.ACT.Core.Extension;

    /// <summary>
    /// Definition of a wizard with n steps
    /// </summary>
    public class WizardDefinition : IApplicationDefinition
    {
        /// <summary>
        /// DataModel of the wizard
        /// </summary>
        public Melmedex.ACT.Core.XmlDataModel.Wizard DataModel { get; private set; }

        /// <summary>
        /// DataModel of the wizard
        /// </summary>
        public BaseApplication BaseDataModel
        {
            get { return DataModel; }
        }

        /// <summary>
        /// Callback to CanStart
        /// </summary>
        [DataModelCallbackMap("CanStart")]
        public FuncCallback<string, bool> CanStart;

        /// <summary>
        /// Extension
        /// </summary>
        public Extension Extension { get; private set; }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataModel">The data model of the wizard.</param>
        /// <param name="extension">The extension defining the wizard.</param>
        public WizardDefinition(Melmedex.ACT.Core.XmlDataModel.Wizard dataModel, Extension extension)
        {
            Extension = extension;
            DataModel = dataModel;

            // initialize any callbacks defined in our DataModel.
            foreach (Melmedex.ACT.Core.XmlDataModel.Callbacks datamodelCallbacks in dataModel.Callbacks)
            {
                AttributeHelper.InitializeCallbacks(this, false, datamodelCallbacks, Extension.ScriptScope, extension.ApplicationContext.ApplicationAPI);
            }
        }

        /// <summary>
        /// Gets the canStart callback of the wizard.
        /// </summary>
        /// <returns>The <see cref="FuncCallback{T,TResult}"/>canStart callback.</returns>
        public FuncCallback<string, bool> GetCanStart()
        {
            return CanStart;
        }

        /// <summary>
        /// Returns the file path to the icon.
        /// </summary>
        /// <returns>The file path.</returns>
        public string GetIconPath()
        {
            string iconsFolder = Path.Combine(ACTAppConfiguration.ACTInstallFolder, "images");
            if (!Directory.Exists(iconsFolder))
            {
                iconsFolder = Path.Combine(Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue, "Addins", "Images");
            }

            string iconFile = Path.Combine(iconsFolder, "wizard.png");
            if (Extension.ApplicationContext.Name == "Study")
            {
                iconFile = Path.Combine(iconsFolder, "custom-template.png");
            }

            if (DataModel.Icon != null)
            {
                string iconPath = Extension.FindImage(DataModel.Icon);
                if (iconPath != null)
                {
                    iconFile = iconPath;
                }
            }

            return iconFile;
        }

        /// <summary>
        /// Returns the string representation of the ExtensionIdentifier
        /// </summary>
        public string ExtensionIdentifier
        {
            get { return Extension.Identifier.Serialize(); }
        }

        /// <summary>
        /// Checks if the definition of the wizard contains a template.
        /// If yes, the Wizard is not allowed to start multiple times, 
        /// and instead reset should be called after every wizard start.
        /// </summary>
        public bool IsTemplate
        {
            get
            {
                return DataModel.Steps.Count > 0;
            }
        }
    }
}
