using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    /// <summary>
    /// Represents qualifier data that is parsed and constructed from the MatML document during read routine.
    /// </summary>
    public class QualifierLoadData
    {
        #region Members

        /// <summary>
        /// The qualifier's meaning comes from the enum, and the raw value stays as it appears in
        /// the file.
        /// </summary>
        protected MatMLXmlTextReader.Qualifier m_QualifierEnum;
        protected string m_QualifierNameString;
        protected string m_QualifierRawValue;
        protected List<string> m_QualifierParsedValue;
        protected IQualifier m_CreatedQualifier;
        protected string m_QualifierDelimiter = ",";
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the QualifierData class with the provided name, string-type value
        /// and Enum qualifier needed to associate a MatML qualifier with Workbench standard ParameterClass.
        /// </summary>
        /// <param name="qName">Name of qualifier</param>
        /// <param name="qValue">string Qualifier data</param>
        /// <param name="qEnum">The value associated with MatMLXmlTextReader.Qualifier enumeration.</param>
        public QualifierLoadData(string qName, string qValue, MatMLXmlTextReader.Qualifier qEnum)
        {
            m_QualifierNameString = qName;
            m_QualifierRawValue = qValue;
            m_QualifierEnum = qEnum;
        }

        #endregion

        #region Properties

        public IQualifier CreatedQualifier
        {
            get { return m_CreatedQualifier; }
            set { m_CreatedQualifier = value; }
        }

        public string Delimiter
        {
            get { return m_QualifierDelimiter; }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    m_QualifierDelimiter = value;
                }
            }
        }

        /// <summary>
        /// Retrieves name of qualifier
        /// </summary>
        public string QualifierName
        {
            get { return m_QualifierNameString; }
        }

        /// <summary>
        /// Retrieves the string-based value of the data.
        /// </summary>
        public string QualifierRawValue
        {
            get { return m_QualifierRawValue; }
        }

        /// <summary>
        /// Retrieves the qualifier value.  
        /// </summary>
        public MatMLXmlTextReader.Qualifier QualifierEnum
        {
            get { return m_QualifierEnum; }
        }

        /// <summary>
        /// Parses if necessary and retrieves qualifier values contained in array.
        /// If qualifier is not multi-valued, array contains only one value.
        /// </summary>
        public List<string> ParsedValues
        {
            get
            {
                // The values are split once, on first access. Changing Delimiter after that does
                // not split them again.
                if (m_QualifierParsedValue == null)
                    SplitQValue();
                return m_QualifierParsedValue;
            }
        }

        protected void SplitQValue()
        {
            // A null or empty raw value gives an empty list, never a list holding one empty
            // string. Otherwise empty entries are kept, so "a,,b" gives three values.
            string[] parsedStrArray = String.IsNullOrEmpty(m_QualifierRawValue)
                ? new string[0]
                : m_QualifierRawValue.Split(new string[] { m_QualifierDelimiter }, StringSplitOptions.None);

            //Check if the split array actually contains something
            m_QualifierParsedValue = new List<string>();
            if (String.IsNullOrEmpty(m_QualifierRawValue))
                return;
            if (parsedStrArray.Length > 0)
            {
                foreach (var item in parsedStrArray)
                {
                    m_QualifierParsedValue.Add(item);
                }
            }
        }
        #endregion
    }
}
