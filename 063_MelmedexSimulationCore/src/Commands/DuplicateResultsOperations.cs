/*
 * Three overrides of CopyResults carry simulation results over when a model or setup is
 * duplicated, or a model is replaced. Each first resolves the source results reference and its
 * AnswerSetId, returning quietly on a null reference or an id of -1. They share process-wide state
 * in Addin.StaticHelper: the current duplicate type, a cached duplicate record that supplies the
 * new answer-set id, and a flag marking a batch model replace. The model-duplicate path rewrites
 * and registers the created results' answer-set id, while the two setup-based paths look up a
 * connection and an environment id and pass both to UpdateData.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.DataModel;
using System.Data.Common;
using System.Reflection;

namespace Melmedex.Simulation.Core.Commands
{
    public class DuplicateResultsForDuplicateFromModel : DuplicateResultsBase
    {
        public DuplicateResultsForDuplicateFromModel(DuplicateResults duplicateResults, IFullContext context)
            : base(duplicateResults, context)
        {
        }

        protected override void CopyResults()
        {
            // A ReplaceWith duplicate type is left in place and any other type is reset to None;
            // this runs before the early returns, so the reset happens even when nothing is
            // copied.
            if (Addin.StaticHelper._DuplicateType != Commands.DuplicateType.ReplaceWith)
            {
                Addin.StaticHelper.SetDuplicateType(_Context, Commands.DuplicateType.None);
            }

            DataReference sourceResultsDref = GetSourceResultsReference();
            if (sourceResultsDref == null)
                return;

            // The source id serves only as a guard here, because the created results receive the
            // cached id below rather than this one.
            int anserSetId = DataModelHelper.GetProperty<int>(_Context, sourceResultsDref, "AnswerSetId");
            if (anserSetId == -1)
                return;

            DataReference createdResultsDref = GetCreatedResultsReference();
            if (createdResultsDref == null)
                return;

            //This is the flag that is stored during fromModel.duplicate() and is later used to
            //replace the target answerSetId.
            int updatedAnswersetId = (int)(Addin.StaticHelper._cachedDuplicateData.ResultId);
            DataModelHelper.SetProperty<int>(_Context, createdResultsDref, "AnswerSetId", updatedAnswersetId);

            bool shouldInitialize = false;
            // The connection comes from the model side without initialization and is passed, with
            // the new id and the created reference, to RegisterIds.
            SimulationConnection simulationConnection = (SimulationConnection)
                    Addin.GetConnectionObjectFromModel(_Context, _DuplicateResults.UpstreamContainerMap, shouldInitialize);

            RegisterIds(simulationConnection, updatedAnswersetId, createdResultsDref);
        }
    }

    public class DuplicateResultsForDuplicateFromSetup : DuplicateResultsBase
    {
        public DuplicateResultsForDuplicateFromSetup(DuplicateResults duplicateResults, IFullContext context)
            : base(duplicateResults, context)
        {
        }

        protected override void CopyResults()
        {
            DataReference sourceResultsDref = GetSourceResultsReference();
            if (sourceResultsDref == null)
                return;

            int anserSetId = DataModelHelper.GetProperty<int>(_Context, sourceResultsDref, "AnswerSetId");
            if (anserSetId == -1)
                return;

            // The connection is initialized on lookup, but the environment id is read with the
            // flag reset to false, so only the connection lookup initializes.
            bool shouldInitialize = true;
            SimulationConnection simulationConnection = (SimulationConnection)
                Addin.GetConnectionObjectFromSetup(_Context, _DuplicateResults.UpstreamContainerMap, shouldInitialize);
            shouldInitialize = false;
            int environmentId = Addin.GetEnvironmentId(_Context, _DuplicateResults.UpstreamContainerMap, shouldInitialize);

            // UpdateData runs only when both lookups succeeded; otherwise the method returns
            // without copying.
            if (simulationConnection != null && environmentId != -1)
                UpdateData(environmentId, simulationConnection);
        }
    }

    public class DuplicateResultsForReplaceFromModel : DuplicateResultsBase
    {
        public DuplicateResultsForReplaceFromModel(DuplicateResults duplicateResults, IFullContext context)
            : base(duplicateResults, context)
        {
        }

        protected override void CopyResults()
        {
            DataReference sourceResultsDref = GetSourceResultsReference();
            if (sourceResultsDref == null)
                return;

            int anserSetId = DataModelHelper.GetProperty<int>(_Context, sourceResultsDref, "AnswerSetId");
            if (anserSetId == -1)
                return;

            // Unlike the setup-duplicate path, a replace reads the connection without initializing
            // it.
            bool shouldInitialize = false;
            SimulationConnection simulationConnection = (SimulationConnection)
                Addin.GetConnectionObjectFromSetup(_Context, _DuplicateResults.UpstreamContainerMap, shouldInitialize);
            shouldInitialize = false;
            int environmentId = Addin.GetEnvironmentId(_Context, _DuplicateResults.UpstreamContainerMap, shouldInitialize);

            if (simulationConnection != null && environmentId != -1)
            {
                DataSourceHelper sourceHelper = new DataSourceHelper(_Context);
                // The MechanicalModel entity under the connection's container scopes the event
                // helper below and supplies the container whose editor may be closed.
                DataReference model = sourceHelper.GetEntity(simulationConnection.Container.ContainerReference, "MechanicalModel", (SourceContainerDictionary)null);

                //Workaround to avoid cache events received on handled by edit context, causing us to force a close and reopen of the solution cell.
                using (new SimulationEventHandlers.CacheCellStateEventsHelper(_Context, model))
                {
                    // Running inside the using block means the helper is disposed as soon as
                    // UpdateData returns, before any editor is closed.
                    UpdateData(environmentId, simulationConnection);
                }

                // During a batch replace the simulation editor is closed and the flag cleared
                // here, so later replaces skip this close unless the flag is set again.
                if (Addin.StaticHelper.InBatchModelReplaceWithOperation)
                {
                    ExternalProcessHandlers.CloseSimulationEditor(_Context, model.Container, simulationConnection);
                    Addin.StaticHelper.InBatchModelReplaceWithOperation = false;
                }
            }
        }
    }
}
