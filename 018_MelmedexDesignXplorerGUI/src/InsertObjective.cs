/*
 * Builds the Data view's dynamic "Insert Objective" context menu for a selected optimization
 * model, and creates an optimization criterion when one of its items is chosen. The builder
 * collects enabled inputs and all outputs of the model's container and drops every parameter that
 * already has a criterion. It then adds one heading plus one item per remaining parameter, each
 * item holding its own parameter for Invoke.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.UI;
using LocaleMessage = Melmedex.Core.Locale.Message;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// The outline's "Insert Objective" context menu (declared nowhere in the first commit; written from its caller,
    /// OutlineSelectionMediator, and its neighbours BuildCopyDesignPointsToMenu and the objectives table's combo):
    /// on an optimization, one entry a parameter that has no objective yet, creating its criterion.
    /// </summary>
    public class InsertObjective : GuiOperation
    {
        /// <summary>
        /// Null in the heading's instance, which is built with the public constructor, so that
        /// instance's Invoke does nothing.
        /// </summary>
        private readonly DataReference _parameter;

        public InsertObjective() { }

        internal InsertObjective(DataReference parameter)
        {
            _parameter = parameter;
        }

        public override void Invoke(GuiOperationContext context)
        {
            if (_parameter != null)
                CreateOptimizationCriterionCommand.InvokeAndWait(context.CommandContext, _parameter);
        }

        public static void BuildInsertObjectiveMenu(UI.Views.View view)
        {
            // Only the view named "Data" gets this menu; any other view returns before any query
            // runs.
            if (view == null || view.Name != "Data")
                return;
            DataReference model = Addin.SelectedModel(view.Workspace);
            if (model == null || model.Type != "OptimizationModel")
                return;

            IQueryContext context = CurrentContext.AsQueryContext;
            EvaluationContainer evalCont = Commands.Addin.GetEvaluationContainerObject(context, model);
            if (evalCont == null)
                return;

            // The criteria list is fetched before the read lock below is taken.
            DataReferenceSet criteriaRefs = GetOptimizationCriteriaQuery.InvokeAndWait(context, model, true);
            List<DataReference> parameters = new List<DataReference>();
            // The NoLock helpers rely on this read lock, and the menu entries are added while it
            // is still held.
            using (context.ContainerReadLock(model.Container))
            {
                foreach (DataReference paramRef in Commands.Addin.GetInputsFromContainerNoLock(context, model.Container))
                {
                    // Inputs are kept only if their "Enabled" property is true. The cast means the
                    // property must hold a bool. Outputs are added below without this filter.
                    if ((bool)context.Project.GetProperty(paramRef, "Enabled"))
                        parameters.Add(paramRef);
                }
                parameters.AddRange(Commands.Addin.GetOutputsFromContainerNoLock(context, model.Container));

                // A criterion whose parameter data object can't be found removes nothing, so that
                // parameter stays offered.
                foreach (DataReference critRef in criteriaRefs)
                {
                    OptimizationCriterionDataObject critDO = context.Project.Bind<OptimizationCriterionDataObject>(critRef);
                    var idParameter = (IParameterItf)critDO.Parameter;
                    DXParameterDataObject paramDO = evalCont.GetParameterDataObjectNoLock(CurrentContext.AsCommandContext, idParameter.ID);
                    if (paramDO != null)
                        parameters.Remove(paramDO.GetDataReference());
                }

                // With nothing left to offer, not even the heading is added.
                if (parameters.Count == 0)
                    return;

                UIManager.Instance.ContextMenuManager.AddDynamicEntity(MenuEntityType.Heading, LocaleMessage.MarkAsTranslatable("Insert Objective"), true, "InsertObjective", ImageHelper.Instance.ImageLibrary, 11.01f, null, new InsertObjective(), true, true);
                string[] path = new string[] { "Insert Objective" };
                // Items are ordered as the list is built, enabled inputs then outputs. For
                // example, three parameters get 11.01, 11.02 and 11.03.
                float priority = 11.01f;
                foreach (DataReference parameter in parameters)
                {
                    DXParameterDataObject paramDO = context.Project.TryBind<DXParameterDataObject>(parameter);
                    // Falls back to the reference's name when the parameter can't be bound.
                    string label = paramDO != null ? paramDO.GetDisplayName(true) : parameter.Name;
                    UIManager.Instance.ContextMenuManager.AddDynamicEntity(MenuEntityType.Item, label, false, "InsertObjective", ImageHelper.Instance.ImageLibrary, priority, path, new InsertObjective(parameter), true, true);
                    priority += 0.01f;
                }
            }
        }
    }
}
