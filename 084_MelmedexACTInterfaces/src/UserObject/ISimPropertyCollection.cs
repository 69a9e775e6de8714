using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Interfaces.UserObject
{
    /// <summary>
    /// Interface describing a property group object.  Inherits from ISimProperty.  All methods
    /// described in ISimProperty are available to this object.
    /// 
    /// This object is the parent object for tables (which are a type of property group as well.
    /// </summary>
    [PublishedAttribute]
    [PublishedApplication("All")]
    public interface ISimPropertyGroup : ISimProperty
    {
        /// <summary>
        /// Property that describes how the properties contained in the previous category are
        /// to be displayed in the UI.
        /// </summary>
        /// <remarks>
        /// (from the UI) The ISimPropertyGroup.Display property determines the way properties are
        /// displayed in the Properties pane in the graphical user interface when its parent object
        /// is selected in the Model tree. Typically (but not always) the returned value matches the
        /// specified value of the Group property in the SVB associated with this class. 
        /// </remarks>
        [PublishedAttribute]
        PropertyDisplayEnum Display { get; }
        /// <summary>
        /// Property containing a collection of all properties contained in this category.
        /// </summary>
        [PublishedAttribute]
        IPropertyCollection Properties { get; }
        /// <summary>
        /// Go through the collection belonging to the model and gather all
        /// descendants (in a flat list).
        /// </summary>
        [PublishedAttribute]
        IEnumerable<ISimProperty> AllDescendants { get; }
    }

    /// <summary>
    /// A table is a special type of group, which is essentially a table describing related properties
    /// in rows and columns.
    /// 
    /// This interface inherits from the ISimPropertyGroup interface.  All methods specified in that
    /// interface are available to derivative objects.
    /// </summary>
    [PublishedAttribute]
    [PublishedApplication("All")]
    public interface ISimPropertyTable : ISimPropertyGroup
    {
        /// <summary>
        /// Saves the active row as a preview row.
        /// </summary>
      
        [PublishedAttribute]
        void SaveActiveRow();

        /// <summary>
        /// Adds a forward row to the table.  This is used when adding connections for contact
        /// </summary>
        [PublishedAttribute]
        void AddRow();
        /// <summary>
        /// Deletes the row at the passed index from the table.
        /// </summary>
        /// <param name="index">The index of the row to delete.</param>
        [PublishedAttribute]
        void DeleteRow(Int32 index);
        /// <summary>
        /// Gets the number of total rows contained in the table.
        /// </summary>
        [PublishedAttribute]
        Int32 RowCount { get; }
        /// <summary>
        /// Gets or sets the index of the active row.
        /// </summary>
        [PublishedAttribute]
        Int32 ActiveRow { get; set; }
          /// <summary>
        /// State of tabular data. This is used for Descriptors and Import. \ref ref_pub_graphical_user_interface_1 
        /// This is used to access the state of the data.
        /// </summary>
        [PublishedAttribute]
        ValidStateEnum ValidState { get; set; }
        /// <summary>
        /// Updated state. This is used for Descriptors and Import.
        /// This is used to indicate when the state gets updated.
        /// </summary>
        [PublishedAttribute]
        UpdateStateFreqEnum UpdateStateFreq { get; set; }

    }
}
