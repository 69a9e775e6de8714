/*
 * Describes an HTML template as a JSON-serializable web object: the constructor loads the template
 * file's full text from disk and records the model and CSS paths relative to the HTML install
 * folder. The definition-based constructor only forwards its fields to the main constructor.
 */
using System.IO;
using Melmedex.ACT.Interfaces.UserInterface;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// OptIn means only members marked JsonProperty reach the JSON; here those are Name, Model,
    /// Template and Css.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class TemplateWebObject : WebObject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TemplateWebObject(string directory, string name, string model, string templateName, string css = "")
        {
            Name = name;
            string path;

            // Stripping the install-folder prefix makes Model and Css relative, e.g. folder
            // "C:\html" and directory "C:\html\views" give "\views".
            if (directory.StartsWith(ACTAppConfiguration.HTMLInstallFolder))
            {
                path = directory.Substring(ACTAppConfiguration.HTMLInstallFolder.Length);
            }
            else
            {
                path = directory;
            }

            // A null or empty model or CSS name is kept unchanged, so no bare directory path is
            // produced.
            Model = string.IsNullOrEmpty(model) ? model : Path.Combine(path, model);
            Css = string.IsNullOrEmpty(css) ? css : Path.Combine(path, css);

            // The template is read from the full directory, not the stripped path, because it is
            // opened on disk.
            string _templatePath = Path.Combine(directory, templateName);

            // The reader is disposed once the text is read; a missing file makes this throw.
            using (StreamReader tReader = new StreamReader(_templatePath))
            {
                Template = tReader.ReadToEnd();
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TemplateWebObject(TemplateDefinition def)
            : this(def.Directory, def.Name, def.Model, def.TemplateName, def.Css)
        {
        }

        /// <summary>
        /// Property for name
        /// </summary>
        [JsonProperty]
        public string Name { get; set; }

        /// <summary>
        /// Property for model
        /// </summary>
        [JsonProperty]
        public string Model { get; set; }

        /// <summary>
        /// Property for template
        /// </summary>
        [JsonProperty]
        public string Template { get; set; }

        /// <summary>
        /// Property for Css
        /// </summary>
        [JsonProperty]
        public string Css { get; set; }
    }
}
