/*
 * Refreshes a results entity from a model, first deciding whether any work is needed and then
 * handing the update to the model's evaluation container. With Force set, the entity is marked not
 * up to date and the update always runs; otherwise the entity's own out-of-date flag decides.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    [Command(
        "UpdateResults",
        Namespace = "Parameters",
        Exposure = ExposureLevel.Uninteresting)]
    [Documentation(
        @" <summary>
 Update a results entity based on the Model.
 </summary>")]
    public class UpdateResultsCommand : ICommand
    {
        public void Execute(
            IFullContext context)
        {
            bool processNeeded;
            if (Force)
            {
                // Marks the entity stale before the forced refresh, so its recorded state matches
                // the update that follows.
                SetEntityPropertyCommand.InvokeAndWait(context,
                    ResultsEntity,
                    "IsUpToDate", false);
                processNeeded = true;
            }
            else
            {
                // Get whether the results entity is out of date
                IUpdatableEntity updatableEntity = context.Project.TryBind<IUpdatableEntity>(ResultsEntity);
                processNeeded = updatableEntity.GetIsOutOfDate();
            }

            if (processNeeded)
            {
                EvaluationContainer evaluationContainer =
                    Addin.GetEvaluationContainerObject(context, Model);
                // ModifiedProperties is optional and may be null; it is passed on unchanged.
                evaluationContainer.UpdateResults(context, ResultsEntity, ModifiedProperties);
            }
        }

        [Parameter]
        public DataReference Model;
        [Parameter]
        public DataReference ResultsEntity;

        [Parameter(IsOptional = true)]
        public List<string> ModifiedProperties;

        /// <summary>
        /// Defaults to false, so ordinary calls skip results that are already up to date.
        /// </summary>
        [Parameter(Default = false, Exposure = ExposureLevel.Advanced)]
        public bool Force;
    }
}
