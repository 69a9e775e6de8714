/*
 * Converts one `member` element of an XML documentation file into lists of text, one list per tag
 * kind, plus a map from parameter name to text. Each tag's inner XML is taken as a string, so
 * nested markup such as reference tags stays in the text. Then each line's leading indentation is
 * stripped. Every list is empty rather than null when the tag is absent. The parameter map is null
 * when the member has no `param` elements.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml;
using System.Text;

namespace Melmedex.ACT.DocumentationExtractor
{
    public class MemberDocumentation
    {
        #region Fields
        private List<String> _summaries;
        private List<String> _returns;
        private List<String> _examples;
        private List<String> _remarks;
        /// <summary>
        /// Stays null unless at least one `param` element exists.
        /// </summary>
        private Dictionary<string, string> _parameters;
        #endregion

        #region Constructors
        public MemberDocumentation(XElement xmlDocumentationMember)
        {
            _summaries = GetFormatedDocumentationTag(xmlDocumentationMember, "summary");
            _returns = GetFormatedDocumentationTag(xmlDocumentationMember, "returns");

            var xmlParameters = xmlDocumentationMember.Elements("param");

            if (xmlParameters.Any())
            {
                _parameters = new Dictionary<string, string>();
                foreach (var xmlParameter in xmlParameters)
                {
                    // Uses the first attribute as the name regardless of its attribute name; a
                    // repeated name makes `Add` throw.
                    var paramName = xmlParameter.FirstAttribute.Value;
                    var paramContent = GetXElementContent(xmlParameter);
                    _parameters.Add(paramName, paramContent);
                }
            }

            _remarks = GetFormatedDocumentationTag(xmlDocumentationMember, "remarks");
            _examples = GetFormatedDocumentationTag(xmlDocumentationMember, "example");
        }
        #endregion

        #region Properties
        public List<String> Summaries
        {
            get { return _summaries; }
            set { _summaries = value; }
        }

        public List<String> Returns
        {
            get { return _returns; }
            set { _returns = value; }
        }

        public List<String> Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }

        public List<String> Examples
        {
            get { return _examples; }
            set { _examples = value; }
        }

        public Dictionary<string, string> Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns one entry per occurrence of the tag, so a member with two `summary` elements
        /// yields two strings.
        /// </summary>
        private List<String> GetFormatedDocumentationTag(XElement xmlDocumentationMember, string tagName)
        {
            var returnedDocumentation = new List<String>();
            var xmlDocumentationTag = xmlDocumentationMember.Elements(tagName).ToList();

            if (xmlDocumentationTag.Any())
            {
                foreach (var xmlElement in xmlDocumentationTag)
                {
                    var xmlElementContent = GetXElementContent(xmlElement);
                    returnedDocumentation.Add(RemoveTrailingSpaces(xmlElementContent));
                }
            }

            return returnedDocumentation;
        }

        /// <summary>
        /// Splits on line feeds, trims the first line fully, and cuts a fixed 12 characters from
        /// each later line. Lines of 12 characters or fewer are only left-trimmed. Example:
        /// `"Hello\n            world\n        "` gives "Hello", a newline, "world", a newline,
        /// then an empty string, since the last line is 8 characters and trims to empty.
        /// </summary>
        private string RemoveTrailingSpaces(string elementContent)
        {
            StringBuilder builder = new StringBuilder();

            var sentences = new Queue<string>(elementContent.Split(new[] { "\n" }, StringSplitOptions.None));

            var sentence = sentences.Dequeue();
            sentence = sentence.Trim();

            // An empty first line is dropped together with its newline, so the result starts
            // directly with the second line.
            if (sentence.Count() > 0)
            {
                builder.Append(sentence);
                if (sentences.Any())
                {
                    builder.Append(Environment.NewLine);
                }
            }

            while (sentences.Any())
            {
                sentence = sentences.Dequeue();
                // Characters past the first 12 are kept as they are, so deeper indentation is
                // preserved relative to the 12-character margin.
                builder.Append(sentence.Length > 12 ? sentence.Substring(12) : sentence.TrimStart());
                if (sentences.Any())
                {
                    builder.Append(Environment.NewLine);
                }
            }


            return builder.ToString();
        }

        private string GetXElementContent(XElement element)
        {
            XmlReader reader = element.CreateReader();
            reader.MoveToContent();
            // Inner XML keeps child elements and entities as markup text instead of flattening
            // them to plain text.
            string elementContent = reader.ReadInnerXml();
            return elementContent;
        }

        #endregion
    }
}
