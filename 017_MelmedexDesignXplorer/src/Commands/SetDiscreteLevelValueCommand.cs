using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignXplorer.DataModel;
using System;
using System.Globalization;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Sets the value of a discrete level entity.
    /// A discrete level can have an integer value (e.g. a number if holes, a number of turns, etc) or a string value
    /// (e.g. a material name or a geometry file name). 
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to retrieve a discrete level from an input parameter and then change its value.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Design of Experiment")
    ///     model = container.GetModel()
    ///
    ///     DiscreteInputParameter = model.GetParameter(Name="P2")
    ///     level1 = DiscreteInputParameter.GetDiscreteLevel(Name="Level 1")
    ///     level1.SetValue( Value="2500" )
    /// </code>
    /// </example>
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization",
                                   "DiscreteLevel",
                                   "SetValue")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE",
                                   "DiscreteLevel",
                                   "SetValue")]
    [Command("SetDiscreteLevelValue",
             Namespace = "Parameters",
             Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public class SetDiscreteLevelValueCommand : ICommand
    {
        /// <summary>
        /// The DiscreteLevel object.
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.DataReference DiscreteLevel;

        /// <summary>
        /// Value set to the discrete level entity.
        /// </summary>
        [Parameter]
        public object Value;

        public void Execute(IFullContext context)
        {
            // Both the bind and the container lookup below need a non-null reference.
            if (DiscreteLevel == null)
                throw new ArgumentNullException("DiscreteLevel");

            DiscreteLevelDataObject levelDataObject = context.Project.TryBind<DiscreteLevelDataObject>(DiscreteLevel);
            if (levelDataObject == null)
                throw new ArgumentException("Invalid data reference", "DiscreteLevel");

            // A level whose parameter reference no longer binds cannot be edited.
            InputParameterDataObject inputParam = context.Project.TryBind<InputParameterDataObject>(levelDataObject.Parameter);
            if (inputParam == null)
                throw new InvalidOperationException("Orphan discrete level entity");

            // Continuous parameters also bind as input parameters, so the nature is checked
            // explicitly.
            if (inputParam.Nature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                throw new InvalidOperationException("This command applies only to levels of discrete parameters");

            // fail if parameter not editable
            if (!inputParam.IsEditable)
                throw new ArgumentException(string.Format("The parameter {0} is not editable.", inputParam.Name), "Parameter");

            // check value type
            if (inputParam.DiscreteType == InputParameterDataObject.enumDiscreteType.eIntegers)
            {
                try
                {
                    // Integer levels store the converted Int32 rather than the caller's object, so
                    // text such as "2500" is kept as the number 2500. Parsing uses the invariant
                    // culture so the result does not depend on the machine's locale.
                    Value = Convert.ToInt32(Value, CultureInfo.InvariantCulture);
                }
                catch (System.FormatException)
                {
                    throw new ArgumentException("The value is invalid for a discrete parameter level. This discrete parameter accepts only integer values.", "Value");
                }
                catch (System.OverflowException)
                {
                    throw new ArgumentException("The value is invalid for a discrete parameter level. This discrete parameter accepts only integer values.", "Value");
                }
                catch (System.InvalidCastException)
                {
                    throw new ArgumentException("The value is invalid for a discrete parameter level. This discrete parameter accepts only integer values.", "Value");
                }
            }
            else if ((inputParam.DiscreteType == InputParameterDataObject.enumDiscreteType.eString) && (!(Value is string)))
            {
                // String parameters accept only an actual string. No conversion is tried, so a
                // number passed here is rejected.
                throw new ArgumentException("The value is invalid for a discrete parameter level. This discrete parameter accepts only string values.", "Value");
            }

            DataObjectContainer container;
            using (context.ContainerReadLock(DiscreteLevel.Container))
            {
                // The container is fetched under a read lock and held for the two write locks
                // below.
                container = context.Project.GetContainerObject(DiscreteLevel.Container, "DesignXplorer_MagicKey") as DataObjectContainer;
            }

            using (container.LockForWrites(context))
            {
                // The write lock covers only the property change. The steps that follow run
                // outside it.
                levelDataObject.SetProperty("Value", Value);
            }

            // Syncing must follow the level change so the parameter's levels reflect the new value
            // before its values are recomputed.
            inputParam.SyncDiscreteLevels(context);

            inputParam.UpdateValues();

            using (container.LockForWrites(context))
            {
                // Changes are signalled last, under a fresh write lock, so listeners see the
                // synced levels and updated values.
                inputParam.SignalPropertyChanges("DiscreteLevels");
            }
        }
    }
}
