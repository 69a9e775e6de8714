/*
 * Duplicates a simulation setup by asking the mechanical application, running in batch mode, to
 * duplicate the source environment. The duplicate is made with or without results depending on the
 * shared duplicate type. CopySetup reads the source environment id and hands it to
 * HandleCopySetupOnSource. That method finds the model and connection entities, backs up the
 * database files, and runs HandleCopySetup inside a batch-mode scope. Afterwards the system type
 * decides which extra files are copied.
 */
using Melviren.Simulation.RemoteItf;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.DataModel;
using StringConstants = Melmedex.Simulation.Core.DataModel.StringConstants;
namespace Melmedex.Simulation.Core.Commands
{
    public class DuplicateSetupForDuplicateFromSetup : DuplicateSetupBase
    {
        public DuplicateSetupForDuplicateFromSetup(DuplicateSetup duplicateSetup, IFullContext context) : base(duplicateSetup, context)
        {
            // The license check runs at construction, so an instance exists only when that check
            // does not throw.
            this.ThrowExceptionIfMechanicalHasNoLicense();
        }

        public override void CopySetup()
        {
            var sourceSetupReference = this.GetSourceSetupReference();
            if (sourceSetupReference == null)
            {
                return;
            }

            var _mechanicalEnvAPI = DataModelHelper.GetProperty<int>((IQueryContext)this._Context, sourceSetupReference, "EnvironmentId");
            // An environment id of -1 ends the copy before anything is backed up or duplicated.
            if (_mechanicalEnvAPI == -1) return;

            // Any duplicate type other than DuplicateWithResults produces a copy without results.
            var duplicateWithoutResults = true;
            if (Addin.StaticHelper._DuplicateType == DuplicateType.DuplicateWithResults)
            {
                duplicateWithoutResults = false;
            }
            this.HandleCopySetupOnSource(_mechanicalEnvAPI, duplicateWithoutResults);

            // The container is taken from the source setup reference itself rather than from
            // _containerRefSource.
            var dataObjectContainer = (DataObjectContainer)this._Context.Project.GetContainerObject(sourceSetupReference.Container, StringConstants.SimulationStringConstants.szMagicKey);
            var systemTypeObject = Addin.GetDataObject<SystemTypeObject>(dataObjectContainer);
            if (systemTypeObject != null)
            {
                // Only Customizable physics with DesignAssessment analysis copies design
                // assessment files; other system types copy import load files, and a null system
                // type copies neither.
                if ((systemTypeObject.PhysicsType == "Customizable") && (systemTypeObject.AnalysisType == "DesignAssessment"))
                {
                    this.CopyDesignAssessmentFiles();
                }
                else
                {
                    this.CopyImportLoadFiles();
                }
            }
        }


        private void HandleCopySetupOnSource(int envIdSource, bool bDuplicateWithoutResults)
        {           
            // If any lookup here fails, the method returns silently, leaving no backup and no
            // duplicate.
            var dataReference = this._DataSourceHelper.GetEntity(this._containerRefSource, "MechanicalModel");
            if (dataReference == null)
            {
                return;
            }

            var dataReference1 = this._DataSourceHelper.GetEntity(dataReference.Container, "SimulationConnection");
            if (dataReference1 == null)
            {
                return;
            }

            var simulationConnection = Addin.GetSimulationConnectionObject(this._Context, dataReference1);
            if (simulationConnection == null)
            {
                return;
            }

            var backupProjectHelper = new BackupCopyHelper(this._Context, dataReference.Container, null);
            // The backup is taken before the batch-mode session starts.
            backupProjectHelper.BackupMechanicalDatabaseFiles();
            var startMechInBatchMode = true;
            // Disposing this helper at the end of the using block ends the batch-mode scope even
            // if HandleCopySetup throws.
            using (new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(this._Context, this._containerRefSource, true, startMechInBatchMode))
            {
                this.HandleCopySetup(envIdSource, bDuplicateWithoutResults, simulationConnection);
            }

        }

        private void HandleCopySetup(int envIdSource, bool bDuplicateWithoutResults, SimulationConnection connectionObjectSource)
        {
            // A fresh export result and parameter list replace whatever an earlier operation left
            // in the shared static helper.
            Addin.StaticHelper._exportDBResult = new WB2ExportDBResult();
            Addin.StaticHelper._exportDBResult.ListCreateParameterArgs = new List<CreateParameterArgs>();

            // The returned value is the new environment's id, and every later call here targets it
            // rather than the source.
            var _mechanicalEnvAPIvalue = connectionObjectSource.MechanicalApplicationApi.DuplicateEnvironment(envIdSource, bDuplicateWithoutResults);
            this.UpdateCachedDuplicateData(connectionObjectSource, _mechanicalEnvAPIvalue);
            if (bDuplicateWithoutResults == true)
            {
                // Only copies without results get a new project directory and have their setup
                // files and solution cleaned.
                var uniqueSystemDir = Addin.GetUniqueSystemDir(this._DuplicateSetup.AllSystemProperties);
                DirectoryHelper.SetProjectDirectory2(this._Context, connectionObjectSource, _mechanicalEnvAPIvalue, uniqueSystemDir);
                //to clear outfiles after copying setup,else there are issues
                connectionObjectSource.MechanicalApplicationApi.CleanSetupFilesAndSolutionOnDuplicate(_mechanicalEnvAPIvalue);
            }
            // UpdateData runs for both kinds of duplicate, always with the new environment id.
            this.UpdateData(connectionObjectSource, _mechanicalEnvAPIvalue);
        }
    }
}
