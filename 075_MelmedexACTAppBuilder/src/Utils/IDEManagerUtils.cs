/*
 * Helpers for the extension data model. They check a tag tree by round-tripping it through XML,
 * create an Extension tag from registered tag info, and load an extension's script files into a
 * code modifier.
 */
using System;
using System.Linq;
using System.IO;

using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.CallbackEditor;

namespace Melmedex.ACT.AppBuilder.Utils
{
    internal static class IDEManagerUtils
    {
        /// <summary>
        /// Writes the tag to XML and parses that text back. Any exception from the read becomes the
        /// error message and a false result. generatedXml is set either way, and error stays empty
        /// on success.
        /// </summary>
        public static bool CheckDataModelValidity(Tag tag, out string generatedXml, out string error)
        {
            error = "";
            generatedXml = XmlWriters.WriteXml(tag);
            try
            {
                XmlReaders.ReadXml<Tag>(generatedXml);
            }
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Turns a failed round trip into a plain Exception carrying the parser's message.
        /// </summary>
        public static string CheckAndGenerateXml(Tag tag)
        {
            string error;
            string generatedXml;
            if (!CheckDataModelValidity(tag, out generatedXml, out error))
                throw new Exception(error);
            return generatedXml;
        }

        public static Extension CreateNewExtensionTag(string name)
        {
            var tagInfo = TagsInfos.GetTagsWithType(typeof(Extension)).FirstOrDefault();
            var extensionTag = (Extension)tagInfo.CreateTag();
            extensionTag.Name = name;
            return extensionTag;
        }

        /// <summary>
        /// Each script is read from folder joined with its Filename and registered under that bare
        /// filename; an unreadable file lets the IO exception propagate.
        /// </summary>
        public static ExtensionCodeModifier CreateCodeModifierWithExtension(string folder, Extension extensionTag)
        {
            var extensionCodeModifier = new ExtensionCodeModifier();
            var scriptFolder = folder;
            foreach (Script script in extensionTag.Scripts)
            {
                var scriptFilepath = Path.Combine(scriptFolder, script.Filename);
                var fileContent = System.IO.File.ReadAllText(scriptFilepath);
                extensionCodeModifier.AddFile(script.Filename, fileContent);
            }
            return extensionCodeModifier;
        }
    }
}
