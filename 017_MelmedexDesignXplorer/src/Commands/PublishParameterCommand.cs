namespace Melmedex.DesignXplorer.Commands
{
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using Melmedex.ParameterManager;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.ParameterManager.Queries;

    /// <summary>
    /// Publishes an ROM Variable as a Parameter.
    /// </summary>
    [CommandAttribute("PublishParameter", Namespace = "Parameters", Exposure = Core.DataSpecs.ExposureLevel.Default)]
    [Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel", "ROModel", "PublishParameter")]
    public class PublishParameterCommand : ICommand
    {
        /// <summary>
        /// The ROM model.
        /// </summary>
        [ParameterAttribute]
        public DataReference Model = null;
        /// <summary>
        /// The ROM Variable to publish as a parameter.
        /// </summary>
        [ParameterAttribute]
        public DataReference Variable = null;
        /// <summary>
        /// DataReference of the created parameter.
        /// </summary>
        [ParameterAttribute(IsReturnValue=true, ReturnValueVariableName="parameter")]
        public Output<DataReference> Parameter = null;
        /// <summary>
        /// Publishes an ROM Variable as a Parameter in the Workbench project. The method returns the created Parameter entity.
        /// </summary>
        /// <example>
        /// <para>
        /// The following example shows how to publish a variable as a parameter.
        /// </para>
        /// <code>
        ///     system1 = GetSystem(Name="ROMS")
        ///     analysis1 = system1.GetContainer(ComponentName="Analysis")
        ///     model = analysis1.GetModel()
        ///     ValvePosition = model.GetVariable(Name="V1")
        ///     input1 = model.PublishParameter( ValvePosition )
        /// </code>
        /// </example>
        public void Execute(IFullContext context)
        {
            // Variable and Model must sit in the same container; a variable from another model is
            // rejected before anything is read or changed.
            if (Variable.Container != Model.Container) 
            {
                throw new ArgumentException(
                    Message.Format("The Variable {0} doesn't reference the Model {1}.", Variable.Name, Model.Name),
                    "Variable");
            }

            // short circuit if there's already a DIP parameter generated for the variable
            DataReferenceSet parameters = GetParametersForEntityPropertyQuery.InvokeAndWait(context, Variable, "Value");
            if (parameters.Count > 0)
            {
                return;
            }

            // get the properties before trying to modify the project
            ReadOnlyDictionary<string, object> properties;
            // Properties are read under a short read lock and copied out, so the later commands
            // run without holding a lock on the container.
            using (context.ContainerReadLock(this.Variable.Container))
            {
                properties = context.Project.GetProperties(this.Variable);
            }
            string displayText = (string)properties["DisplayText"];
            // The parameter direction is the reverse of the variable's Input flag: a ROM input
            // variable is passed as false here, an output as true.
            bool isInput = !((bool)properties["Input"]);

            DataReference parameterRef =
                CreateParameterCommand.InvokeAndWait(context, this.Variable, "Value", null, isInput, null, displayText);
            
            string quantityName = ((string)properties["QuantityName"]);
            // A null or empty quantity name leaves the parameter with whatever quantity
            // CreateParameter gave it.
            if (!String.IsNullOrEmpty(quantityName))
            {
                SetParameterQuantityNameCommand.InvokeAndWait(context, parameterRef, quantityName);
            }

            // IsPublished is set only after the parameter exists, so a failed create leaves the
            // variable unmarked.
            using (context.ContainerWriteLock(this.Variable.Container))
            {
                context.Project.SetProperty(this.Variable, "IsPublished", true);
            }

            // Parameter stays unset on the early return when the variable already has a parameter.
            Output.SetIfNotNull(Parameter, parameterRef);
        }
    }
}
