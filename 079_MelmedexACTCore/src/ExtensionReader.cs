/*
 * Parses an extension definition's XML once into an original data model and its control templates.
 * It then hands each application context its own copy of that model together with a merged
 * template set. Default templates are loaded from disk per context name and cached statically.
 * Every context other than "common" is layered on top of the common set, and the extension's own
 * templates override defaults with the same name. Reset drops the per-context copies so that the
 * next request copies the current original again.
 */
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Interop;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities;
using System.Collections.Generic;
using System.IO;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// Reads an extension installed in the ACT environment.
    /// </summary>
    public class ExtensionReader
    {
        private const string CommonContextName = "common";

        public IExtensionDefinition Definition { get; set; }

        private XmlDataModel.Extension _originalDataModel { get; set; }

        /// <summary>
        /// One model copy per context, created on the first GetDataModelAndTemplates call for that
        /// context and dropped by Reset.
        /// </summary>
        private readonly Dictionary<ApplicationContext, XmlDataModel.Extension> _dataModels;

        private readonly Dictionary<string, Template> _dataModelTemplates;

        public ExtensionReader(IExtensionDefinition extensionDefinition)
        {
            _dataModels = new Dictionary<ApplicationContext, XmlDataModel.Extension>();

            _originalDataModel = XmlReaders.ReadXml<XmlDataModel.Extension>(extensionDefinition.Content);

            Definition = extensionDefinition;

            _dataModelTemplates = new Dictionary<string, Template>();
            // Templates for which CreateTemplate returns null are skipped. Two templates with the
            // same name make Dictionary.Add throw in the constructor.
            foreach (var templates in _originalDataModel.Templates)
            {
                foreach (var controlTemplate in templates.ControlTemplates)
                {
                    var template = Template.CreateTemplate(controlTemplate);
                    if (template != null)
                        _dataModelTemplates.Add(template.Name, template);
                }
            }
        }

        public XmlDataModel.Extension GetOriginalDataModel()
        {
            return _originalDataModel;
        }

        /// <summary>
        /// Later copies are taken from this model, but contexts already cached keep their old
        /// copies until Reset. The templates read in the constructor are not rebuilt.
        /// </summary>
        public void SetOriginalDataModel(XmlDataModel.Extension dataModel)
        {
            _originalDataModel = dataModel;
        }

        /// <summary>
        /// The Extension's DataModel of the current context.
        /// </summary>
        /// <returns>The lastest version of Extension's DataModel if no exception occurred. Null otherwise.</returns>
        private XmlDataModel.Extension ReadExtension(string extensionName)
        {
            try
            {
                // Copying gives each context a model it can change without affecting the original
                // or other contexts. Any exception is logged and turned into a null result.
                return (XmlDataModel.Extension)_originalDataModel.Copy();
            }
            catch (System.Exception e)
            {
                Messages.Log.WriteError(string.Format("Problem while reading extension {0} : {1}", extensionName, e.Message));
                return null;
            }
        }

        /// <summary>
        /// Static cache shared by every reader and filled once per context name. Nothing in this
        /// class clears it.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, Template>> DefaultTemplatesByContext = new Dictionary<string, Dictionary<string, Template>>();

        internal static ReadOnlyDictionary<string, Template> GetDefaultTemplate(string contextName)
        {
            if (!DefaultTemplatesByContext.ContainsKey(contextName))
            {
                Dictionary<string, Template> templates;
                // For example, asking for "mechanical" first resolves and caches "common", then
                // copies it and adds the mechanical directories on top.
                if (contextName != CommonContextName)
                    templates = new Dictionary<string, Template>(GetDefaultTemplate(CommonContextName));
                else
                    templates = new Dictionary<string, Template>();

                var directories = new List<string>();
                // The user data directory is searched first and the install folder second, with
                // both loading into the same dictionary.
                directories.Add(Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ACT", "templates", contextName));
                directories.Add(Path.Combine(ACTAppConfiguration.ACTInstallFolder, "templates", contextName));
                foreach (var directory in directories)
                {
                    Template.LoadTemplatesFromDirectory(directory, templates);
                }
                
                DefaultTemplatesByContext.Add(contextName, templates);

            }
            // Each call returns a new read-only view over the cached dictionary, so callers cannot
            // change the shared cache through it.
            return new ReadOnlyDictionary<string, Template>(DefaultTemplatesByContext[contextName]);
        }

        internal void GetDataModelAndTemplates(ApplicationContext context, out XmlDataModel.Extension extensionDataModel,out Dictionary<string, Template> templates)
        {
            templates = new Dictionary<string, Template>(GetDefaultTemplate(context.Name));


            // I need to use _dataModelTemplates without modifying it (in the same time as previous assignement)
            var templateToAdd = new Dictionary<string, Template>();

            foreach (var template in _dataModelTemplates)
                templateToAdd.Add(template.Key, template.Value);

            // The indexer replaces by key, so an extension template named like a default template
            // takes its place.
            foreach (var templateToAddKey in templateToAdd)
                templates[templateToAddKey.Key] = templateToAddKey.Value;

            if (_dataModels.ContainsKey(context))
            {
                extensionDataModel = _dataModels[context];
            }
            else
            {
                extensionDataModel = ReadExtension(Definition.Name);
                // A null result from a failed copy is also cached, so this context keeps getting
                // null until Reset.
                _dataModels.Add(context, extensionDataModel);
            }
        }

        internal void Reset()
        {
            // Only the per-context model copies are cleared. The static default templates and the
            // extension's own templates stay.
            _dataModels.Clear();
        }
    }
}
