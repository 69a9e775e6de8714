using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.DataModel;
using System;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Type defaults to PRT_GreaterThanOrEqualTo when omitted; both expressions are optional and
    /// may be passed as null.
    /// </summary>
    [Command("CreateParameterRelationship", Namespace = "Parameters", Exposure = Core.DataSpecs.ExposureLevel.Public)]
	/// <summary>
    /// Creates a Parameter Relationship
    /// </summary>
	/// <example>
    /// <para>
    /// The following example shows how to create an ParameterRelationship entity.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Optimization")
    ///     model = container.GetModel()
    ///     parameterRelationship = model.CreateParameterRelationship(LeftExpression="P1+P2",RightExpression="P3",Type="PRT_LessThanOrEqualTo")
    ///     parameterRelationship2 = model.CreateParameterRelationship(LeftExpression="P4+P5",RightExpression="10[inch]",Type="PRT_GreaterThanOrEqualTo")
    /// </code>
    /// </example>
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "CreateParameterRelationship")]

    public class CreateParameterRelationshipCommand : Core.Commands.ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, string LeftExpression, string RightExpression, object Type)
        {
            return CreateParameterRelationshipInvoker.InvokeAndWait(context, Model, LeftExpression, RightExpression, Type);
        }

        /// <summary>
        /// The Model which owns the charts.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// Left Expression.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string LeftExpression;

        /// <summary>
        /// Right Expression.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string RightExpression;

        /// <summary>
        /// Parameter Relationship Type.
        /// </summary>
        [Parameter(IsOptional = true, Default = enumParameterRelationshipType.PRT_GreaterThanOrEqualTo)]
        public enumParameterRelationshipType Type;

        /// <summary>
        ///	The DataReference of the ParameterRelationship.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "parameterRelationship")]
        public Output<DataReference> CreatedParameterRelationship;


        /// <summary>
        /// Implementation of the command method.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        public void Execute(Core.Commands.IFullContext context)
        {

            // The container is looked up from the Model reference; a failed lookup or a container
            // of another type yields null here.
            ModelContainer modelContainer = context.Project.GetContainerObject(Model.Container, "DesignXplorer_MagicKey") as ModelContainer;
            if (modelContainer == null)
            {
                // A missing ModelContainer is reported against the Model argument rather than
                // failing later on a null dereference.
                throw new ArgumentException(Core.Locale.Message.Format("Model Container is null for Model {0}", Model), "Model");
            }

            ParameterRelationshipDataObject parameterRelationship;
            // Construction, update and enabling all happen under one write lock on the container,
            // so the relationship's creation and enabling take place within a single locked
            // section.
            using (modelContainer.LockForWrites(context))
            {
                parameterRelationship =
                    new ParameterRelationshipDataObject("ParameterRelationship", modelContainer)
                    {
                        Model = this.Model,
                        LeftExpression = this.LeftExpression,
                        RightExpression = this.RightExpression,
                        RelationshipType = this.Type,
                        Enabled = false
                    };

                // The relationship is built with Enabled false so this update runs against a
                // disabled relationship; it is switched on only afterwards.
                parameterRelationship.UpdateNoLock(context);
                // Enabling goes through SetProperty after the update rather than in the
                // initializer, so the relationship is never updated while already enabled.
                parameterRelationship.SetProperty("Enabled", true);
            }

            // The reference is written out only when the caller supplied the output; the
            // relationship exists either way.
            Output.SetIfNotNull(CreatedParameterRelationship, parameterRelationship.GetDataReference());
        }
    }

}
