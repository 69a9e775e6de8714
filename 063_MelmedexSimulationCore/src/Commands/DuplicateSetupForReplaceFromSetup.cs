using System.Runtime.CompilerServices;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.DataModel;
using StringConstants = Melmedex.Simulation.Core.DataModel.StringConstants;
namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Replaces the destination setup with the source setup and then marks the source as replaced.
    /// </summary>
    public class DuplicateSetupForReplaceFromSetup : DuplicateSetupForReplaceBase
    {
        public DuplicateSetupForReplaceFromSetup(DuplicateSetup duplicateSetup, IFullContext context) : base(duplicateSetup, context)
        {
            //throw exception if we dont have mechanical license
            this.ThrowExceptionIfMechanicalHasNoLicense();
        }

        public override void CopySetup()
        {
            // This path has no early return when the setup entity is missing, unlike the duplicate
            // path.
            var sourceSetupReference = this._DataSourceHelper.GetEntity(this._containerRefSource, this._DataSourceHelper.GetSimulationSetupEntityType(this._containerRefSource));
            var _mechanicalEnvAPI = DataModelHelper.GetProperty<int>((IQueryContext)this._Context, sourceSetupReference, "EnvironmentId");
            if (_mechanicalEnvAPI == -1) return;

            this.HandleCopySetupOnSource(_mechanicalEnvAPI);

            var dataObjectContainer = (DataObjectContainer)this._Context.Project.GetContainerObject(this._containerRefSource, StringConstants.SimulationStringConstants.szMagicKey);
            var systemTypeObject = Addin.GetDataObject<SystemTypeObject>(dataObjectContainer);
            if (systemTypeObject != null)
            {
                if ((systemTypeObject.PhysicsType == "Customizable") && (systemTypeObject.AnalysisType == "DesignAssessment"))
                {
                    this.CopyDesignAssessmentFiles();
                }
                else
                {
                    this.CopyImportLoadFiles();
                }
            }

            // Set last, after files are copied, and it is set even when the connection lookup
            // returned early.
            DataModelHelper.SetProperty<bool>(this._Context, sourceSetupReference, "HasBeenReplaced", true);
        }

        /// <summary>
        /// Nothing happens if the model, connection entity or connection object is missing.
        /// </summary>
        private void HandleCopySetupOnSource(int envIdSource)
        {
            var dataReferenceMechModel = this._DataSourceHelper.GetEntity(this._containerRefSource, "MechanicalModel");
            if (dataReferenceMechModel != null)
            {
                var dataReference1 = this._DataSourceHelper.GetEntity(dataReferenceMechModel.Container, "SimulationConnection");
                if (dataReference1 == null)
                {
                    return;
                }

                var simulationConnection = Addin.GetSimulationConnectionObject(this._Context, dataReference1);
                if (simulationConnection == null)
                {
                    return;
                }

                // Old references are removed before the backup, so the backup is taken without
                // them.
                this.RemoveOldDataReferences(simulationConnection);

                var backupProjectHelper = new BackupCopyHelper(this._Context, dataReferenceMechModel.Container, null);

                backupProjectHelper.BackupMechanicalDatabaseFiles();
                var startMechInBatchMode = true;
                // Batch mode is started on the model container here, whereas the duplicate path
                // passes the source container.
                using (new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(this._Context, dataReferenceMechModel.Container, true, startMechInBatchMode))
                {
                    // Unlike the duplicate path, the cached data keeps the source environment id,
                    // because the setup is replaced in place.
                    this.HandleCopySetup(envIdSource, simulationConnection, this.GetModelRefSource());

                    this.UpdateCachedDuplicateData(simulationConnection, envIdSource);

                    //this is done so that correct parameters are sent while performing update on write back.
                    //if environment is not touched like we did not change any setup value no parameter refresh happens
                    //so listCreateParamArgs variable is not updated and at this point we send wrong parameters
                    //just show required parameters. Safer approach is to explicitly call filterParameterSet
                    //no need to create a new param just retrieve. Better to perform filterParameterSet after
                    //HandleCopySetup where we actually create our parameter.
                    bool bIsForCE = false;
                    Addin.StaticHelper._listCreateParamArgs = simulationConnection.MechanicalApplicationApi.FilterParameterSet(envIdSource, bIsForCE);

                    // Runs while the solver is still in batch mode, after the parameter set is
                    // filtered.
                    this.RemoveUnnecessaryExternalLoadsInDestination(simulationConnection);
                }
            }
        }
    }
}
