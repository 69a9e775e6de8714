/*
 * Adds forward-only helpers to XmlTextReader for scanning to named elements, reading simple text
 * content and copying an element's subtree into separate readers. Both constructors drop
 * whitespace-only nodes and set no XmlResolver. The scan loops stop on EOF, so FlagAsAtEOF can end
 * them early.
 */
using System.Xml;
using System.IO;

namespace Melmedex.EngineeringData.Core
{
    public class CustomXmlTextReader : XmlTextReader
    {
		#region Fields (2)

        protected const string TMP_WRAPPER_ROOT = "WrapperRoot";
        /// <summary>
        /// Once set, EOF reports true even with input left, and nothing here clears it.
        /// </summary>
        protected bool _flagAsAtEOF = false;

		#endregion Fields 

		#region Constructors (2)

        public CustomXmlTextReader(string filePath) : base(filePath)
        {
            this.WhitespaceHandling = WhitespaceHandling.None;
            this.XmlResolver = null;
        }

        public CustomXmlTextReader(TextReader txtReader) : base(txtReader)
        {
            this.WhitespaceHandling = WhitespaceHandling.None;
            this.XmlResolver = null;
        }

		#endregion Constructors 

		#region Properties (1)

        public override bool EOF
        {
            get
            {
                if (_flagAsAtEOF) return true;
                return base.EOF;
            }
        }

		#endregion Properties 

		#region Methods (7)

		// Public Methods (7) 

        public CustomXmlTextReader CloneXmlSubtreeAndContinue()
        {
            // ReadOuterXml consumes the element, so this reader moves past it; the returned reader
            // starts before the root and needs a Read first.
            if (this.NodeType != XmlNodeType.Element) return null;

            return new CustomXmlTextReader(new StringReader(this.ReadOuterXml()));
        }


        public void MultiCloneXmlSubtreeAndContinue(CustomXmlTextReader[] readerArray)
        {
            // Each slot gets its own reader over the same outer XML, already positioned on the
            // root. The array length sets how many copies are made, and the array is left
            // untouched when not on an element.
            if (this.NodeType != XmlNodeType.Element) return ;

            string outerXml = this.ReadOuterXml();
            for (int i = 0; i < readerArray.Length; i++)
            {
                StringReader sReader = new StringReader(outerXml);
                readerArray[i] = new CustomXmlTextReader(sReader);
                readerArray[i].Read();
            }
        }

        public bool MoveToStartElement(string elementName)
        {
            int occurrences = 0;
            return MoveToStartElementAndCount(elementName, string.Empty, out occurrences);
        }

        public bool MoveToStartElementAndCount(string elementName, string elementNameToCount, out int occurrences)
        {
            occurrences = 0;
            while (!this.EOF)
            {
                // The current node is checked before any Read, so a reader already on the target
                // returns true without moving. If both names match, the target is counted too:
                // target "B" and count "A" over A, A, B gives 2.
                if (!string.IsNullOrEmpty(elementNameToCount) &&
                    NodeType == XmlNodeType.Element && Name == elementNameToCount)
                {
                    occurrences = occurrences + 1;
                }
                if (NodeType == XmlNodeType.Element && Name == elementName)
                {
                    return true;
                }
                this.Read();
            }
            return false;
        }

        public bool MoveToEndElement(string elementName)
        {
            while (!this.EOF)
            {
                // Self-closing elements produce no EndElement, so they never match here.
                if (NodeType == XmlNodeType.EndElement && Name == elementName)
                {
                    return true;
                }
                this.Read();
            }
            return false;
        }

        public string ReadElementInnerText()
        {
            string val = string.Empty;
            if (this.NodeType != XmlNodeType.Element) return val;

            //get the value
            this.Read();
            // Only text directly after the start tag is returned. For an empty element, or one
            // opening with a child, the reader stays on that node and the result is empty.
            if (this.NodeType == XmlNodeType.Text)
            {
                val = this.Value;
                this.Read();//move to next node
            }
            return val;
        }

        public void FlagAsAtEOF()
        {
            _flagAsAtEOF = true;
        }
        #endregion Methods 
    }
}
