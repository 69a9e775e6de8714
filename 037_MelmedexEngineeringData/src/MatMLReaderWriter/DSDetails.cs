using System;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    /// <summary>
    /// Holds the name, ID, type and notes given when it was created, and every field can be
    /// reassigned.
    /// </summary>
    public class DSDetails
    {
        #region Members

        private string _name, _ID, _type, _notes;

        #endregion

        /// <summary>
        /// Initializes a new instance of the DSDetails class with the provided data.
        /// </summary>
        /// <param name="name">Metadata name</param>
        /// <param name="ID">Metadata id</param>
        /// <param name="type">Metadata type</param>
        /// <param name="notes">Metadata notes</param>
        internal DSDetails(string name, string ID, string type, string notes)
        {
            _name = name;
            _ID = ID;
            _type = type;
            _notes = notes;
        }

        #region Properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        #endregion
    }
}
