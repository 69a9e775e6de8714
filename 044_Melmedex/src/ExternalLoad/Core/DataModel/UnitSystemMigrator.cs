using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Units;
using Melmedex.Units.Commands;
using Melmedex.Units.Queries;
using Melmedex.ExternalModel.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using EXTDataClass = Melmedex.ExternalModel.Core.DataModel.ExternalModelFileDataProperty;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalLoad.Common;
using Melmedex.Addins.Infrastructure.Units.ConsistentUnits;
using Melmedex.Utilities;
using UnitConversionType = Melmedex.Addins.Infrastructure.Units.ConsistentUnits.ConsistentUnitSystems.Group;

namespace Melmedex.ExternalLoad.Core.DataModel {
	internal class UnitSystemMigrator {
        internal static void Migrate(PersistenceContext context, Addin addin) {
            Version migrateUnitsVersion = new Version(17, 2, 0, 0);
            if (addin.PersistedVersion >= migrateUnitsVersion)
            {
                return;
            }

            UpdateFileDataRecords(context);
        }

		private static void UpdateFileDataRecords(PersistenceContext context) {
			foreach (DataContainerReference setupContainerReference in context.CommandContext.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
			{
				// Identifiers are filled first, so the unit pass's messages, which quote
				// FileIdentifier, see the newly assigned value.
				UpdateFileDataIdentifier(context.CommandContext, setupContainerReference);
				UpdateFileDataUnits(context.CommandContext, setupContainerReference);
			}
		}

		private static void UpdateFileDataIdentifier(IFullContext context, DataContainerReference setupContainerReference) {
			IEnumerable<DataReference> extDataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, setupContainerReference, "ExternalModelFileDataProperty");
            foreach (DataReference extDataReference in extDataReferences)
            {
                ExternalModelFileDataProperty extDataProp = DataModelHelper.TryBind<EXTDataClass>(context, extDataReference);
                // Only records without an identifier are changed. For those, ProcessModelData is
                // also forced to false, and the identifier is derived from the FilesData list of
                // the container's ExternalModelData object.
                if (extDataProp != null && string.IsNullOrEmpty(extDataProp.FileIdentifier))
                {
					extDataProp.ProcessModelData = false;

					DataReference extDataResource = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalModelData", context, setupContainerReference);
					List<DataReference> filesLocation = DataModelHelper.GetProperty<List<DataReference>>(context, extDataResource, "FilesData");
					extDataProp.FileIdentifier = ExternalDataHelper.GetFileIdentifier(context, filesLocation);
                }
			}
		}

		/// <summary>
		/// The user's unit system is created through CreateUnitSystemCommand and its Length unit is
		/// queried. The method returns true only when that unit equals the record's LengthUnit and
		/// the system's name is among allUnitSystems.
		/// </summary>
		private static bool FileDataLengthUnitMatchesActiveProjectUnit(EXTDataClass fileDataProperty, IEnumerable<string> allUnitSystems){

			// If the current project unit setting is harmony with the file data, we will also change its main unit system here.
			string currentUnit = UnitsManager.GetUserUnitSystem();
			// An InvalidOperationException from creating the system or querying its unit makes the
			// method return false, so the caller moves on to the next strategy.
			try
			{
				CreateUnitSystemCommand.InvokeAndWait(CurrentContext.AsCommandContext, currentUnit);
				// User may not have converting abilities, then throw the error
				string derivedLength = GetQuantityUnitForUnitSystemQuery.InvokeAndWait(currentUnit, "Length");
					
				if (derivedLength == fileDataProperty.LengthUnit && allUnitSystems.Contains(currentUnit))
				{
					return true;
				}
			}
			catch (System.InvalidOperationException)
			{
				// do nuhing
			}

			return false;
		}

