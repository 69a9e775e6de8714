namespace Melmedex.DesignXplorer.Commands.MigrationHandlers
{
  using System;
  using System.Collections.Generic;
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataSpecs;
  using Melmedex.Core.Locale;
  using Melmedex.Core.Persistence;
  using Melmedex.Core.Persistence.Migration;
  using Melmedex.Utilities;

  /// <summary>
  /// Handles delete Converged property for Correlation Model/Response Surface Model/Optimization Model
  /// Converged property is not used by the script syntax and its isn't removed when the persistence version is upgraded
  /// This handler updates the project persistence version to a new one.
  /// </summary>
  public class DeleteConvergedPropertyMigrationHandler : MigrationHandlerBase
  {
    #region Ctor

    /// <summary>
    /// Constructs the DeleteConvergedPropertyMigrationHandler for the given persisted extension.
    /// </summary>
    public DeleteConvergedPropertyMigrationHandler()
      : base(Owned.By<Addin>("Delete Converged property"),
             "This migration handler deletes the Converged property from Correlation, Response Surface and Optimization models.",
             PersistenceScope.Project)
    {
      // Only objects whose class-type is exactly one of these names are edited; matching is
      // case-sensitive.
      _entityTypes = new List<string>() {
         "CorrelationModel",
         "ResponseSurfaceModel",
         "OptimizationModel",
      };
      // Container types are matched against the full "container-type" string, so these names must
      // match that value exactly.
      _targetContainerTypes = new List<string>() {
        "Melmedex.DesignXplorer.Commands.Addin:Correlation",
        "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface",
        "Melmedex.DesignXplorer.Commands.Addin:Optimization"
      };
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
      // Returning true lets the visitor go down into each Container under Containers.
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
                if (_entityTypes.Contains(type))
                {
                  DeleteProperties(storageObject);
                }
              }
            }
          }
        }
        // Returning false for every Container, matching or not, keeps the visitor from walking its
        // children again after the objects were edited here.
        return false;
      }

      return base.Visit(writerObject, context);
    }
    #endregion

    #region Implementation

    private void DeleteProperties(IStorageObjectWriter objectStorage)
    {
      // The members are copied into a new dictionary so that removing a key does not change the
      // helper's result.
      var dsMembers = new Dictionary<string, string>(ProjectPersistDataHelper.GetDataObjectMembers(objectStorage));
      // An object with no member data at all is treated as corrupt and stops the migration, rather
      // than being skipped.
      if (dsMembers.Count == 0)
          throw new Melmedex.Core.Persistence.Migration.MigrationException(Message.Format("No object member data was found to delete property data for handler: {0}", FullyQualifiedHandlerName));

      // Delete the properties.
      List<String> deletedProperties = new List<string>();

      // A missing Converged member is only traced, so running the handler on an object that was
      // already migrated leaves it unchanged.
      if (dsMembers.Remove(_propName))
        deletedProperties.Add(_propName);
      else
        TraceWriter.WriteLine("    No property named {0} was found from data object {1} in order to delete it.",_propName, objectStorage.SubName);

      // Update the DataModel to the new properties
      if (deletedProperties.Count > 0)
      {
        // The member data is rewritten and the deletion signalled only when something was removed,
        // so untouched objects keep their stored text byte for byte.
        var updatedMemberData = ProjectPersistDataHelper.ConvertDictionaryToString(dsMembers);
        objectStorage.WriteString("member-data", updatedMemberData);

        // The object's SubName is parsed as its data identifier, so the signal names the same
        // entity the member data belongs to.
        DataIdentifier di = DataIdentifier.Parse(objectStorage.SubName);

        // Signal that we deleted the property
        MigrationManager.SignalPersistedEntityPropertiesDeleted(DataReference.CreateUnbound(di), deletedProperties);
      }
    }

    #endregion



    private const string _propName = "Converged";

    private readonly List<string> _targetContainerTypes;

    private readonly List<string> _entityTypes;
  }
}
