/*
 * Turns on filter bounds for the variable objects of the design points parallel chart when a
 * project is migrated. Visit lets the walk enter Containers. In a Container of the graphics add-in
 * type, it scans the Objects, picks Variable objects whose object-name starts with
 * DesignPointsParallel_Chart, and rewrites their IsFilterBoundsEnabled member to True. Every
 * Container node ends the walk beneath it.
 */
namespace Melmedex.DesignXplorer.Commands.MigrationHandlers
{
  using System.Collections.Generic;
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataSpecs;
  using Melmedex.Core.Locale;
  using Melmedex.Core.Persistence;
  using Melmedex.Core.Persistence.Migration;
  using Melmedex.Utilities;
  using ScriptSyntaxHelper = Melmedex.Utilities.ScriptSyntaxHelper;

  /// <summary>
  /// Handles enable filtering for the Design Points Parallel Variable.
  /// </summary>
  public class EnableFilteringForDesignPointsParallelChartMigrationHandler : MigrationHandlerBase
  {
    #region Ctor

    /// <summary>
    /// Constructs the EnableFilteringForDesignPointsParallelChartMigrationHandler for the given persisted extension.
    /// </summary>
    public EnableFilteringForDesignPointsParallelChartMigrationHandler()
      : base(Owned.By<Addin>("Enable Filtering for DesignPointsParallelChart"),
             "This migration handler sets to true the IsFilterBoundsEnabled property of the DesignPointsParallelChart variables.",
             PersistenceScope.Project)
    {
    }

    #endregion

    #region Implementation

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
          // The instance string Equals compares ordinally and case-sensitively, so only this exact
          // container type is edited.
          if (containerType.Equals("Melmedex.Graphics.GraphicsAddin:graphics"))
          {
            foreach (IStorageObjectWriter storageObject in writerObject.Objects)
            {
              if (storageObject.Name.Equals("Object"))
              {
                var name = storageObject.ReadString("object-name");
                // Any object-name with this prefix matches, for example
                // DesignPointsParallel_Chart2 as well as DesignPointsParallel_Chart itself.
                if (name.StartsWith("DesignPointsParallel_Chart"))
                {
                  var type = storageObject.ReadString("class-type");
                  if (type.Equals("Variable"))
                  {
                    // An empty member dictionary on a matching variable aborts the whole migration
                    // with MigrationException.
                    var dsMembers = new Dictionary<string, string>(ProjectPersistDataHelper.GetDataObjectMembers(storageObject));
                    if (dsMembers.Count == 0)
                      throw new MigrationException(Message.Format("No object member data was found to convert property data for handler: {0}", FullyQualifiedHandlerName));

                    string stringValue;
                    // The flag is overwritten only when the member already exists; a variable
                    // without IsFilterBoundsEnabled is left untouched and gets no new member. Any
                    // earlier value, including False, becomes the string True.
                    if (dsMembers.TryGetValue("IsFilterBoundsEnabled", out stringValue))
                    {
                      dsMembers["IsFilterBoundsEnabled"] = bool.TrueString;
                      var updatedMemberData = ScriptSyntaxHelper.ConvertDictionaryToString(dsMembers, true);
                      // The rebuilt dictionary replaces the object's whole member-data string.
                      storageObject.WriteString("member-data", updatedMemberData);
                    }
                  }
                }
              }
            }
          }
        }
        // Graphics containers are processed here in full, so their children are not visited again.
        return false;
      }

      return base.Visit(writerObject, context);
    }
    #endregion
  }
}
