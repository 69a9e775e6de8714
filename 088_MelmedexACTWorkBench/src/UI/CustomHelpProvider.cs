/*
 * Supplies context-sensitive help for wizard steps and their fields once Register has added it as
 * a context help provider. GetContextSensitiveHelp parses a JSON context, finds the extension
 * whose unique id equals CustomHelp.ExtensionName, then finds the wizard by Type and the step by
 * Name in that extension's original data model. It prefers HTML files in the extension's help
 * folder, then the step's HelpFile or a field's inline Help text. Step-level HTML passes through
 * FixNodesForAbsolutePathing so relative image sources resolve against the file's folder. Every
 * other help member throws NotSupportedException.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interop;
using Melmedex.UI.Interfaces;
using HtmlAgilityPack;
using System;
using System.Linq;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Melmedex.ACT.WorkBench.UI
{
    public class CustomHelpProvider : IHelpProvider
    {
        /// <summary>
        /// Read from the default native manager on every access rather than cached.
        /// </summary>
        ExtensionManager ExtensionManager
        {
            get { return NativeManager.DefaultManager.ExtensionManager; }
        }

        public CustomHelpProvider()
        {

        }

        public void Register()
        {
            Melmedex.UI.Help.RegisterHelpProvider(this, HelpProviderType.Context);
        }

        public bool CloseContextSensitiveHelp()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the parsed document's outer HTML whether or not any image source was rewritten.
        /// </summary>
        private string FixNodesForAbsolutePathing(string curHtml, string folder)
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(curHtml);

            HtmlNode body = doc.DocumentNode.SelectSingleNode("//body") ?? doc.DocumentNode;

            // An XPath starting with // searches from the document root, so images anywhere in the
            // document match. SelectNodes gives null rather than an empty collection when none
            // match, hence the check below.
            HtmlNodeCollection imageNodes = body.SelectNodes("//img");
            string directoryname = folder + "\\";

            if (imageNodes == null)
            {
                return doc.DocumentNode.OuterHtml;
            }

            foreach (HtmlNode imageNode in imageNodes)
            {
                if (imageNode.Attributes["src"] != null && !imageNode.Attributes["src"].Value.StartsWith("http"))
                {
                    if (imageNode.Attributes["src"].Value.StartsWith(@"\\"))
                    {
                        imageNode.Attributes["src"].Value = "file://" + imageNode.Attributes["src"].Value;
                    }
                    else
                    {
                        imageNode.Attributes["src"].Value = Path.Combine(directoryname, imageNode.Attributes["src"].Value);
                    }
                }
            }

            return doc.DocumentNode.OuterHtml;
        }

        public string GetContextSensitiveHelp(string context)
        {
            JsonSerializer serializer = new JsonSerializer();
            JObject data = null;
            using (StringReader sr = new StringReader(context))
            using (JsonReader reader = new JsonTextReader(sr))
            {
                // Input that is not a JSON object yields null here and therefore an empty string.
                data = serializer.Deserialize(reader) as JObject;
            }
            if (data == null)
            {
                return string.Empty;
            }

            
            string extName = data["CustomHelp"]["ExtensionName"].Value<string>();
            // FieldName is optional; when it is blank, step-level help is looked up instead of
            // field help.
            string wizardId = data["Type"].Value<string>(); //This will actually be a wizardId, as we can't really give different ids to simulation wizard steps yet.
            string stepId = data["Name"].Value<string>();
            string propId = data["FieldName"].Value<string>();

            // The collection is indexed from 1 to Count. The first extension with a matching
            // UniqueId ends the search with some result; if none matches, the context string
            // itself is returned.
            for (int n = 1; n <= ExtensionManager.ExtensionDefinitionCollection.Count; ++n)
            {
                IExtensionDefinition extensionDefinition = ExtensionManager.ExtensionDefinitionCollection.Item(n);
                if (extensionDefinition.Identifier.UniqueId == extName)
                {
                    ExtensionReader reader = NativeManager.DefaultManager.GetExtensionReader(extensionDefinition);
                    var wizards = reader.GetOriginalDataModel().Wizards;
                    var wiz = wizards.FirstOrDefault(w => w.Name == wizardId);
                    if (wiz == null)
                    {
                        return string.Empty;
                    }
                    var steps = wiz.Steps;
                    var step = steps.FirstOrDefault(s => s.Name == stepId);
                    if (step == null)
                    {
                        return string.Empty;
                    }

                    if(!string.IsNullOrWhiteSpace(propId))
                    {
                        // A help/<step>_<field>.html file wins and is returned without image
                        // rewriting. Otherwise the field's Help text is wrapped in a styled div,
                        // and an unknown field gives an empty string.
                        if(System.IO.File.Exists(Path.Combine(extensionDefinition.Folder, "help", stepId + "_" + propId + ".html")))
                        {
                            return System.IO.File.ReadAllText(Path.Combine(extensionDefinition.Folder, "help", stepId + "_" + propId + ".html"));
                        }
                        else
                        {
                            var props = step.Properties;
                            var prop = props.FirstOrDefault(p => p.Name == propId);
                            if (prop == null)
                            {
                                return string.Empty;
                            }
                            return "<div style=\"font-family:Arial;font-size:10pt;-webkit-user-select:text;padding:10px;\" > " + prop.Help + "</div>";
                        }
                    }
                    else if(System.IO.File.Exists(Path.Combine(extensionDefinition.Folder, "help", stepId + ".html")))
                    {
                        // Step help comes from help/<step>.html first, with images resolved
                        // against the help folder.
                        var html = System.IO.File.ReadAllText(Path.Combine(extensionDefinition.Folder, "help", stepId + ".html"));
                        return FixNodesForAbsolutePathing(html, Path.Combine(extensionDefinition.Folder, "help"));
                    }
                    else if (!string.IsNullOrWhiteSpace(step.HelpFile) && System.IO.File.Exists(Path.Combine(extensionDefinition.Folder, step.HelpFile)))
                    {
                        // As a fallback, HelpFile is taken relative to the extension folder, and
                        // images resolve against the directory that holds it, so docs/s.html
                        // resolves against <folder>\docs.
                        FileInfo extHelpInfo = new FileInfo(Path.Combine(extensionDefinition.Folder, step.HelpFile));
                        var html = System.IO.File.ReadAllText(Path.Combine(extensionDefinition.Folder, step.HelpFile));
                        return FixNodesForAbsolutePathing(html, extHelpInfo.Directory.FullName);
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }
            
            return context;
        }

        /// <summary>
        /// This member throws whenever it is called, and so do the other non-context help members
        /// below.
        /// </summary>
        public string GetSidebarHelp(string helpId)
        {
            throw new NotSupportedException();
        }

        public string GetTooltip(string helpId)
        {
            throw new NotSupportedException();
        }

        public bool OpenContextSensitiveHelp(bool verbose)
        {
            throw new NotSupportedException();
        }

        public void ShowHelp(string helpId)
        {
            throw new NotSupportedException();
        }

        public void ShowSidebarHelp(Melmedex.Core.IExecutionContext context, string content, bool isContentHelpId)
        {
            throw new NotSupportedException();
        }
    }
}
