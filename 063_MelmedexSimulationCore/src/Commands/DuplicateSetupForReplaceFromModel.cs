using System.IO;
using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Utilities;
using AddinInfra = Melmedex.Addins.Infrastructure.AddinConstants;
using Melmedex.Core.DataModel.DataObjects;
using StringConstants = Melmedex.Simulation.Core.DataModel.StringConstants;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Class for a populated setup's replacement where another model is the upstream data source.  This copy actually handles replacing in Mechanical and aborting in data model.
    /// </summary>
    public class DuplicateSetupForReplaceFromModel : DuplicateSetupForReplaceBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="duplicateSetup">DuplicateSetup object</param>
        /// <param name="context">API context</param>
        public DuplicateSetupForReplaceFromModel(DuplicateSetup duplicateSetup, Melmedex.Core.Commands.IFullContext context)
            : base(duplicateSetup, context)
        {
        }

        /// <summary>
        /// Copies the Simulationsetup
        /// </summary>
        public override void CopySetup()
        {
            // the old environment id is the current environment id in the destination setup
            DataReference simulationSetupForEnvIdSource = _DataSourceHelper.GetEntity(_containerRefSource, _DataSourceHelper.GetSimulationSetupEntityType(_containerRefSource));
            int envIdSource = DataModelHelper.GetProperty<int>(_Context, simulationSetupForEnvIdSource, StringConstants.AddinDataStrings.SimulationSetup.EnvironmentId);
            // -1 means the setup has no environment. In that case nothing is copied and
            // HasBeenReplaced is not set.
            if (envIdSource == -1)
            {
                return;
            }

            // The destination database is updated before the design assessment or imported load
            // files are copied.
            HandleCopySetupOnDestination(envIdSource);

            DataObjectContainer containerObject = (DataObjectContainer)_Context.Project.GetContainerObject(_containerRefSource, SimulationStringConstants.szMagicKey);
            SystemTypeObject systemTypeData = Addin.GetDataObject<SystemTypeObject>(containerObject);
            if (systemTypeData != null)
            {
                // This is the same split as the fresh duplicate path: design assessment files for
                // a customizable design assessment system, imported load files otherwise.
                if (systemTypeData.PhysicsType == AddinInfra.MechanicalPhysicsType.Customizable &&
                    systemTypeData.AnalysisType == AddinInfra.MechanicalAnalysisType.DesignAssessment)
                {
                    CopyDesignAssessmentFiles();
                }
                else
                {
                    CopyImportLoadFiles();
                }
            }

            // this replacement copy is a total copy replacement
            // make sure the details view by simulation setup is up to date, since we removed
            // some items from the mechanical database there is a chance
            // that we removed an item that is referenced
            DataModelHelper.SetProperty(_Context, simulationSetupForEnvIdSource, AddinDataStrings.SimulationSetup.HasBeenReplaced, true);
        }


        #region Setup Copying
        /// <summary>
        /// Does nothing unless both the destination model and its connection exist.
        /// </summary>
        private void HandleCopySetupOnDestination(int envIdSource)
        {
            // this is the first copy of an upstream setup.  The Mechanical database is exposed and out of date.

            // replacing this one
            SimulationConnection connectionObjectCurrent = null;
            DataReference modelRefCurrent = null;

            // get the handle to the current destination's system and modelRef objects
            DataReference simFileRefCurrent = null;
            GetConnections(ref connectionObjectCurrent, ref simFileRefCurrent, ref modelRefCurrent);

            if (modelRefCurrent != null && connectionObjectCurrent != null)
            {
                // step 1, remove ALL old references

                RemoveOldDataReferences(connectionObjectCurrent);

                // get the simulation file ref and simulation solver mesh file ref of the current destination

                DataReference simFileRef = DataModelHelper.GetProperty<DataReference>(_Context, modelRefCurrent, AddinDataStrings.MechanicalModel.File);
                // Both file references are read before any save, so the save can write into the
                // existing files.
                DataReference simMeshFileRef = DataModelHelper.GetProperty<DataReference>(_Context, modelRefCurrent, AddinDataStrings.MechanicalModel.MeshFile);

                // There are two paths. If the application is not running, it is started, the
                // database is opened if needed, the result is saved into the existing file refs,
                // and the application is then closed or kept open. If it is already running, the
                // result is saved with no file refs and the old sim file is unregistered
                // afterwards.
                if (!connectionObjectCurrent.IsRunning())
                {
                    ExternalProcessHandlers.StartSimulationAndOpenDatabase(_Context, modelRefCurrent, connectionObjectCurrent, true, false, _containerRefDestination, false);

                    if (simFileRef != null)
                    {
                        string filePath = DataModelHelper.GetProperty<string>(_Context, simFileRef, "Location");

                        // The database is opened only when it is not already open at that
                        // location.
                        if (!connectionObjectCurrent.MechanicalApplicationApi.IsDSDBOpen(filePath))
                        {
                            // open the existing model for replacement, should only happen the first time we replace - the next time we save the file should be open
                            connectionObjectCurrent.MechanicalApplicationApi.OpenDSDB(filePath, Melmedex.Addins.Infrastructure.Utilities.FormatUtilities.FormatProjectAndDesignPointNameForRsm());
                            // Parameter visibility is set only right after the database has been
                            // opened here.
                            ParameterHelper.SetParameterVisibilityInMechanical(Melmedex.Core.Commands.CurrentContext.AsQueryContext, connectionObjectCurrent, modelRefCurrent);
                        }
                    }

                    // Both paths use the same order: copy and filter, remove unsupported loads,
                    // then save. Loads must be removed before the save for the removal to be
                    // stored.
                    HandleCopySetupAndFilterParameters(envIdSource, connectionObjectCurrent, modelRefCurrent);

                    RemoveUnnecessaryExternalLoadsInDestination(connectionObjectCurrent);

                    SaveDB(connectionObjectCurrent, modelRefCurrent, simFileRef, simMeshFileRef);

                    // check if we need to update design parameters - necessary if a new model is linked to this setup which
                    // e.g. has more design parameters then the previous model
                    DataReference myNewSetup = _DataSourceHelper.GetEntity(_containerRefDestination, _DataSourceHelper.GetSimulationSetupEntityType(_containerRefDestination));

                    // When the new setup is not SetupOnly, the shared flag is set and the
                    // application stays open for the parameter update.
                    if (!DataModelHelper.GetProperty<bool>(_Context, myNewSetup, AddinDataStrings.SimulationSetup.SetupOnly))
                    {
                        Addin.StaticHelper.InBatchModelReplaceWithOperation = true;
                    }
                    else
                    {
                        // close Mechanical - it will NOT be closed if a parameter update is necessary
                        ExternalProcessHandlers.CloseSimulationEditor(_Context, modelRefCurrent.Container, connectionObjectCurrent);
                    }
                }
                else
                {
                    HandleCopySetupAndFilterParameters(envIdSource, connectionObjectCurrent, modelRefCurrent);

                    RemoveUnnecessaryExternalLoadsInDestination(connectionObjectCurrent);

                    SaveDB(connectionObjectCurrent, modelRefCurrent, null, null);

                    // unregister the files - Mechanical will delete the physical file when managing backups
                    // This must happen *after* we have saved the database with Mechanical - we are writing to the same program.file -
                    // hence we cannot close the program.file and let the filemanager move the file earlier
                    // - even if we offer it is too late - we have already saved the database into the sim file.
                    if (simFileRef != null)
                        UnregisterFileCommand.InvokeAndWait(_Context, simFileRef, true, true);
                }
            }
        }

        private void HandleCopySetupAndFilterParameters(int envIdSource, SimulationConnection connectionObjectCurrent, DataReference modelRefCurrent)
        {
            HandleCopySetup(envIdSource, connectionObjectCurrent, modelRefCurrent);

            // use cached data to update EnvironmentIdToKeep
            // do not waist the effort to look for a changed env id
            UpdateCachedDuplicateData(connectionObjectCurrent, envIdSource);

            bool filterTheParameters = true;

            // The filtered parameter list is stored in shared static state for later use,
            // replacing any earlier list.
            Addin.StaticHelper._listCreateParamArgs = connectionObjectCurrent.MechanicalApplicationApi.FilterParameterSet(envIdSource, filterTheParameters);
        }

        private void SaveDB(SimulationConnection connectionObject, DataReference modelRef, DataReference simFileRef, DataReference simMeshFileRef)
        {
            // This needs at least one value under "UniqueSystemDirectoryName". A new sim file name
            // is generated on every save.
            string hashCode = _DuplicateSetup.AllSystemProperties["UniqueSystemDirectoryName"][0];
            string fileName = Addin.GenerateSimFileName(_Context, modelRef, hashCode);

            // fileName is passed by reference and may be changed. The value is not used after the
            // call.
            Save.SaveHelper(_Context, ref fileName, modelRef, connectionObject, simFileRef, simMeshFileRef, false);
        }
        #endregion
    }
}