		/// <summary>
		/// This runs the same test as the previous method but for Addin.GetProjectUnitSystem, and
		/// an InvalidOperationException again gives false.
		/// </summary>
		private static bool FileDataLengthUnitMatchesProjectLengthUnit(EXTDataClass fileDataProperty, System.Collections.ObjectModel.ReadOnlyCollection<string> allUnitsSystems){
			// Also if the current project unit system contains file data length unit, we will change the unit system to use file's just in case
			// user is importing a file with default meter unit. The project unit could just probably have the default unit enabled.
			try{
				CreateUnitSystemCommand.InvokeAndWait(CurrentContext.AsCommandContext, Addin.GetProjectUnitSystem);
				string derivedLength = GetQuantityUnitForUnitSystemQuery.InvokeAndWait(Addin.GetProjectUnitSystem, "Length");
				
				if (derivedLength == fileDataProperty.LengthUnit && allUnitsSystems.Contains(Addin.GetProjectUnitSystem))
				{
					return true;
				}
			}
			catch (System.InvalidOperationException)
			{
				// do nuhing
			}
			return false;
		}

		private static void InformUserOfChangedUnit(EXTDataClass externalModelFileData, DataContainerReference setupContainerReference){

			// The stored internal unit system name is mapped to its user-facing name, so the
			// record's UnitSystem must already be assigned when this is called.
			string unitSystem = CommonHelper.MapFromInternalUnitSystemNameToUserFacingName(externalModelFileData.UnitSystem);
			string infoMessage =
			"While migrating this project to a newer version of MELMEDEX, the 'Unit System' property of the file {0} " +
			"from the {1} container was set to '{2}' based on its length unit setting of " +
			"'{3}'. If this unit system is not  correct, please correct it by editing the appropriate system.";
			ErrorHelper.PublishInfoMessage(Message.Format(infoMessage, externalModelFileData.FileIdentifier, setupContainerReference.Name, unitSystem, externalModelFileData.LengthUnit),"Unit System assigned to migrated file", "Unit System Migration", setupContainerReference);
		}

