/*
 * Pairs the XML custom-application data model with its Extension behind IApplicationDefinition,
 * resolves the icon path for the application, and hands out the CanStart callback.
 */
using System.IO;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Utilities;

namespace Melmedex.ACT.Core.CustomApplication
{
    public class ApplicationDefinition: IApplicationDefinition
    {
        /// <summary>
        /// Mapped by the name "CanStart"; it stays null unless mapped, and GetCanStart returns it
        /// as-is.
        /// </summary>
        [DataModelCallbackMap("CanStart")]
        public FuncCallback<string, bool> CanStart;

        public XmlDataModel.Application.CustomApplication DataModel { get; set; }

        public BaseApplication BaseDataModel
        {
            get { return this.DataModel; }
        }

        public Extension Extension { get; set; }

        /// <summary>
        /// Returns null when no extension is set; otherwise it returns the serialized identifier.
        /// </summary>
        public string ExtensionIdentifier
        {
            get
            {
                if (this.Extension != null)
                {
                    return this.Extension.Identifier.Serialize();
                }

                return null;
            }
        }

        public string GetIconPath()
        {
            // The images folder comes from the install folder, or from Addins\Images under the AWP
            // root when the install folder has none.
            string messagesFolder = System.IO.Path.Combine(ACTAppConfiguration.ACTInstallFolder, @"images");
            if (!Directory.Exists(messagesFolder))
            {
                messagesFolder = System.IO.Path.Combine(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue, @"Addins\Images");
            }

            string icon = System.IO.Path.Combine(messagesFolder, "wizard.png");
            // The default icon is "wizard.png", or "custom-template.png" when the extension's
            // context is named "Study".
            if (Extension.ApplicationContext.Name == "Study")
            {
                icon = System.IO.Path.Combine(messagesFolder, "custom-template.png");
            }

            // A data model icon found in the extension overrides the default; if it is not found,
            // an error is logged and the default is kept.
            if (this.DataModel.Icon != null)
            {
                string extensionIcon = this.Extension.FindImage(this.DataModel.Icon);
                if (extensionIcon != null)
                {
                    icon = extensionIcon;
                }
                else
                {
                    Messages.Log.WriteError("Can't find image (" + this.DataModel.Icon + ") you may forget to specify your image folder in an interface tag");
                }
            }

            return icon;
        }

        public FuncCallback<string, bool> GetCanStart()
        {
            return this.CanStart;
        }
    }

}
