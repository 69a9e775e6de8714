namespace Melmedex.DesignXplorer.Commands.MigrationHandlers
{
  using System.Collections.Generic;
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataSpecs;
  using Melmedex.Core.Locale;
  using Melmedex.Core.Persistence;
  using Melmedex.Core.Persistence.Migration;
  using Melmedex.DesignXplorer.DataModel;
  using Melmedex.Utilities;

  /// <summary>
  /// Handles upgrading Parameter Set Changed property.
  /// This handler updates the project persistence version to a new one.
  /// </summary>
  public class ParameterSetChangesUpdateMigrationHandler : MigrationHandlerBase
  {
    #region Ctor

    /// <summary>
    /// Constructs the ParameterSetChangesUpdateMigrationHandler for the given persisted extension.
    /// </summary>
    public ParameterSetChangesUpdateMigrationHandler()
      : base(Owned.By<Addin>("Update ParameterSetChanged property"),
             "This migration handler updates the ParameterSetChanged definition for all the ParametricContextDataObjects.",
             PersistenceScope.Project)
    {
      // Capacity 3 matches the three container types added below.
      _targetContainerTypes = new List<string>(3);
      _targetContainerTypes.Add("Melmedex.DesignXplorer.Commands.Addin:Correlation");
      _targetContainerTypes.Add("Melmedex.DesignXplorer.Commands.Addin:DOE");
      _targetContainerTypes.Add("Melmedex.DesignXplorer.Commands.Addin:Optimization");
    }
    #endregion
    #region Implementation

    /// <summary>
    /// Updates ParameterSetChanged property.
    /// </summary>
    /// <param name="objectStorage">The object from which to update ParameterSetChanged property.</param> 
    private void UpdateParameterSetChangesProperty(IStorageObjectWriter objectStorage)
    {
      // A copy, so that the rewrite does not change the helper's dictionary.
      var dsMembers = new Dictionary<string, string>(ProjectPersistDataHelper.GetDataObjectMembers(objectStorage));
      if (dsMembers.Count == 0)
          throw new Melmedex.Core.Persistence.Migration.MigrationException(Message.Format("No object member data was found to update property data for handler: {0}", FullyQualifiedHandlerName));

      // Add "All" key with the same value as the old ParameterSetChanged has
      Dictionary<string, string> map = new Dictionary<string, string>(1);
      // The new format is a map keyed by change category; when the old property is missing, the
      // "All" category starts as None.
      map.Add("All", enumParameterSetChangeTypes.None.ToString());

      // Get the old ParameterSetChanged property string value
      string propertyValue;
      // For example, an old value of "Added" becomes a nested map of All=Added, stored as a single
      // string.
      if (dsMembers.TryGetValue("ParameterSetChanged", out propertyValue))
      {
        map["All"] = propertyValue;

        // The old key has to be removed before the Add below, otherwise Add would throw on a
        // duplicate key.
        dsMembers.Remove("ParameterSetChanged");
      }
      else 
        TraceWriter.WriteLine("    No property named {0} was found from data object {1} in order to update it.", "ParameterSetChanged", objectStorage.SubName);

      // Add the new ParameterSetChanged property   
      dsMembers.Add("ParameterSetChanged", ProjectPersistDataHelper.ConvertDictionaryToString(map));
      // The object is always rewritten, including when the old property was missing.
      var updatedMemberData = ProjectPersistDataHelper.ConvertDictionaryToString(dsMembers);
      objectStorage.WriteString("member-data", updatedMemberData);
    }
    #endregion

    #region Interface Implementation

    /// <summary>
    /// Visits an item in the persistence document and supports updating entities represented by the item
    /// and child items.
    /// </summary>
    /// <param name="writerObject">The storage object.</param>
    /// <param name="context">The context.</param>
    /// <returns>Returns true to continue visiting child items; false otherwise.</returns>
    public override bool Visit(IStorageObjectWriter writerObject, XmlStorageVisitorContext context)
    {
      if (writerObject.Name == "Containers")
        return true;

      if (writerObject.Name == "Container")
      {
        MethodResult<string> containerTypeResult = writerObject.TryReadString("container-type");
        if (containerTypeResult.Success)
        {
          string containerType = containerTypeResult.ResultObject;
          if (_targetContainerTypes.Contains(containerType))
          {
            foreach (IStorageObjectWriter storageObject in writerObject.Objects)
            {
              if (storageObject.Name.Equals("Object"))
              {
                var type = storageObject.ReadString("class-type");
                // Only ParametricContext objects are converted; the comparison is exact and
                // case-sensitive.
                if ("ParametricContext" == type)
                {
                  UpdateParameterSetChangesProperty(storageObject);
                }
              }
            }
          }
        }
        return false;
      }

      return base.Visit(writerObject, context);
    }
    #endregion
    #region Fields

    private readonly List<string> _targetContainerTypes;
    #endregion
  }
}
