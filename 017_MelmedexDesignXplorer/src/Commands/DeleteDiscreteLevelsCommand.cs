/*
 * Removes the given levels from a discrete input parameter and deletes their data objects from the
 * parameter's container. InvokeAndWait hands the arguments to the invoker, and Execute does the
 * work. Execute checks the parameter first, then finds its container under a read lock. It then
 * removes the levels from the parameter and deletes their objects under a write lock. Last, it
 * updates the values and signals the property changes under a write lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Deletes levels of a discrete input parameter: the remaining levels are indexed again and the parameter's values
    /// follow (the command its invoker names, as CreateDiscreteLevel adds a level).
    /// </summary>
    [Command("DeleteDiscreteLevels", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Scripting)]
    public partial class DeleteDiscreteLevelsCommand : ICommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference Parameter, object DiscreteLevels)
        {
            DeleteDiscreteLevelsInvoker.InvokeAndWait(context, Parameter, DiscreteLevels);
        }

        [Parameter]
        public DataReference Parameter;

        [Parameter]
        public object DiscreteLevels;

        public void Execute(IFullContext context)
        {
            // All four checks run before anything is changed, so a rejected call leaves the
            // parameter and its container untouched.
            if (Parameter == null)
                throw new ArgumentNullException("Parameter");

            InputParameterDataObject inputParameter = context.Project.TryBind<InputParameterDataObject>(Parameter);
            if (inputParameter == null)
                throw new ArgumentException("Invalid data reference", "Parameter");

            if (inputParameter.Nature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                throw new ArgumentException("This command applies only to Discrete parameters", "Parameter");

            if (!inputParameter.IsEditable)
                throw new ArgumentException("The parameter is not editable.", "Parameter");

            // The list is built once and used both by the parameter and for the deletion. A null
            // argument makes ToList throw, and a value that is not a sequence of DataReference
            // fails the cast.
            List<DataReference> levels = ((IEnumerable<DataReference>)DiscreteLevels).ToList();

            DataObjectContainer parameterContainer;
            using (context.ContainerReadLock(Parameter.Container))
                parameterContainer = context.Project.GetContainerObject(Parameter.Container, "DesignXplorer_MagicKey") as DataObjectContainer;

            // The parameter drops the levels before their data objects are deleted from the
            // container.
            inputParameter.DeleteDiscreteLevels(context, levels);
            using (parameterContainer.LockForWrites(context))
                parameterContainer.DeleteDataObjects(levels.Select(level => (DataObject)context.Project.Bind<DiscreteLevelDataObject>(level)).ToList());

            // Values are updated only after both removals, so they are computed from the levels
            // that remain.
            inputParameter.UpdateValues();
            using (parameterContainer.LockForWrites(context))
                inputParameter.SignalPropertyChanges("DiscreteLevels", "NumberOfLevels");
        }
    }
}
