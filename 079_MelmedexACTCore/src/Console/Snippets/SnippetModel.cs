/*
 * Loads and saves the console's snippet tree as XML. AppendXml walks the file's elements
 * recursively and builds folders and snippets under the root folder through SnippetFolder's Add
 * methods. WriteXml walks the tree back into the same element shape, with children in their list
 * order.
 */
using System.Xml.Linq;

namespace Melmedex.ACT.Console.Snippets
{
    /// <summary>
    /// The snippets of a console, kept in an XML file:
    /// &lt;snippets&gt;&lt;folder label=".."&gt;&lt;snippet label=".."&gt;code&lt;/snippet&gt;&lt;/folder&gt;&lt;/snippets&gt;.
    /// </summary>
    public class SnippetModel
    {
        public SnippetModel()
        {
            // The root folder has an empty label and no parent; its label is never written, only
            // its children.
            SnippetRoot = new SnippetFolder("", null, this);
        }

        public SnippetModel(string path)
            : this()
        {
            AppendXml(path);
        }

        public SnippetFolder SnippetRoot { get; private set; }

        /// <summary>
        /// Adds the snippets of a file at the end of the root folder.
        /// </summary>
        public void AppendXml(string path)
        {
            XElement root = XDocument.Load(path).Root;
            // Loading onto a root that already holds nodes appends to it, so reading the same file
            // twice duplicates its snippets.
            Read(root, SnippetRoot);
        }

        private static void Read(XElement element, SnippetFolder folder)
        {
            foreach (XElement child in element.Elements())
            {
                // A missing label becomes "", and an element named anything other than folder or
                // snippet is skipped together with everything inside it.
                string label = (string)child.Attribute("label") ?? "";
                if (child.Name.LocalName == "folder")
                    Read(child, folder.AddFolder(label));
                else if (child.Name.LocalName == "snippet")
                    folder.AddSnippet(label, child.Value);
            }
        }

        public void WriteXml(string path)
        {
            new XDocument(Write(SnippetRoot, new XElement("snippets"))).Save(path);
        }

        private static XElement Write(SnippetFolder folder, XElement element)
        {
            foreach (SnippetNode child in folder.Children)
            {
                var snippet = child as Snippet;
                if (snippet != null)
                    element.Add(new XElement("snippet", new XAttribute("label", snippet.Label ?? ""), snippet.Value ?? ""));
                else
                    element.Add(Write((SnippetFolder)child, new XElement("folder", new XAttribute("label", child.Label ?? ""))));
            }
            return element;
        }
    }
}
