using System;

namespace Melmedex.EngineeringData.DataProvider
{
  /// <summary>
  /// Contains information about when an IDataItem has CategoryItems added to it.
  /// </summary>
  public class CategoryItemCollChangedEventArgs : EventArgs
  {
    /// <summary>
    /// The name of the added CategoryItem. Note that this is the display name, not the leaf name
    /// </summary>
    public readonly string DisplayName;

    /// <summary>
    /// The relative Id for the added CategoryItem.
    /// </summary>
    public readonly string RelativeID;

    /// <summary>
    /// Both values are stored as given, with no null or empty check.
    /// </summary>
    public CategoryItemCollChangedEventArgs(string displayName, string relativeID)
    {
      this.RelativeID = relativeID;
      this.DisplayName = displayName;
    }
  }
}
