/*
 * Builds the report content for a response surface component. PopulateComponentSection, an
 * override of the base reporting class, returns early unless the model object is a response
 * surface model. It then appends, in order, an introduction, warnings, the model properties and a
 * refinement/verification point summary. Only an unedited, solved model also gets the refinement
 * status, goodness of fit, min/max and response point sections. Each private builder returns a
 * ReportItem, or null when it has nothing to show, and the caller tags non-null items with the
 * component name as id. Most builders read the container's outputs under a read lock and skip
 * derived outputs, and several also push tables into the appendices and return a link to them.
 */
using Melviren.ComponentSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.Utils;
using Melmedex.ReportUtility.Interop;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Melmedex.DesignXplorer.Commands.Reporting
{
    /// <summary>
    /// Callback command to build the reporting data of a Response Surface component.
    /// </summary>
    [Command("GenerateResponseSurfaceReport")]
    public class GenerateResponseSurfaceReportCommand : GenerateReportBaseClass, ICommand
    {
        /// <summary>
        /// Children are appended in the order the steps run, so this sequence is the order the
        /// sections appear in the report.
        /// </summary>
        protected override void PopulateComponentSection(IFullContext context, DataReference component, ModelDataObject modelObject, ReportSection section)
        {
            // The as-cast yields null for any other model type, and the early return then leaves
            // the section untouched.
            ResponseSurfaceModelDataObject model = modelObject as ResponseSurfaceModelDataObject;
            if (model == null)
            {
                return;
            }

            string descr = Message.Format("The Response Surface is a meta-model built from the Design of Experiments for an efficient exploration of the design space. This section describes the selected type of meta-model, including its properties, the obtained quality, and the generated Response Points and charts.");
            ReportText dos = new ReportText(string.Empty, descr);
            // Every child this method adds is tagged with the same id, the component's name, so
            // all parts of the component share one identifier.
            dos.SetId(component.Name);
            section.AddChild(dos);

            // Warnings go right after the introduction and before any property or result section.
            AddWarningReasons(component, modelObject, section);

            // The properties item comes from the base class; a result that is not a ReportSection
            // is dropped by the as-cast, along with the nested output table below.
            ReportSection s = BuildModelPropertiesReportItem(context, model, null, Message.Format("Response Surface Properties")) as ReportSection;
            if (s != null)
            {
                s.SetId(component.Name);
                // The output parameter table is nested inside the properties section. It exists
                // only when Kriging outputs carry a transformation, or when an auto-refined
                // adaptive Kriging model has outputs with their own criteria.
                ReportItem t = BuildOutputParametersPropertiesItem(context, model);
                if (t != null) s.AddChild(t);
                section.AddChild(s);
            }

            // This runs whatever the solve status, so refinement and verification point tables can
            // reach the appendices even for an unsolved model.
            s = BuildMatrixSummarySection(context, model) as ReportSection;
            if (s != null)
            {
                s.SetId(component.Name);
                section.AddChild(s);
            }

            // The remaining sections read solve results, so they are built only when the model is
            // not edited and its status is solved, with or without warnings. Any other state
            // leaves the component with the introduction, warnings, properties and point summary
            // only.
            if (!model.Edited && (model.SolveStatus == enumMMSolveStatus.eSOLVED || model.SolveStatus == enumMMSolveStatus.eSOLVED_WITH_WARNINGS))
            {
                ReportItem t = BuildRefinementSummarySection(context, model);
                if (t != null)
                {
                    t.SetId(component.Name);
                    section.AddChild(t);
                }

                t = BuildGoodnessOfFitSection(context, model);
                if (t != null)
                {
                    t.SetId(component.Name);
                    section.AddChild(t);
                }

                // BuildOutputMinMaxSection returns a section on every path, so no null check is
                // made here.
                t = BuildOutputMinMaxSection(context, model);
                t.SetId(component.Name);
                section.AddChild(t);

                DataReference modelRef = modelObject.GetDataReference();
                // Response points are queried through the model's data reference rather than the
                // typed model object.
                t = BuildResponsePointsSection(context, modelRef);
                if (t != null)
                {
                    t.SetId(component.Name);
                    section.AddChild(t);
                }
            }
        }

        /// <summary>
        /// Returns null when the model has no response points. Otherwise it returns a section
        /// holding a description, the response point sheet, and one subsection per point with its
        /// note and charts.
        /// </summary>
        private ReportItem BuildResponsePointsSection(IProtectedContext context, DataReference model)
        {
            // An empty set skips everything below, so no section and no sheet are produced.
            DataReferenceSet rpSet = GetResponsePointsesQuery.InvokeAndWait(context, model);
            if (rpSet.Count > 0)
            {
                ReportSection s = new ReportSection(Message.Format("Response Points"));
                ReportText desc = new ReportText(string.Empty, Message.Format("The Response Points provide the output parameter values obtained by evaluating the Response Surface. This section lists all the Response Points and their associated charts."));
                s.AddChild(desc);

                // The sheet is looked up by the table name "ResponsePoints" and bound to its sheet
                // interface before being turned into a report item.
                DataReference sheetRef = Addin.GetParametricTable(context, model, "ResponsePoints", null);
                IDXSheetInfo sheetInfo = context.Project.TryBind<IDXSheetInfo>(sheetRef);
                ReportItem item = BuildParametricSheetReportItem(context, model, sheetInfo, string.Empty, false);
                s.AddChild(item);

                // Subsections follow the order of the query result, and each is titled with the
                // point's display text.
                foreach (DataReference rpRef in rpSet)
                {
                    ResponsePointDataObject rp = context.Project.TryBind<ResponsePointDataObject>(rpRef);
                    ReportSection rpSec = new ReportSection(Message.Format("Details of '{0}'", rp.DisplayText));
                    // The user note line is added only when the note is non-empty.
                    if (!string.IsNullOrEmpty(rp.Note))
                    {
                        desc = new ReportText(string.Empty, Message.Format("User note: {0}", rp.Note));
                        rpSec.AddChild(desc);
                    }

                    DataReferenceSet chartSet = GetResponsePointChartsQuery.InvokeAndWait(context, rpRef);
                    foreach (DataReference cd in chartSet)
                    {
                        ReportItem chartItem = BuildChartReportItem(context, cd);
                        // A chart whose builder returns null is left out, so a point can end up
                        // with a title and no charts.
                        if (chartItem != null) rpSec.AddChild(chartItem);
                    }

                    s.AddChild(rpSec);
                }

                return s;
            }
            return null;
        }

        /// <summary>
        /// Builds a short table of output parameters whose settings differ from the default, or
        /// returns null when none qualify. Plain Kriging lists outputs with a transformation;
        /// adaptive Kriging with automatic refinement lists outputs with their own refinement
        /// criteria.
        /// </summary>
        private ReportItem BuildOutputParametersPropertiesItem(IFullContext context, ResponseSurfaceModelDataObject rsModel)
        {
            List<OutputParameterDataObject> outputParams = new List<OutputParameterDataObject>();
            string note = string.Empty;

            // Any other fitting type leaves outputParams empty, so the method returns null.
            if (rsModel.FittingType == enumFittingType.eKriging)
            {
                List<DataReference> outputs = null;
                // The read lock is held only while collecting the output references; binding each
                // reference happens after the lock is released.
                using (context.ContainerReadLock(Container))
                {
                    outputs = Addin.GetOutputsFromContainerNoLock(context, Container);
                }
                foreach (DataReference oRef in outputs)
                {
                    OutputParameterDataObject op = context.Project.TryBind<OutputParameterDataObject>(oRef);
                    // An output qualifies when it is not derived and its transformation type is
                    // anything other than none.
                    if (!op.IsDerived && op.TransformationType != OutputParameterDataObject.enumTransformationType.eTransTypeNone)
                    {
                        outputParams.Add(op);
                    }
                }

                if (outputParams.Count > 0)
                    note = Message.Format("A transformation is applied to the following output parameters.");
            }
            else if (rsModel.FittingType == enumFittingType.eAdaptiveKriging && rsModel.RefinementType == ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.eREFINEMENT_AUTO)
            {
                // Adaptive Kriging counts only when refinement is automatic; an output qualifies
                // when it is not derived and does not inherit the model's refinement settings.
                List<DataReference> outputs = null;
                using (context.ContainerReadLock(Container))
                {
                    outputs = Addin.GetOutputsFromContainerNoLock(context, Container);
                }
                foreach (DataReference oRef in outputs)
                {
                    OutputParameterDataObject op = context.Project.TryBind<OutputParameterDataObject>(oRef);
                    if (!op.IsDerived && !op.InheritFromModelSettings)
                    {
                        outputParams.Add(op);
                    }
                }

                if (outputParams.Count > 0)
                    note = Message.Format("The following output parameters have specific refinement criteria defined. The other output parameters inherit from the refinement criteria defined for the Response Surface model.");
            }

            // Example: a Kriging model whose outputs all have no transformation yields an empty
            // list, so null is returned and no nested table appears.
            if (outputParams.Count > 0)
            {
                ReportSection s = new ReportSection();

                // The type spec of the first output supplies the column labels for the whole
                // table, since all entries are output parameters.
                DataEntitySpec spec = outputParams[0].GetDataReference().GetTypeSpec(context);
                ReportTable table = new ReportTable(string.Empty);
                // After the ID and Name columns colIndex is 2, so the third column lands at index
                // 2.
                int colIndex = 0, rowIndex = 0;
                table.AddColumn(colIndex++, Message.Format("ID"));
                table.AddColumn(colIndex++, Message.Format("Name"));

                // Only Kriging or adaptive Kriging can reach this point, because any other fitting
                // type leaves the list empty, so one of these branches adds the third column.
                if (rsModel.FittingType == enumFittingType.eKriging)
                {
                    table.AddColumn(colIndex, spec.GetMember("TransformationType").Label);
                }
                else if (rsModel.FittingType == enumFittingType.eAdaptiveKriging)
                {
                    table.AddColumn(colIndex, spec.GetMember("MaxPredictedRelativeError").Label);
                }

                foreach (OutputParameterDataObject op in outputParams)
                {
                    // Each row holds the output's ID, its project display text and the value for
                    // the third column.
                    List<ReportTableValue> cols = new List<ReportTableValue>(3);
                    cols.Add(new ReportTableValue(op.IMID, string.Empty, string.Empty));
                    cols.Add(new ReportTableValue(op.ProjectDisplayText, string.Empty, string.Empty));
                    if (rsModel.FittingType == enumFittingType.eKriging)
                    {
                        // The transformation enum is turned into its option label through the
                        // spec, by matching the enum's ToString name.
                        cols.Add(new ReportTableValue(spec.GetLabelOfOptionSpecValue("TransformationType", op.TransformationType.ToString()), string.Empty, string.Empty));
                    }
                    else if (rsModel.FittingType == enumFittingType.eAdaptiveKriging)
                    {
                        // The error value is written with its plain ToString formatting.
                        cols.Add(new ReportTableValue(op.MaxPredictedRelativeError.ToString(), string.Empty, string.Empty));
                    }

                    table.AddRow(rowIndex++, cols);
                }

                // The note is added before the table, so the explanation precedes the rows.
                ReportText text = new ReportText(string.Empty, note);
                s.AddChild(text);
                s.AddChild(table);

                return s;
            }
            return null;
        }

        /// <summary>
        /// Summarises refinement and verification points from settings on the adapted object. It
        /// writes their tables to the appendices and returns a section with a status sentence and
        /// links, or null when both counts are zero.
        /// </summary>
        private ReportItem BuildMatrixSummarySection(IQueryContext context, ResponseSurfaceModelDataObject rsModel)
        {
            string note = string.Empty;
            // Settings are read by key from the adapted object and cast to their expected types;
            // the cast fails if a setting holds another type.
            int failureCount = (int)rsModel.AdaptedObject.get_Setting("ID_FailedDPsCount");
            IListCpp dps = (IListCpp)rsModel.AdaptedObject.get_Setting("ID_DesignPoints");
            // A missing design point list counts as zero points.
            int dpCpt = dps != null ? dps.Count : 0;
            IListCpp vpsSets = (IListCpp)rsModel.AdaptedObject.get_Setting("ID_VerificationPoints");
            int vpCpt = vpsSets != null ? vpsSets.Count : 0;

            ReportLink dpLnk = null;
            ReportLink vpLnk = null;

            // Example: 12 refinement points with 2 failures give the sentence "Refinement points
            // have been updated but 2 of them have failed."
            if (dpCpt > 0)
            {
                if (failureCount == 0)
                    note = note + Message.Format("All refinement points have been updated successfully.");
                else
                    note = note + Message.Format("Refinement points have been updated but {0} of them have failed.", failureCount);
                // The trailing space keeps this sentence apart from a following verification
                // sentence.
                note = note + " ";

                // Adding the table to the appendices is a side effect; the returned item only
                // serves as the target of the link.
                ReportItem target = AddParametricTableToAppendix(context, rsModel.GetDataReference(), "DesignPoints", Message.Format("Refinement Points"), true);
                dpLnk = BuildLinkToItem(Message.Format("The table of all Refinement Points is provided in the Appendices."), target);
            }

            if (vpCpt > 0)
            {
                int vpNotSolvedCpt = 0;
                // Failures are counted per verification design set. Example: 5 sets with 1 failed
                // give "Verification Points have been updated and 1 of them have failed."
                foreach (IDesignSet ds in vpsSets)
                {
                    if (ds.Failed)
                        vpNotSolvedCpt++;
                }
                if (vpNotSolvedCpt == 0)
                    note = note + Message.Format("All verification points have been updated successfully.");
                else
                    note = note + Message.Format("Verification Points have been updated and {0} of them have failed.", vpNotSolvedCpt);
                note = note + " ";

                ReportItem target = AddParametricTableToAppendix(context, rsModel.GetDataReference(), "VerificationPoints", Message.Format("Verification Points"), true);
                vpLnk = BuildLinkToItem(Message.Format("The table of all Verification Points is provided in the Appendices."), target);
            }

            // With both counts at zero, nothing was added to the appendices and the method returns
            // null.
            if (dpCpt > 0 || vpCpt > 0)
            {
                string tit = string.Empty;
                // The title reflects which kinds of points exist; the last test always holds when
                // it is reached, because at least one count is positive.
                if (dpCpt > 0 && vpCpt > 0)
                    tit = Message.Format("Refinement and Verification Points");
                else if (dpCpt > 0)
                    tit = Message.Format("Refinement points");
                else if(vpCpt > 0)
                    tit = Message.Format("Verification Points");
                ReportSection s = new ReportSection(tit);

                // The combined note comes first, then the refinement link, then the verification
                // link, each only if built.
                ReportText text = new ReportText(string.Empty, note);
                s.AddChild(text);
                if (dpLnk != null)
                    s.AddChild(dpLnk);
                if (vpLnk != null)
                    s.AddChild(vpLnk);

                return s;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the model has no goodness-of-fit objects. Otherwise it builds one
        /// subsection per object with discrete values, a scatter chart, a metrics table and a
        /// fitting-type note or appendix link.
        /// </summary>
        private ReportItem BuildGoodnessOfFitSection(IProtectedContext context, ResponseSurfaceModelDataObject rsModel)
        {
            DataReferenceSet gofs = GetGoodnessOfFitsQuery.InvokeAndWait(context, rsModel.GetDataReference());
            int gofCpt = gofs.Count;
            if (gofCpt > 0)
            {
                // Rating images are initialised before any metrics table is built, since those
                // tables call GetRatingImage.
                InitRatingsImages();

                // Outputs are fetched lazily and only in the Kriging branch, then reused for every
                // later goodness-of-fit object.
                List<DataReference> outputRefs = null;
                ReportSection s = new ReportSection(Message.Format("Goodness of Fit"));
                string desc = Message.Format("The Goodness of Fit report provides charts and metrics to understand how each output parameter is approximated by the response surface.");
                // A second sentence is appended only when more than one goodness-of-fit object
                // exists.
                if (gofCpt > 1)
                {
                    desc = desc + Message.Format("The following section contains the details of {0} different GoodnessOfFit objects which differ either in their chart properties or their discrete parameter values.", gofCpt);
                }

                ReportText dos = new ReportText(string.Empty, desc);
                s.AddChild(dos);

                foreach (DataReference gofRef in gofs)
                {
                    GoodnessOfFitDataObject gof = context.Project.TryBind<GoodnessOfFitDataObject>(gofRef);
                    ReportSection subSec = new ReportSection(Message.Format("Details of '{0}'", gof.DisplayText));

                    // Discrete values are joined as "name = value" pairs separated by commas, for
                    // example "P3 = 2, P4 = 5".
                    if (gof.DiscreteExpressions != null && gof.DiscreteExpressions.Count > 0)
                    {
                        string vals = string.Empty;
                        foreach (KeyValuePair<DataReference, object> kvp in gof.DiscreteExpressions)
                        {
                            if (!string.IsNullOrEmpty(vals))
                                vals = vals + ", ";
                            vals = vals + kvp.Key.DataIdentifier.Name + " = " + kvp.Value.ToString();
                        }

                        ReportText item = new ReportText(Message.Format("Discrete parameter values:"), vals);
                        subSec.AddChild(item);
                    }

                    // The scatter chart comes before the metrics table, and either is skipped when
                    // its builder returns null.
                    ReportItem scatterItem = BuildChartReportItem(context, gof.ScatterChart);
                    if (scatterItem != null)
                        subSec.AddChild(scatterItem);

                    ReportItem gofItem = BuildGoodnessOfFitReportItem(context, gof);
                    if (gofItem != null)
                        subSec.AddChild(gofItem);

                    // Adaptive Kriging gets an explanatory note and Kriging gets advanced reports
                    // in the appendices; other fitting types get neither.
                    if (rsModel.FittingType == enumFittingType.eAdaptiveKriging)
                    {
                        string note = Message.Format("Note that, by definition, the Kriging meta-model always fits the experiment and refinement points. So the only relevant metrics for Kriging are the one provided for verification points.");
                        ReportText item = new ReportText(string.Empty, note);
                        subSec.AddChild(item);
                    }
                    else if (rsModel.FittingType == enumFittingType.eKriging)
                    {
                        if (outputRefs == null)
                        {
                            using (context.ContainerReadLock(Container))
                            {
                                outputRefs = Addin.GetOutputsFromContainerNoLock(context, Container);
                            }
                        }

                        ReportItem aggTarget = null;
                        foreach (DataReference oRef in outputRefs)
                        {
                            OutputParameterDataObject op = context.Project.TryBind<OutputParameterDataObject>(oRef);
                            if (!op.IsDerived)
                            {
                                // One advanced report is requested per non-derived output; an
                                // empty result adds nothing.
                                string advOfSDesc = CreateAdvancedGoodnessofFitReportCommand.InvokeAndWait(context, gofRef, oRef, true);
                                if (!string.IsNullOrEmpty(advOfSDesc))
                                {
                                    ReportText item = new ReportText(Message.Format("Advanced Goodness of Fit of parameter {0}", oRef.Name), advOfSDesc);
                                    // The text is marked preformatted so its layout is kept as
                                    // generated.
                                    item.SetIsPreformatted(true);
                                    AddAppendix(item);
                                    // Every advanced report goes to the appendices, but only the
                                    // first one gets an anchor and serves as the link target.
                                    if (aggTarget == null)
                                    {
                                        aggTarget = item;
                                        BuildAndSetAnchorId(aggTarget, gofRef, oRef.Name);
                                    }
                                }
                            }
                        }

                        // The link is added to the outer section before this object's subsection,
                        // so it appears just ahead of the subsection it refers to.
                        if (aggTarget != null)
                        {
                            ReportLink link = BuildLinkToItem(Message.Format("The Advanced Goodness of Fit reports for each output parameter are provided in the Appendices."), aggTarget);
                            s.AddChild(link);
                        }
                    }

                    s.AddChild(subSec);
                }

                return s;
            }
            return null;
        }

        /// <summary>
        /// Returns null unless the model refines automatically. Otherwise it returns a section with
        /// a refinement table and the model's convergence curve charts.
        /// </summary>
        private ReportItem BuildRefinementSummarySection(IProtectedContext context, ResponseSurfaceModelDataObject rsModel)
        {
            if (rsModel.IsAutomatedRefinement())
            {
                ReportSection s = new ReportSection(Message.Format("Refinement status"));
                ReportText desc = new ReportText(string.Empty, Message.Format("The Response Surface is set to refine automatically. This section reports the details of the obtained refinement."));
                s.AddChild(desc);

                ReportTable table = new ReportTable(string.Empty);
                // Adaptive and hybrid Kriging get a model-wide row followed by rows for outputs
                // with their own criteria; other fitting types get one row per output with bounds
                // and tolerance.
                if (rsModel.FittingType == enumFittingType.eAdaptiveKriging || rsModel.FittingType == enumFittingType.eHybridFittingKriging)
                {
                    DataEntitySpec spec = rsModel.GetDataReference().GetTypeSpec(context);
                    // isAdaptive selects both the column labels and the model members read below;
                    // hybrid uses the sparse grid error members.
                    bool isAdaptive = rsModel.FittingType == enumFittingType.eAdaptiveKriging;

                    int colIndex = 0, rowIndex = 0;
                    table.AddColumn(colIndex++, Message.Format("Parameter"));
                    table.AddColumn(colIndex++, spec.GetMember("Converged").Label);
                    if (isAdaptive)
                    {
                        table.AddColumn(colIndex++, spec.GetMember("MaxPredictedRelativeError").Label);
                        table.AddColumn(colIndex, spec.GetMember("PredictedRelativeError").Label);
                    }
                    else
                    {
                        table.AddColumn(colIndex++, spec.GetMember("MaximumRelativeErrorSparseGrid").Label);
                        table.AddColumn(colIndex, spec.GetMember("CurrentRelativeError").Label);
                    }

                    List<ReportTableValue> cols = new List<ReportTableValue>(4);
                    cols.Add(new ReportTableValue(Message.Format("All Parameters"), string.Empty, string.Empty));
                    // Convergence is tri-state: a null value shows "Not Available", otherwise
                    // "Yes" or "No".
                    string str = rsModel.Converged != null ? (rsModel.Converged.Value ? Message.Format("Yes") : Message.Format("No")) : Message.Format("Not Available");
                    cols.Add(new ReportTableValue(str, string.Empty, string.Empty));

                    // Example: for adaptive Kriging this shows MaxPredictedRelativeError; for
                    // hybrid it shows MaximumRelativeErrorSparseGrid, both formatted through
                    // GetDisplayString.
                    string maxErrorText = Addin.GetDisplayString(isAdaptive ? rsModel.MaxPredictedRelativeError : rsModel.MaximumRelativeErrorSparseGrid);
                    cols.Add(new ReportTableValue(maxErrorText, string.Empty, string.Empty));

                    string errorText = Addin.GetDisplayString(isAdaptive ? rsModel.PredictedRelativeError : rsModel.CurrentRelativeError);
                    cols.Add(new ReportTableValue(errorText, string.Empty, string.Empty));

                    table.AddRow(rowIndex++, cols);
                    cols.Clear();

                    //Iterate on output parameters
                    List<DataReference> outputRefs = null;
                    using (context.ContainerReadLock(Container))
                    {
                        outputRefs = Addin.GetOutputsFromContainerNoLock(context, Container);
                    }
                    foreach (DataReference oRef in outputRefs)
                    {
                        OutputParameterDataObject op = context.Project.TryBind<OutputParameterDataObject>(oRef);
                        // Only non-derived outputs with their own settings get a row, and their
                        // convergence cell shows "n/a".
                        if (!op.IsDerived && !op.InheritFromModelSettings)
                        {
                            cols = new List<ReportTableValue>(4);
                            cols.Add(new ReportTableValue(op.DisplayText, string.Empty, string.Empty));
                            cols.Add(new ReportTableValue(Message.Format("n/a"), string.Empty, string.Empty));
                            cols.Add(new ReportTableValue(Addin.GetDisplayString(op.MaxPredictedRelativeError), string.Empty, string.Empty));
                            cols.Add(new ReportTableValue(Addin.GetDisplayString(op.PredictedRelativeError), string.Empty, string.Empty));

                            table.AddRow(rowIndex++, cols);
                        }
                    }
                }
                else
                {
                    // This branch covers every other automatically refined fitting type.
                    List<ReportTableValue> cols = new List<ReportTableValue>(6);
                    List<DataReference> outputRefs = null;
                    using (context.ContainerReadLock(Container))
                    {
                        outputRefs = Addin.GetOutputsFromContainerNoLock(context, Container);
                    }
                    // With no outputs the table gets no columns or rows, but it is still added to
                    // the section below.
                    if (outputRefs.Count > 0)
                    {
                        // Column labels come from the first output's type spec.
                        DataEntitySpec spec = outputRefs[0].GetTypeSpec(context);
                        int colIndex = 0, rowIndex = 0;
                        table.AddColumn(colIndex++, Message.Format("Parameter"));
                        table.AddColumn(colIndex++, spec.GetMember("LowerBound").Label);
                        table.AddColumn(colIndex++, spec.GetMember("UpperBound").Label);
                        table.AddColumn(colIndex++, spec.GetMember("MaximumPredictedError").Label);
                        table.AddColumn(colIndex++, spec.GetMember("EnableAutoRefinement").Label);
                        table.AddColumn(colIndex, spec.GetMember("Tolerance").Label);

                        foreach (DataReference oRef in outputRefs)
                        {
                            OutputParameterDataObject op = context.Project.TryBind<OutputParameterDataObject>(oRef);
                            if (!op.IsDerived)
                            {
                                cols = new List<ReportTableValue>(6);
                                string str = op.DisplayText;
                                // Units are appended in parentheses, for example "P5 (mm)"; an
                                // output without units shows its display text alone.
                                if (!string.IsNullOrEmpty(op.Units))
                                    str = str + " (" + op.Units + ")";
                                cols.Add(new ReportTableValue(str, string.Empty, string.Empty));
                                cols.Add(new ReportTableValue(Addin.GetDisplayString(op.LowerBound), string.Empty, string.Empty));
                                cols.Add(new ReportTableValue(Addin.GetDisplayString(op.UpperBound), string.Empty, string.Empty));
                                cols.Add(new ReportTableValue(Addin.GetDisplayString(op.MaximumPredictedError), string.Empty, string.Empty));
                                cols.Add(new ReportTableValue(op.EnableAutoRefinement ? Message.Format("Yes") : Message.Format("No"), string.Empty, string.Empty));
                                // A null tolerance leaves the cell empty rather than showing a
                                // number.
                                cols.Add(new ReportTableValue(op.Tolerance != null ? Addin.GetDisplayString(op.Tolerance.Value) : string.Empty, string.Empty, string.Empty));
                                table.AddRow(rowIndex++, cols);
                            }
                        }
                    }
                }
                s.AddChild(table);

                // Among the model's charts, only those that bind as convergence curve charts are
                // included; others bind to null and are skipped.
                List<DataReference> chartRefs = GetModelChartsQuery.InvokeAndWait(context, rsModel.GetDataReference());
                foreach (DataReference cR in chartRefs)
                {
                    ConvergenceCurvesChartDataObject mcC = context.Project.TryBind<ConvergenceCurvesChartDataObject>(cR);
                    if (mcC != null)
                    {
                        ReportItem item = BuildChartReportItem(context, cR);
                        if (item != null)
                            s.AddChild(item);
                    }
                }
                return s;
            }
            return null;
        }

        /// <summary>
        /// Always returns a section. Its description depends on whether the min-max search is
        /// enabled and up to date, and its table lists each output's lower and upper bound.
        /// </summary>
        private ReportItem BuildOutputMinMaxSection(IProtectedContext context, ResponseSurfaceModelDataObject rsModel)
        {
            DataReference minMaxSearch = GetMinMaxSearchQuery.InvokeAndWait(context, rsModel.GetDataReference());
            MinMaxSearchDataObject mmsdo = context.Project.TryBind<MinMaxSearchDataObject>(minMaxSearch);

            ReportSection s = new ReportSection(Message.Format("Minimum and maximum values"));

            ReportLink lnk = null;
            // Only an enabled and up-to-date search adds its minimum and maximum tables to the
            // appendices.
            if (mmsdo.Enabled && mmsdo.IsUpToDate)
            {
                string descr = Message.Format("This section reports the minimum and maximum values for each output parameter. ");
                descr = descr + Message.Format("These values are approximations found by the Min-Max Search on the Response Surface.");

                ReportText dos = new ReportText(string.Empty, descr);
                s.AddChild(dos);

                ReportItem min = AddParametricTableToAppendix(context, minMaxSearch, "MinDesignPoints", Message.Format("Output Parameter Minimums"), false);
                // The link points at the minimum table, which is the first of the two appendix
                // tables.
                lnk = BuildLinkToItem(Message.Format("The input parameter values corresponding to the minimum and maximum values are provided in the Appendices."), min);

                // The maximum table is added for the appendices only; its returned item is not
                // used.
                AddParametricTableToAppendix(context, minMaxSearch, "MaxDesignPoints", Message.Format("Output Parameter Maximums"), false);
            }
            else
            {
                // In this branch no appendix tables or link are created, and the text says the
                // values come from updated design points.
                string descr = Message.Format("This section reports the minimum and maximum values for each output parameter. ");
                descr = descr + Message.Format("Since the MinMaxSearch is not enabled, these values are extracted from the design points updated for DesignXplorer. These values do not represent the actual minimum and maximum of the response surface.");


                ReportText dos = new ReportText(string.Empty, descr);
                s.AddChild(dos);
            }

            // This table includes derived outputs too, skipping only references that fail to bind.
            List<DataReference> outputRefs = null;
            using (context.ContainerReadLock(Container))
            {
                outputRefs = Addin.GetOutputsFromContainerNoLock(context, Container);
            }
            ReportTable table = new ReportTable(string.Empty);
            table.AddColumn(0, Message.Format("Name"));
            table.AddColumn(1, Message.Format("Minimum value"));
            table.AddColumn(2, Message.Format("Maximum value"));
            int rowIndex = 0;
            foreach (DataReference oRef in outputRefs)
            {
                OutputParameterDataObject op = context.Project.TryBind<OutputParameterDataObject>(oRef);
                if (op != null)
                {
                    List<ReportTableValue> cols = new List<ReportTableValue>(3);
                    string str = op.DisplayText;
                    if (!string.IsNullOrEmpty(op.Units))
                        str = str + " (" + op.Units + ")";
                    cols.Add(new ReportTableValue(str, string.Empty, string.Empty));
                    cols.Add(new ReportTableValue(Addin.GetDisplayString(op.LowerBound), string.Empty, string.Empty));
                    cols.Add(new ReportTableValue(Addin.GetDisplayString(op.UpperBound), string.Empty, string.Empty));

                    table.AddRow(rowIndex++, cols);
                }
            }
            s.AddChild(table);

            // The link, when present, comes after the table.
            if (lnk != null)
                s.AddChild(lnk);
            return s;
        }

        /// <summary>
        /// Converts the helper's row list into a report table. Row 0 holds header pairs of name and
        /// data reference. Each later row starts with a pair of two strings, group then label,
        /// followed by pairs of text and nullable rating.
        /// </summary>
        private ReportItem BuildGoodnessOfFitReportItem(IQueryContext context, GoodnessOfFitDataObject gof)
        {
            List<object> gofElements = GoodnessOfFitTableHelper.GetTableRowsList(context, gof, true);
            // A null or empty row list returns null, and the caller then omits the table.
            if (gofElements == null || !gofElements.Any())
                return null;

            List<object> headerRow = gofElements[0] as List<object>;
            if (headerRow == null || headerRow.Count == 0)
                return null;

            ReportTable table = new ReportTable(string.Empty);
            int colIndex = 0;
            // Header entries that are not of the expected pair type are skipped, so the table can
            // have fewer columns than headerRow.Count.
            foreach (object obj in headerRow)
            {
                Pair<string, DataReference> pairColumn = obj as Pair<string, DataReference>;
                if (pairColumn != null)
                    table.AddColumn(colIndex++, pairColumn.First);
            }

            // Iterate through the values of goodness of fit table and fill report table
            int rowCount = gofElements.Count;
            int rowIndex = 0;
            string curIp = string.Empty;
            // Starting at 1 skips the header row already turned into columns.
            for (int r = 1; r < rowCount; r++)
            {
                List<object> objects = gofElements[r] as List<object>;
                if (objects != null)
                {
                    colIndex = 0;
                    List<ReportTableValue> currentTableRow = null;
                    foreach (object obj in objects)
                    {
                        Pair<string, string> stringPair = obj as Pair<string, string>;
                        Pair<string, int?> intPair = obj as Pair<string, int?>;
                        if (stringPair != null)
                        {
                            // curIp persists across rows, so a shaded group row is inserted only
                            // when the group string changes. Example: rows (A,R2), (A,RMSE),
                            // (B,R2) give a group row A, then R2 and RMSE, then group row B and
                            // R2.
                            if (!stringPair.First.Equals(curIp))
                            {
                                curIp = stringPair.First;
                                currentTableRow = new List<ReportTableValue>(headerRow.Count);
                                currentTableRow.Add(new ReportTableValue(stringPair.First, string.Empty, string.Empty));
                                // The group row is filled with empty cells up to headerRow.Count,
                                // all with the same background color, so it spans the full width.
                                currentTableRow[0].SetBackgroundColor(@"gainsboro");
                                for (int j = 1; j < headerRow.Count; j++)
                                {
                                    currentTableRow.Add(new ReportTableValue(string.Empty, string.Empty, string.Empty));
                                    currentTableRow[j].SetBackgroundColor(@"gainsboro");
                                }
                                table.AddRow(rowIndex++, currentTableRow);
                            }
                            // After any group row, a fresh data row is started with the row label
                            // taken from the pair's second string.
                            currentTableRow = new List<ReportTableValue>(headerRow.Count);
                            currentTableRow.Add(new ReportTableValue(stringPair.Second, string.Empty, string.Empty));
                            colIndex++;
                        }
                        else if (intPair != null && currentTableRow != null)
                        {
                            // Each value cell carries its text together with the rating image for
                            // its nullable rating; values before any row label are ignored.
                            currentTableRow.Add(new ReportTableValue(intPair.First, GetRatingImage(intPair.Second), string.Empty));
                            colIndex++;
                        }
                    }

                    // The data row is added once per source row, after all of its cells are
                    // collected.
                    table.AddRow(rowIndex++, currentTableRow);
                }
            }

            return table;
        }
    }
}
