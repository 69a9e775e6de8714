using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using System;

namespace Melmedex.EngineeringData.Gui.Models
{
    /// <summary>
    /// Data Structure to store Object Information.
    /// </summary>
    public class ASImInfo
    {
        #region Properties
        /// <summary>
        /// Gets Label Value
        /// </summary>
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }
        /// <summary>
        /// Gets EngDatContainer Value
        /// </summary>
        public DataObjectContainer EngDataContainer
        {
            get { return _EngDataContainer; }
            set { _EngDataContainer = value; }
        }
        #endregion
        #region Fields 
        /// <summary>
        /// Field for label value
        /// </summary>
        private string _label = string.Empty;
        /// <summary>
        /// Stays null until set, so readers must handle a missing container.
        /// </summary>
        private DataObjectContainer _EngDataContainer = null;
        #endregion
    }
}
