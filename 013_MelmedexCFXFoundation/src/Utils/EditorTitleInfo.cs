using System;
using Melmedex.Core.Commands;

namespace Melmedex.CFX.Foundation.Utils
{
    /// <summary>
    /// Class encapsulates all information displayed on the title bar of an editor.
    /// </summary>
    public class EditorTitleInfo
    {
        private String _systemName = "";
        private String _coordinates = "";

        // True if anything has been modified since last call to Reset()
        private bool _isModified = false;

        /// <summary>
        /// Gets/Sets the name of the system.  This is the name used by the Workbench UI.  Sets
        /// the internal flag if the name changes.
        /// </summary>
        public String SystemName
        {
            get { return _systemName; }
            set 
            {
                // Setting the same value again leaves the flag unchanged.
                if (value != _systemName)
                {
                    _systemName = value;
                    _isModified = true;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the transformation of the geometry.  This is displayed in Workbench as it is 
        /// representative of the "analysis domain".  Sets the internal flag if the value changes.
        /// </summary>
        public String Coordinates
        {
            get { return _coordinates; }
            set
            {
                if (value != _coordinates)
                {
                    _coordinates = value;
                    _isModified = true;
                }
            }
        }

        /// <summary>
        /// Queries whether anything has been modified since last call to Reset().
        /// </summary>
        public bool HasBeenModified()
        {
            return _isModified;
        }

        /// <summary>
        /// Resets the internal flag indicating that a value has been modified.
        /// </summary>
        public void Reset()
        {
            // Clears only the flag; the stored values stay as they are.
            _isModified = false;
        }
    }
}
