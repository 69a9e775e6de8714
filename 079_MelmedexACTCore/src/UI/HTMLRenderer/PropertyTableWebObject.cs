using System.Collections.Generic;

using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
  /// <summary>
  /// Settings and callbacks for an editable property table, serialized to JSON with only
  /// JsonProperty members included.
  /// </summary>
  [JsonObject(MemberSerialization.OptIn)]
  public class PropertyTableWebObject : DataWebObject
  {
    public PropertyTableWebObject(string name)
      : base(name)
    {
    }

    /// <summary>
    /// Not set by the constructor, so it stays null until a caller assigns it.
    /// </summary>
    [JsonProperty]
    public List<PropertiesWebObject> PropertiesRows
    {
      get;
      set;
    }

    /// <summary>
    /// Number of rows that sould be visible at the same y time without scrolling.
    /// </summary>
    [JsonProperty]
    public int RowCount
    {
      get;
      set;
    }
    /// <summary>
    /// Indicates that the plusminus buttons for adding and deleteing rows should be visible.
    /// </summary>
    [JsonProperty]
    public bool CanAddDelete
    {
      get;
      set;
    }
    /// <summary>
    /// Indicates if the first checkbox colmun should be visible that allows selecting and unselecting rows.
    /// </summary>
    [JsonProperty]
    public bool CanSelect
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates if only one row is allowed to be selected at the same time.
    /// </summary>
    [JsonProperty]
    public bool OnlyOneSelect
    {
      get;
      set;
    }

    /// <summary>
    /// Represents the initial width of all the columns. Columns are then dynamically resized equally in order to fill horizontally the space of the parent container.
    /// </summary>
    [JsonProperty]
    public int ColumnWidth
    {
      get;
      set;
    }

    /// <summary>
    /// Sent to the page together with the rows.
    /// </summary>
    [JsonProperty]
    public bool IsValid
    {
      set;
      get;
    }

    /// <summary>
    /// Callbacks the page calls when rows are added, deleted, selected or unselected.
    /// </summary>
    [JsonProperty]
    public CallbackWebObject AddRowCalled
    {
      get;
      set;
    }

    [JsonProperty]
    public CallbackWebObject DeleteRowsCalled
    {
      get;
      set;
    }

    [JsonProperty]
    public CallbackWebObject SelectRowsCalled
    {
      get;
      set;
    }

    [JsonProperty]
    public CallbackWebObject UnselectRowsCalled
    {
      get;
      set;
    }

    [JsonProperty]
    public string DecimalSeparator
    {
      get;
      set;
    }

    #region Triggers

    [JsonProperty]
    public bool TriggerAddRowButtonClick
    {
      get;
      set;
    }

    [JsonProperty]
    public int TriggerDeleteRowButtonClick
    {
      get;
      set;
    }

    [JsonProperty]
    public bool TriggerDeleteSelectedRowsButtonClick
    {
      get;
      set;
    }

    [JsonProperty]
    public int TriggerSelectUnselectRowClick
    {
      get;
      set;
    }

    [JsonProperty]
    public bool TriggerSelectUnselectAllRowsClick
    {
      get;
      set;
    }

    [JsonProperty]
    public int TriggerPropertyEdit
    {
      get;
      set;
    }
    #endregion
  }
}
