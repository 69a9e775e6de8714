/*
 * Imports design points into a custom Design of Experiments model as design sets. Execute first
 * confirms the model is custom, picks the points to import (falling back to every design point in
 * the project), and can widen input parameter ranges beforehand. Each point that passes the range
 * check is matched to an existing design set by its current values or gets a new one, then that
 * set is filled from the point. One DesignSetHelper serves every step, and its parameter cache is
 * switched on only after any range expansion. Finally it warns about skipped points, refreshes the
 * design points table and reprocesses model state.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Messaging;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.ParameterManager;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
	[Command("ImportDesignPoints", Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "ImportDesignPoints")]
	public class ImportDesignPointsCommand : ICommand
	{
		/// <summary>
		/// Reference to the DOE model; its container is also used to locate the parametric context,
		/// the evaluation container and the warning's target.
		/// </summary>
		[Parameter]
		public DataReference Model;

        /// <summary>
        /// Null selects every design point in the project; an explicitly empty list imports
        /// nothing.
        /// </summary>
        [Parameter(Default = null, IsOptional = true)]
        public List<DataReference> DesignPoints;

        /// <summary>
        /// When true, parameter ranges are widened before the import loop.
        /// </summary>
        [Parameter(Default = false, IsOptional = true)]
        public Boolean ExpandRanges;

		public void Execute(IFullContext context)
		{
            // Lock the container to get Model Data Object
            DOEModelDataObject model = context.Project.TryBind(Model) as DOEModelDataObject;
            // The read lock covers only the custom-model check; later reads of design points take
            // their own locks.
            using (context.ContainerReadLock(Model.Container))
            {
                // Ensure that we have a a custom doe model
                if (!model.IsCustom(context))
                {
                    throw new ArgumentNullException(
                        "Model",
                        Melmedex.Core.Locale.Message.Format("This command is only applicable to custom Design of Experiments."));
                }
            }

            // Get all the design points if the variable is set to null
            List<DataReference> designPoints = DesignPoints;
            // Only null triggers the query, so an empty list passed in reaches the early return
            // below without querying.
            if (designPoints == null)
            {
                DataReferenceSet allSet = Melmedex.ParameterManager.Queries.GetAllDesignPointsQuery.InvokeAndWait(context);
                if (allSet != null && allSet.Count > 0)
                    designPoints = new List<DataReference>(allSet);
            }


            // No design points provided, return directly
            if (designPoints == null || designPoints.Count == 0) return;

            DesignSetHelper helper = new DesignSetHelper(context, Model);

            // Expand ranges if the expand flag is true and if a design point is not inside the range of variation
            if (ExpandRanges)
            {
                foreach (DataReference designPointDR in designPoints)
                {
                    bool isProblematicCurrent;
                    Dictionary<DataReference, Pair<string, object>> designPointProblematicParameters;
                    bool isOk = helper.CheckDesignPointInputValues(
                        designPointDR, out isProblematicCurrent, out designPointProblematicParameters);
                    if (isOk)
                    {
                        // Ranges are expanded only when the check succeeds, the current flag is
                        // false and at least one parameter was reported; each entry supplies a
                        // parameter key plus the two values passed to the expansion.
                        if (!isProblematicCurrent && designPointProblematicParameters.Count > 0)
                        {
                            // Case of expand range, all the parameters in the DP are possiby problematic
                            foreach (KeyValuePair<DataReference, Pair<string, object>> dparam in designPointProblematicParameters)
                            {
                                ParameterCommandHelper.ExpandInputParameterRange(context, dparam.Key, dparam.Value.First, dparam.Value.Second);
                            }
                        }
                    }
                }
            }

            // Enabled after the expansion loop, so every range change made there has already been
            // applied before the import checks run.
            helper.EnableParametersCache();

            IDXMetaModel metamodel = model.AdaptedObject;

            // Set the parameterset for update design point values (if needed)
            IParameterSetItf parameterset = null;
            IDXContext idxContext = null;
            // Without a ParametricContext source entity, idxContext and parameterset stay null.
            DataReference dxContextComponentSystemDR = Addin.GetSourceEntity(context, Model.Container, "ParametricContext");
            if (dxContextComponentSystemDR != null)
            {
                idxContext = context.Project.Bind<IDXContext>(dxContextComponentSystemDR);
                parameterset = idxContext.ParameterSet;
            }


            // Import the design points from the design point table into the design sets and update them
            Int32 nInputsOutsideBounds = 0;
            foreach (DataReference designPointDR in designPoints)
            {
                // Check the design point ranges
                bool problematicCurrent;
                Dictionary<DataReference, 
                    Pair<String, Object>> problematicParameters;
                bool result = helper.CheckDesignPointInputValues(designPointDR, 
                    out problematicCurrent, out problematicParameters);
                // A point whose check fails, or whose current flag is false, is counted as skipped
                // and not imported.
                if (!result || !problematicCurrent)
                {
                    nInputsOutsideBounds ++;
                }
                else
                {
                    Dictionary<DataReference, Object> values;
                    bool solved;
                    using (context.ContainerReadLock(designPointDR.Container))
                    {
                        values = (Dictionary<DataReference, Object>)context.Project.GetProperty(designPointDR, "CurrentValues");
                        // Only the SolveSucceeded state counts as solved; any other state leaves
                        // solved false.
                        solved = (DesignPointState)context.Project.GetProperty(designPointDR, "StateOfParameters") == DesignPointState.SolveSucceeded;
                    }

                    // Find existing exit design set with the exact same input/output values
                    IDesignSet designSet = helper.FindExistingDesignSet(values);
                    // A matching set is updated only when it is unsolved and the point is solved;
                    // for example, a solved match or an unsolved point with any match leaves the
                    // existing set untouched.
                    if (designSet == null || (!designSet.IsSolved && solved))
                    {
                        // Creation, observer linking and updating run together under the shared
                        // Addin.Locker, so other code holding that lock cannot interleave with
                        // them.
                        lock (Addin.Locker)
                        {
                            // Not found, create one
                            if (designSet == null)
                            {
                                // Import values from design point
                                designSet = idxContext.DesignSetManager.InsertDesignSet(parameterset,
                                    enumDesignGroupType.ProgressiveDesigns, metamodel, false);
                            }

                            // Update Parameterset observer
                            if (Addin.ParameterSetObserver != null)
                                Addin.ParameterSetObserver.Link(context, designSet, designPointDR);
                            // Fills the new or reused design set from the design point, so its
                            // values come from the point rather than from parameterset.
                            helper.UpdateDesignSet(designPointDR, designSet, false, false);
                        }
                    }
                }
            }

            // One warning is published with the total; for example, if 3 of 10 points are skipped,
            // it reports 3 points not imported.
            if (nInputsOutsideBounds > 0)
            {
                context.EventManager.PublishAndWait(EventBuilder.BuildStandardMessageEvent(
                    MessageType.Warning,
                    "DesignPointsImported", this.ToString(),
                    Melmedex.Core.Locale.Message.Format("{0} points have not been imported because they do not fall inside the variation range of the input parameters.",
                    nInputsOutsideBounds), Model.Container));
            }

            // Update DataModel table
            EvaluationContainer evalContainerObject = Addin.GetEvaluationContainerObject(context, Model);
            // The table refresh and state refresh below also run when every point was skipped.
            DataReference tableDR = Addin.GetDesignPointsTable(context, Model, evalContainerObject);
            Addin.UpdateResults(context, tableDR, null, true);

            // Refresh input parameters to update the design points dependencies
            model.RefreshState_ProcessUnmanagedDataChanges(context);
		}
	}
}
