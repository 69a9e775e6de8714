/*
 * Strips obsolete presentation properties from persisted chart objects during project migration.
 * The migration walker calls Visit for each storage node. The Containers node lets the walk
 * continue into its children. For each Container node whose container-type is a target type, chart
 * Objects are filtered by class-type and passed to DeleteProperties, and the walk then stops below
 * that container. DeleteProperties rewrites the object's member-data without the listed properties
 * and reports the removal to MigrationManager. The three lists are filled once in the constructor
 * and only read afterwards.
 */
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
  /// Handles delete chart's properties, Style and ChartTypeName, which are no longer used by the product.
  /// This handler updates the project persistence version to a new one.
  /// </summary>
  public class DeletePropertiesFromChartMigrationHandler : MigrationHandlerBase
  {
    #region Ctor

    /// <summary>
    /// Constructs the DeletePropertiesFromChartMigrationHandler for the given persisted extension.
    /// </summary>
    public DeletePropertiesFromChartMigrationHandler()
      : base(Owned.By<Addin>("Delete Chart's properties"),
             "This migration handler deletes the Style and ChartTypeName properties from all the charts.",
             PersistenceScope.Project)
    {
        // Sixteen chart class-type values whose objects are edited; List.Contains compares exactly
        // and case-sensitively, so any other spelling is passed over.
        _entityTypes = new List<string>() {
         "ConvergenceCurvesChart",
         "CorrelationMatrixChart",
	       "CorrelationScatterChart",
	       "DesignPointsCurvesChart",
	       "DesignPointsParallelChart",
        "DeterminationHistogramChart",
        "DeterminationMatrixChart",
	       "DistributionChart",
	       "LocalSensitivityChart",
	       "PredictedvsObservedScatterChart",
	       "ResponseChart",
	       "SamplesChart",
	       "SensitivitiesChart",
	       "SpiderChart",
	       "StatisticsChart",
	       "TradeoffChart"        
      };
      // Only charts inside DOE and Evaluate containers are touched; the same chart class in any
      // other container type keeps its properties.
      _targetContainerTypes = new List<string>() {
        "Melmedex.DesignXplorer.Commands.Addin:DOE",
        "Melmedex.DesignXplorer.Commands.Addin:Evaluate"
      };
            // Removal is tried in this order for every matching chart, so this is also the order
            // of the names reported as deleted.
            _propNames = new List<string>() {"Style", "ChartTypeName", "ChartType", "Icon"};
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
      // Returning true lets the walker descend into the individual Container nodes.
      if (writerObject.Name == "Containers")
        return true;

      if (writerObject.Name == "Container")
      {
        // A container without a readable container-type is not edited, but it still ends the
        // descent through the return below.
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
                // ReadString has no success flag, unlike TryReadString, so every Object in a
                // target container is expected to carry a class-type.
                var type = storageObject.ReadString("class-type");
                if (_entityTypes.Contains(type))
                {
                  DeleteProperties(storageObject);
                }
              }
            }
          }
        }
        // Containers are handled entirely in this method, so the walker is told not to visit their
        // children again.
        return false;
      }

      // Nodes other than Containers and Container fall back to the base handler's decision.
      return base.Visit(writerObject, context);
    }
    #endregion

    #region Implementation

    private void DeleteProperties(IStorageObjectWriter objectStorage)
    {
      // Works on a copy of the parsed member dictionary, so nothing in storage changes until
      // WriteString below. An object with no members at all aborts the migration with a
      // MigrationException.
      var dsMembers = new Dictionary<string, string>(ProjectPersistDataHelper.GetDataObjectMembers(objectStorage));
      if (dsMembers.Count == 0)
          throw new Melmedex.Core.Persistence.Migration.MigrationException(Message.Format("No object member data was found to delete property data for handler: {0}", FullyQualifiedHandlerName));

      // Delete the properties.
      List<String> deletedProperties = new List<string>();

            // A missing name only writes a trace line. Example: a chart holding Style and Icon but
            // not ChartTypeName or ChartType ends with deletedProperties [Style, Icon] and two
            // trace lines.
            foreach(string propName in _propNames) { 
      if (dsMembers.Remove(propName))
        deletedProperties.Add(propName);
      else 
        TraceWriter.WriteLine("    No property named {0} was found from data object {1} in order to delete it." ,propName, objectStorage.SubName);
            }

      // Update the DataModel to the new properties
      if (deletedProperties.Count > 0)
      {
        // The member-data string is rebuilt and rewritten only when something was removed, so
        // charts already free of these properties keep their stored text unchanged.
        var updatedMemberData = ProjectPersistDataHelper.ConvertDictionaryToString(dsMembers);
        objectStorage.WriteString("member-data", updatedMemberData);

        // The object's SubName is parsed as a data identifier so that MigrationManager can be told
        // which persisted entity lost which properties.
        DataIdentifier di = DataIdentifier.Parse(objectStorage.SubName);

        MigrationManager.SignalPersistedEntityPropertiesDeleted(DataReference.CreateUnbound(di), deletedProperties);
      }
    }
    #endregion

    #region Fields

    private readonly List<string> _targetContainerTypes;
    private readonly List<string> _entityTypes;
    private readonly List<string> _propNames;

    #endregion
  }
}
