using System.Collections.Generic;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
  /// <summary>
  /// Read-only view of one metadata entry. Each Has* flag tells whether the matching value was
  /// present, so a limit or count is meaningful only when its flag is true.
  /// </summary>
  public interface IMetaloadData
  {
    #region Presence Properties
    /// <summary>
    /// Flag to indicate if the current load data is data that Melmedex cannot process at this time.
    /// </summary>
    bool DataIsDash { get; }

    /// <summary>
    /// Flag to indicate if there was any data in the data element.
    /// </summary>
    bool HasData { get; }

    /// <summary>
    /// Indicates that the associated Data element had the units qualifier.
    /// </summary>
    bool IsQualified { get; }

    /// <summary>
    /// True if there is an upper limit; false if otherwise.
    /// </summary>
    bool HasUpperLimit { get; }

    /// <summary>
    /// True if there is a lower limit; false if otherwise.
    /// </summary>
    bool HasLowerLimit { get; }

    /// <summary>
    /// Flag to indicate if there was a usage of the MinEntries occurrence.
    /// </summary>
    bool HasMinEntries { get; }

    /// <summary>
    /// Flag to indicate if there was a usage of the MaxEntries occurrence.
    /// </summary>
    bool HasMaxEntries { get; }

    /// <summary>
    /// Flag to indicate if there was a usage of the InitOccurrences occurrence.
    /// </summary>
    bool HasInitOccurrences { get; }

    /// <summary>
    /// Flag to indicate if there was a usage of the MinOccurrences occurrence.
    /// </summary>
    bool HasMinOccurrences { get; }

    /// <summary>
    /// Flag to indicate if there was a usage of the MaxOccurrences occurrence.
    /// </summary>
    bool HasMaxOccurrences { get; }
    #endregion Presence Properties

    #region Data Properties
    /// <summary> 
    /// The name of the data element. 
    /// </summary>
    string Name { get; }

    /// <summary>
    /// The format used when appending a name to the Parameter name.
    /// </summary>
    string AppendFormat { get; }

    /// <summary>
    /// The name to append to the Parameter name for Sax readers where
    /// certain dictionary entries have more than one name, using the Binder meta
    /// tag as the Parameter name and one or more of the other Binder names to
    /// depict different task(s).
    /// </summary>
    string AppendName { get; }

    /// <summary>
    /// Details describing the metaload data.
    /// </summary>
    MetadataDetails Details { get; }

    /// <summary> 
    /// List of the data values from within the DataFormat appdendix. 
    /// </summary>
    /// <remarks>
    /// Any of the entries in this list requires a full cast into the appropriate data type.
    /// </remarks>
    List<string> DataList { get; }

    /// <summary> 
    /// The data format for the Data element that uses ?, *, # syntax.
    /// </summary> 
    string DataFormat { get; }

    /// <summary>
    /// ID of the staging area element in the BackEnd that will hold the data
    /// </summary>
    string ID { get; }

    /// <summary>
    /// Upper limit
    /// </summary>
    string UpperLimit { get; }

    /// <summary>
    /// Lower limit
    /// </summary>
    string LowerLimit { get; }

    /// <summary>
    /// If the occurrence showed up, this is how many maximum that are allowed.
    /// </summary>
    int MaxEntries { get; }

    /// <summary>
    /// If the occurrence showed up, this is how many minimum that are allowed.
    /// </summary>
    int MinEntries { get; }

    /// <summary>
    /// If the occurrence showed up, this is how many maximum that are allowed.
    /// </summary>
    int MaxOccurrences { get; }

    /// <summary>
    /// If the occurrence showed up, this is how many minimum that are allowed.
    /// </summary>
    int MinOccurrences { get; }

    /// <summary>
    /// If the occurrence showed up, this is the initial number of occurrences.
    /// </summary>
    int InitOccurrences { get; }
    #endregion Data Properties

    #region Reader Elements
    /// <summary>
    /// Enumerates all of the qualifiers.
    /// </summary>
    IEnumerable<QualifierLoadData> AllQualifiers
    {
      // Enumerates the qualifiers that belong to this entry; QualifierCount gives their number
      // without walking this sequence.
      get;
    }

    /// <summary>
    /// The number of Qualifier Loads.
    /// </summary>
    int QualifierCount
    {
      // Should agree with the number of items AllQualifiers yields, so callers can size buffers or
      // skip empty entries up front.
      get;
    }

    /// <summary>
    /// Gets the parent material data. Note that this is not the parent element, since this could be a metadata
    /// </summary>
    MaterialLoadData ParentMaterialData
    {
      // This is the owning material, which can differ from the enclosing element when the entry
      // sits inside another metadata block, so don't walk element parents to reach it.
      get;
    }

    /// <summary>
    /// Object that contains the data specific to the SAX processing.
    /// </summary>
    MatMLSaxData Data { get; }

    /// <summary>
    /// Load state shared across entries rather than owned by this one; anything changed through it
    /// is seen by every entry that holds the same instance.
    /// </summary>
    SharedLoadData SharedData { get; }
    #endregion Reader Elements

    #region Glossary properties
    /// <summary>
    /// The semi-colon delimited list of synonyms for this metadata element
    /// </summary>
    string GlossarySynonymList { get; }

    /// <summary>
    /// Gets the definition of this metadata element.
    /// </summary>
    string GlossaryDefinition { get; }
    #endregion
  }
}
