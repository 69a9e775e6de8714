/*
 * Replaces the Alive flag of goals in Optimization containers with a CreationTimeStamp member
 * during project migration. Visit lets the walk enter Containers. For each Optimization Container
 * it scans the objects in stored order and rewrites the member-data of every ParametricGoal. A
 * running counter gives live goals increasing stamps, and goals judged inactive get 0. Each
 * Container node ends the walk beneath it.
 */
namespace Melmedex.DesignXplorer.Commands.MigrationHandlers
{
  using Melmedex.DesignXplorer.API.Optimization;
  using System.Collections.Generic;
  using System.Globalization;
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataSpecs;
  using Melmedex.Core.Locale;
  using Melmedex.Core.Persistence;
  using Melmedex.Core.Persistence.Migration;
  using Melmedex.DesignXplorer.OptimizationEngine;
  using Melmedex.Utilities;
  using ScriptSyntaxHelper = Melmedex.Utilities.ScriptSyntaxHelper;

  /// <summary>
  /// Replaces the Alive property of the ParametricGoal entities by a CreationTimeStamp property.
  /// </summary>
  public class ParametricGoalAlivePropertyMigrationHandler : MigrationHandlerBase
  {
    #region Constructor

    /// <summary>
    /// Constructs the ParametricGoalAlivePropertyMigrationHandler.
    /// </summary>
    public ParametricGoalAlivePropertyMigrationHandler()
      : base(Owned.By<Addin>("Create CreationTimeStamp property"),
             "This migration handler creates the CreationTimeStamp property for a ParametricGoal entity and removes the Alive property.",
             PersistenceScope.Project)
    {
    }
    #endregion

    #region Interface implementation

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
          if (containerType.Equals("Melmedex.DesignXplorer.Commands.Addin:Optimization"))
          {
            // The counter starts at 1 for each Optimization container and rises once per
            // ParametricGoal, whatever stamp that goal receives. Example: goals with Alive=True,
            // then Alive=False, then no Alive but a valid Objective get 1, 0 and 3.
            long creationTime = 1;
            foreach (IStorageObjectWriter storageObject in writerObject.Objects)
            {
              if (storageObject.Name.Equals("Object"))
              {
                var type = storageObject.ReadString("class-type");
                if (type.Equals("ParametricGoal"))
                {
                  var dsMembers = new Dictionary<string, string>(ProjectPersistDataHelper.GetDataObjectMembers(storageObject));
                  // A goal with no member data aborts the migration with MigrationException.
                  if (dsMembers.Count == 0)
                    throw new MigrationException(Message.Format("No object member data was found to convert property data for handler: {0}", FullyQualifiedHandlerName));

                  enumGoalId objective = enumGoalId.INVALID_OBJECTIVE;
                  string stringValue;
                  // Enum.Parse throws on text that names no enumGoalId member; a goal without an
                  // Objective member counts as INVALID_OBJECTIVE.
                  if (dsMembers.TryGetValue("Objective", out stringValue))
                    objective = (enumGoalId)System.Enum.Parse(typeof(enumGoalId), stringValue);
                  string alive;
                  // When Alive is absent, the stamp depends only on whether the goal has a valid
                  // Objective.
                  if (dsMembers.TryGetValue("Alive", out alive))
                  {
                    bool isAlive;
                    // Alive text that bool.TryParse rejects counts as false and gives a stamp of
                    // 0.
                    if (!bool.TryParse(alive, out isAlive))
                      isAlive = false;

                    dsMembers.Remove("Alive");
                    // Dictionary.Add requires that no CreationTimeStamp member exists yet; one
                    // already present raises ArgumentException. Invariant-culture formatting keeps
                    // the stamp as plain digits on any locale.
                    dsMembers.Add("CreationTimeStamp", isAlive ? creationTime.ToString(CultureInfo.InvariantCulture) : "0");
                  }
                  else
                    dsMembers.Add("CreationTimeStamp", (objective != enumGoalId.INVALID_OBJECTIVE) ? creationTime.ToString(CultureInfo.InvariantCulture) : "0");

                  var updatedMemberData = ScriptSyntaxHelper.ConvertDictionaryToString(dsMembers, true);
                  // The rebuilt dictionary replaces the goal's whole member-data string.
                  storageObject.WriteString("member-data", updatedMemberData);

                  // Incremented after every goal, so the stamps skip the numbers of goals that
                  // received 0.
                  ++creationTime;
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
  }
}