		private static void UpdateFileDataUnits(IFullContext context, DataContainerReference setupContainerReference) {

			// This feature flag decides whether user-defined unit systems join the list of
			// candidates below.
			bool userUnitsEnabled = Features.Current.GetFeatureState("ExternalLoad.EnableUserDefinedUnitSystems").IsEnabled;
			// The container object may be null; when present it gives the display name used in the
			// warning, and it is marked modified when no unit system is found.
			DataObjectContainer foundContainerObject = context.Project.GetContainerObject(setupContainerReference, ExternalLoadConstants.MagicKey) as DataObjectContainer;

			if (context == null || setupContainerReference == null)
			{
				return;
			}

            IEnumerable<DataReference> extDataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, setupContainerReference, "ExternalModelFileDataProperty");
			foreach (DataReference extDataReference in extDataReferences)
            {
                ExternalModelFileDataProperty fileDataProp = DataModelHelper.TryBind<EXTDataClass>(context, extDataReference);
                
				// Records that already have a unit system are left alone, so a stored choice is
				// never overwritten.
				if (fileDataProp != null && string.IsNullOrEmpty(fileDataProp.UnitSystem))
                {
                    // No unit systems available from the project unit system, it may be suppressed.
                                        
					var unsuppressedOutput = new Output<System.Collections.ObjectModel.ReadOnlyCollection<string>>();
					// This is queried for each record that needs a unit system, and
					// allUnitsSystems is the full list of names the project knows.
					var allUnitsSystems = GetUnitSystemsNamesQuery.InvokeAndWait(CurrentContext.AsCommandContext, unsuppressedOutput);

					// The candidates start as the consistent systems whose names also appear in
					// the project's list.
					IEnumerable<string> allConsistentUnitSystems = ConsistentUnitSystems.ConsistentUnitSystemNames.Intersect(allUnitsSystems);
					if (userUnitsEnabled)
					{
						allConsistentUnitSystems = allConsistentUnitSystems.Concat(UnitFunctionHelpers.GetListOfUserDefinedUnitSystems(allUnitsSystems.ToList()));
					}
					allConsistentUnitSystems = UnitFunctionHelpers.AddOrRemoveUnitSystemsBasedOnBetaFunctionality(allConsistentUnitSystems.ToList(), allConsistentUnitSystems.ToList());
					
					// The strategies are tried in order and the first match wins: the user unit
					// system, then the project unit system, then the candidate search.
					if (FileDataLengthUnitMatchesActiveProjectUnit(fileDataProp, allUnitsSystems))
					{
						fileDataProp.UnitSystem = UnitsManager.GetUserUnitSystem();
						InformUserOfChangedUnit(fileDataProp, setupContainerReference);
					}
					else if (FileDataLengthUnitMatchesProjectLengthUnit(fileDataProp, allUnitsSystems))
					{
						fileDataProp.UnitSystem = Addin.GetProjectUnitSystem;
						InformUserOfChangedUnit(fileDataProp, setupContainerReference);
					}
					else
					{ // Else, the project may use a unit system with Foot & Inch which is not suppored now.
						// The following is to ensure compatibility with Beta functionality. If the beta function is disabled, then unit systems added by adding functionality should not
						// be attempted to be adedd to  the file data
						var unsuppressedUnitsSystems = allConsistentUnitSystems.Intersect(GetUnSuppressedUnitSystemsInvoker.InvokeAndWait(context));
						// Candidates are split into those also returned by
						// GetUnSuppressedUnitSystemsInvoker and the rest, so an unsuppressed
						// system is chosen when both kinds share the file's length unit.
						var suppressedUnitsSystems = allConsistentUnitSystems.Where(x => !unsuppressedUnitsSystems.Contains(x));

						var foundMatchingUnitSystem = GetMatchingUnitSystem(setupContainerReference, unsuppressedUnitsSystems, fileDataProp);

						if (!foundMatchingUnitSystem)
						{
							// If no unit system was found using the unsupporessed set, check the supressed set.
							foundMatchingUnitSystem = GetMatchingUnitSystem(setupContainerReference, suppressedUnitsSystems, fileDataProp);
						}

						if (!foundMatchingUnitSystem)
						{
							string warningMessage = "During migration of the {0} container, no consistent Unit System could be found for the file {1} based on its length unit property of '{2}'. Please set a unit system for the file.";
							ErrorHelper.PublishWarningMessage(Message.Format(warningMessage, foundContainerObject != null ? foundContainerObject.Name : setupContainerReference.Name, fileDataProp.FileIdentifier, fileDataProp.LengthUnit), "Unit system unable to be set", "Unit System Migration", setupContainerReference);
							// UnitSystem is set to empty so the record still shows no unit system
							// for the user to set.
							fileDataProp.UnitSystem = string.Empty;
							if (foundContainerObject != null)
                            {
                                foundContainerObject.SignalModified();
                            }
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Candidates are walked in enumeration order, and the first whose Length unit equals the
		/// record's LengthUnit is assigned and the info message published. For example, a file in
		/// metres takes the first candidate whose length unit is metres.
		/// </summary>
		private static bool GetMatchingUnitSystem(DataContainerReference setupContainerReference, IEnumerable<string> allConsistentUnitSystems, EXTDataClass fileDataProperty)
		{
			foreach(var unitSystem in allConsistentUnitSystems)
			{
				string derivedLengthFile;
				try
				{
					CreateUnitSystemCommand.InvokeAndWait(CurrentContext.AsCommandContext, unitSystem);
					derivedLengthFile = GetQuantityUnitForUnitSystemQuery.InvokeAndWait(unitSystem, "Length");
				}
				catch (System.InvalidOperationException)
				{
					// A candidate that cannot be created or queried is skipped, and the search
					// goes on.
					continue;
				}

				if (derivedLengthFile == fileDataProperty.LengthUnit)
				{
					fileDataProperty.UnitSystem = unitSystem;
					InformUserOfChangedUnit(fileDataProperty, setupContainerReference);
					return true;
				}
			}
			return false;
		}
    }
}
