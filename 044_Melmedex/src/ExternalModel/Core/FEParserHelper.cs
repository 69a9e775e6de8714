using Melmedex.Core.Commands;
using Melmedex.Core.Preference.Queries;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Melmedex.ExternalModel.Core
{

    /// <summary>
    /// A node in ConfigFile represents an association between the parser.exe's input format and its supported output file types
    /// </summary>
    public class FEParserNode
    {
        /// <param name="format">This can be any of the igniter, or mechanical input formats supported by MELMEDEX. </param>
        public FEParserNode(string format)
        {
            Format = format;
            DefaultExtension = string.Empty;
            Extensions = new List<string>();
        }

        /// <summary>
        /// The list passed in is stored as is, not copied.
        /// </summary>
        public FEParserNode(string format, string defaultExtension, List<string> extensions, bool parse)
        {
            Format = format;
            Extensions = extensions;
            Parse = parse;
            DefaultExtension = defaultExtension;
        }
        public string Format;
        public bool Parse;
        /// <summary>
        /// Represents the default extensions
        /// </summary>
        public string DefaultExtension;
        /// <summary>
        /// All the supported extensions
        /// </summary>
        public List<String> Extensions;
    }

    /// <summary>
    /// Methods related to parsing FE model files into supported output formats by MELMEDEX. 
    /// </summary>
    public static class FEParserHelper
    {
        /// <summary>
        /// Init from ConfigFile
        /// </summary>
        private static Dictionary<string, FEParserNode> _parserNodes = new Dictionary<string, FEParserNode>();
        /// <summary>
        /// Contains the format and supported extensions for each format.
        /// </summary>
        public static Dictionary<string, FEParserNode> ParserNodes
        {
            get
            {
                // The cache is only filled while empty, so a config with no usable plugins is
                // re-read on every access, and a failed load empties the dictionary so the next
                // access reads the config again.
                if (_parserNodes.Count == 0)
                {
                    try
                    {
                        FEParserHelper.ParseXML(FEParserHelper.GetConfigFilePath());
                    }
                    catch
                    {
                        _parserNodes.Clear();
                        throw;
                    }
                }
                return _parserNodes;
            }
        }

        /// <summary>
        /// Populate ParserNodes
        /// </summary>
        private static void ParseXML(string configFilePath)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities in the config are not fetched while
            // loading.
            doc.XmlResolver = null;
            doc.Load(configFilePath);

            XmlElement root = doc.DocumentElement;
            XmlNodeList nodeList = root.SelectNodes("/config/plugins/plugin");
            foreach (XmlNode childNode in nodeList)
            {
                XmlElement element = childNode as XmlElement;

                XmlNode beta = childNode.Attributes.GetNamedItem("beta");
                // A plugin without a beta attribute is always loaded; one with beta="true" is
                // loaded only when the ShowBetaOptions preference is set, and any other beta value
                // skips it.
                if(beta == null || (beta.Value.ToLowerInvariant().Equals("true") && (bool)GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsQueryContext, "ShowBetaOptions")))
                {
                    XmlNodeList tags = element.GetElementsByTagName("format");
                    string format = string.Empty;
                    if (tags != null && tags.Count > 0)
                    {
                        format = tags.Item(0).InnerText;
                    }

                    FEParserNode node = new FEParserNode(format);
                    // Every loaded plugin needs an extensions element, otherwise indexing the
                    // empty node list yields null and reading its attributes throws.
                    XmlNode extensions = element.GetElementsByTagName("extensions")[0];
                    XmlNode extAttr = extensions.Attributes.GetNamedItem("default");
                    if (extAttr != null)
                    {
                        node.DefaultExtension = extAttr.Value;
                    }
                    tags = element.GetElementsByTagName("extension");
                    if (tags != null && tags.Count > 0)
                    {
                        foreach (XmlNode extension in tags)
                        {
                            node.Extensions.Add(extension.InnerText);
                        }
                    }

                    // Parse attribute & location
                    tags = element.GetElementsByTagName("location");
                    // Parse is set only when the first location element has text; otherwise it
                    // stays false.
                    if (tags != null && tags.Count > 0 && !string.IsNullOrEmpty(tags.Item(0).InnerText))
                    {
                        node.Parse = true;
                    }
                    // Format is the dictionary key, so two plugins with the same format, or two
                    // lacking a format tag (both keyed by an empty string), make Add throw.
                    _parserNodes.Add(format, node);
                }
            }
        }
        /// <summary>
        /// config file name that contains parser.exe's input format and output file types
        /// </summary>
        public const string ConfigFileName = "Melviren.FEParse.Console.config";
        /// <summary>
        /// Get ConfigFile path, which contains parser.exe's input format and output file types
        /// </summary>
        private static string GetConfigFilePath()
        {
            return System.IO.Path.Combine(GetPlatformAisolPath(), ConfigFileName);
        }

        /// <summary>
        /// Generate parser.exe's output file
        /// </summary>
        public static void GenerateOutputFile(FEParserNode node, string modelSourceFilePath, string outputFileDestination)
        {
            string melmedexWBinstallDir = Environment.GetEnvironmentVariable(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName, EnvironmentVariableTarget.Process);
            // Only an unset variable is rejected; an empty value still passes this check.
            if (melmedexWBinstallDir == null)
            {
                throw new InvalidOperationException(string.Format("{0} env var not found", ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName));
            }

            // Set EXE name
            string exeName = "Melviren.FEParse.Console.exe";

            // Set platform-specific folder name
            string aisolPath = FEParserHelper.GetPlatformAisolPath();

            // GetPlatformAisolPath already returns an absolute path, so Path.Combine discards the
            // install directory given before it.
            ProcessStartInfo psi = new ProcessStartInfo(System.IO.Path.Combine(melmedexWBinstallDir, aisolPath, exeName));
            // The config is passed by file name alone, not full path, and format is not quoted, so
            // a format containing spaces splits into several arguments. Example: format "ABC",
            // output C:\o.x and model C:\m.y give  -config Melviren.FEParse.Console.config -format
            // ABC -output "C:\o.x" "C:\m.y".
            psi.Arguments = string.Format(CultureInfo.InvariantCulture, " -config {0} -format {1} -output \"{2}\" \"{3}\"", FEParserHelper.ConfigFileName, node.Format, outputFileDestination, modelSourceFilePath);
            psi.WorkingDirectory = "";
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            using (Process p = Process.Start(psi))
            {
                // Blocks until the converter exits; the exit code is not checked, so a failed
                // conversion returns normally.
                p.WaitForExit();
            }
        }

        private static string GetPlatformAisolPath()
        {
            string melmedexWBinstallDir = Environment.GetEnvironmentVariable(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName, EnvironmentVariableTarget.Process);
            if (melmedexWBinstallDir == null)
            {
                throw new InvalidOperationException(string.Format("{0} env var not found", ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName));
            }

            // Any platform other than Unix uses the Windows folder.
            string platformFolder = "winx64";
            string aisolPath = System.IO.Path.Combine(melmedexWBinstallDir, "aisol", "bin");
            // Fix to parserHelper do support linux
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                platformFolder = "linx64";
            }

            return System.IO.Path.Combine(aisolPath, platformFolder);
        }
    }
}
