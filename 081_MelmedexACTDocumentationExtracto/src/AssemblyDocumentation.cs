/*
 * Loads an assembly's XML documentation file into memory and returns per-member documentation for
 * reflected members. The constructor finds the `.xml` file that shares the assembly's base name.
 * It streams that file and turns each named `member` element into a `MemberDocumentation`, keyed
 * by its `name` attribute. `GetDocumentation` computes the same kind of key from a `MemberInfo`
 * and looks it up. If no documentation file is found, the dictionary stays empty and every lookup
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Melmedex.ACT.ReflectionExtension;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Melmedex.ACT.DocumentationExtractor
{
    public class AssemblyDocumentation
    {
        #region Fields
        /// <summary>
        /// Replaces the assembly's own directory when the assembly was loaded from the framework's
        /// runtime folder.
        /// </summary>
        const string NETFRAMEWORKDOCLOCATION = @"C:\Program Files (x86)\Reference Assemblies\Microsoft\Framework\.NETFramework\v4.5";
        /// <summary>
        /// Keyed by the `name` attribute of each `member` element; filled once in the constructor
        /// and only read afterwards.
        /// </summary>
        private readonly Dictionary<string, MemberDocumentation> _documentationByMemberSignature;
        private readonly Assembly _assembly;
        #endregion


        #region Constructor
        public AssemblyDocumentation(Assembly assembly)
        {
            _documentationByMemberSignature = new Dictionary<string, MemberDocumentation>();
            _assembly = assembly;

            // Null when the file is missing or locating it threw.
            FileInfo xmlDocumentationFile = GetXmlDocumentationFile();

            if (xmlDocumentationFile == null)
            {
                // Leaves an empty dictionary, so `GetDocumentation` returns null for every member.
                return;
            }

            XmlReaderSettings xmlSettings = new XmlReaderSettings() { IgnoreWhitespace = true };
            using (var reader = XmlReader.Create(xmlDocumentationFile.FullName, xmlSettings))
            {
                // Find the members element
                reader.MoveToContent();
                // Skips the document header until the reader sits on the `members` element; if
                // none exists the loop runs to the end and the second loop reads nothing.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "members")
                    {
                        break;
                    }
                }

                // Read the members
                reader.MoveToContent();
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "member")
                    {
                        // The subtree reader limits loading to this one `member` element, so
                        // `XElement.Load` cannot read past it into its siblings.
                        XmlReader subReader = reader.ReadSubtree();
                        subReader.Read();
                        XElement xmlDocumentationMember = XElement.Load(subReader);
                        XAttribute nameAttribute = xmlDocumentationMember.Attribute("name");
                        // Members without a `name` attribute are skipped; a repeated name makes
                        // `Add` throw, which aborts the constructor.
                        if (nameAttribute != null)
                        {
                            string memberKey = nameAttribute.Value;
                            MemberDocumentation memberDoc = new MemberDocumentation(xmlDocumentationMember);
                            _documentationByMemberSignature.Add(memberKey, memberDoc);
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "members")
                    {
                        break;
                    }
                }
            }
        }
        #endregion

        #region Methods
        public MemberDocumentation GetDocumentation(MemberInfo memberInfo)
        {
            // The key must match the `name` attributes stored above, or the lookup misses.
            string memberDocKey = memberInfo.GetXMLDocumentationSignature();

            if (_documentationByMemberSignature.ContainsKey(memberDocKey))
            {
                return _documentationByMemberSignature[memberDocKey];
            }

            // Null means no documentation entry, which callers must handle.
            return null;
        }

        private FileInfo GetXmlDocumentationFile()
        {
            try
            {
                var currAssemblyLocation = _assembly.Location;
                // Builds the doc file name from the assembly's base name, e.g. `C:\libs\Foo.dll`
                // gives `Foo.xml` in `C:\libs`.
                var xmlFileName = Path.GetFileNameWithoutExtension(currAssemblyLocation) + ".xml";
                var directoryName = Path.GetDirectoryName(currAssemblyLocation);

                // The prefix test is case-sensitive, so a location in other casing keeps its own
                // directory.
                if (currAssemblyLocation.StartsWith(@"C:\Windows\Microsoft.NET\Framework"))
                {
                    directoryName = NETFRAMEWORKDOCLOCATION;
                }


                var xmlPath = Path.Combine(directoryName, xmlFileName);

                if (File.Exists(xmlPath))
                {
                    return new FileInfo(xmlPath);
                }
            }
            catch (Exception)
            {

                // Any failure while building the path is treated the same as a missing file.
                return null;
            }

            return null;
        }
        #endregion
    }
}
