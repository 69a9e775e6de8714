using Locale = Melmedex.Core.Locale;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;
using System;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ParameterManager.Queries;
using Melmedex.ParameterManager.Commands;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Unpublishes an ROM Variable as a Parameter from the Workbench project, which means deleting the Parameter entity
    /// that was created in association to this ROM Variable.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to publish and unpublish a variable as a parameter.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="ROMS")
    ///     analysis1 = system1.GetContainer(ComponentName="Analysis")
    ///     model = analysis1.GetModel()
    ///     ValvePosition = model.GetVariable(Name="V1")
    ///     input1 = model.PublishParameter( ValvePosition )
    ///     T1 = model.GetVariable(Name="V2")
    ///     output1 = model.PublishParameter( T1 )
    ///     model.UnpublishParameter(ValvePosition)
    ///     model.UnpublishParameter(T1)
    /// </code>
    /// </example>
    [Command(Name = "UnpublishParameter",
             Namespace = "Parameters",
             Exposure = ExposureLevel.Internal)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel",
                                   "ROModel",
                                   "UnpublishParameter")]
    public class UnpublishParameterCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, Melmedex.Core.DataModel.DataReference Variable)
        {
            UnpublishParameterInvoker.InvokeAndWait(context, Model, Variable);
        }

        #region Parameters

        /// <description>
        /// The ROM model.
        /// </description>
        [Parameter]
        public DataReference Model;

        /// <description>
        /// The ROM Variable to unpublish as a parameter.
        /// </description>
        [Parameter]
        public DataReference Variable;
        #endregion

        #region Execute

        /// <summary>
        /// This command unpublishes a ROM variable by deleting the parameters associated with it.
        /// The method is on a ROM model.
        /// </summary>
        /// <param name="context">The context.</param>
        public void Execute(IFullContext context)
        {
            // Both references must belong to one container, since the locks below and the lookup
            // of parameters use only the variable's container.
            if (Variable.Container != Model.Container)
                throw new System.ArgumentException(Locale.Message.Format("The Variable {0} doesn't reference the Model {1}.", Variable.Name, Model.Name), "Variable");

            // The flag is read under a read lock that is released before the parameter commands
            // run, so it is not held across those nested calls.
            bool isPublished;
            // An unpublished variable skips every step below, which makes a repeated unpublish do
            // nothing.
            using (context.ContainerReadLock(Variable.Container))
                isPublished = (bool)context.Project.GetProperty(Variable, "IsPublished");

            //Make sure it is published before unpublishing
            if (isPublished)
            {
                #region Unlink the parameters from the variable
                //Get the parameters referencing the variable
                DataReferenceSet parameters = GetParametersForEntityPropertyQuery.InvokeAndWait(context, Variable, "Value");
                // Each parameter is dissociated from the variable's Value property before it is
                // deleted, so the delete does not act on a parameter that is still linked.
                foreach (DataReference parameterReference in parameters)
                {
                    //Dissociate the parameter and the variable
                    DisassociateParameterCommand.InvokeAndWait(context, parameterReference, Variable, "Value");

                    //Delete the parameter
                    DeleteParameterCommand.InvokeAndWait(context, parameterReference);
                }
                #endregion

                //Signal that the property is not published
                using (context.ContainerWriteLock(Variable.Container))
                    context.Project.SetProperty(Variable, "IsPublished", false);
            }
        }
        #endregion
    }
}
