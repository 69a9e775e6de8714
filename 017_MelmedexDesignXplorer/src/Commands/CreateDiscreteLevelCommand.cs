using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.SessionManager;

namespace Melmedex.DesignXplorer.Commands
{
    /// <melmedex>
    /// <summary>
    /// Adds a Discrete Level entity on a discrete input parameter. 
    /// A discrete level can have an integer value (e.g. a number of holes, a number of turns, etc) or a string value
    /// (e.g. a material name or a geometry file name). The command has optional arguments to specify the Name of the level
    /// and its Index in the list of levels of the parameter. By default, the new level is added to the end of the list.
    /// The various discrete levels of an input parameter represent independent 
    /// configurations of the project, processed in the order of their creation.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to add new discrete levels on a discrete input parameter. The third level is inserted between the two others.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Design of Experiment")
    ///     model = container.GetModel()
    ///     
    ///     DiscreteInputParameter = model.GetParameter(Name="P2")
    ///     DiscreteInputParameter.AddDiscreteLevel(Value=3000, DisplayText="Three thousand turns")
    ///     DiscreteInputParameter.AddDiscreteLevel(Value=2000, DisplayText="Two thousand turns")
    ///     DiscreteInputParameter.AddDiscreteLevel(Value=5000, Index="1")
    /// </code>
    /// </example>
    /// </melmedex>
    [Command("CreateDiscreteLevel", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Scripting)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "InputParameter", "AddDiscreteLevel")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "InputParameter", "AddDiscreteLevel")]
    public partial class CreateDiscreteLevelCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Parameter, object Value, int Index, string DisplayText)
        {
            return CreateDiscreteLevelInvoker.InvokeAndWait(context, Parameter, Value, Index, DisplayText);
        }

        /// <melmedex>
        /// <summary>
        /// The discrete input parameter on which to add the discrete level.
        /// </summary>
        /// </melmedex>
        [Parameter]
        public DataReference Parameter;

        /// <melmedex>
        /// <summary>
        /// The value of the discrete level. Value can be an integer or a string.
        /// </summary>
        /// </melmedex>
        [Parameter]
        public object Value;

        /// <melmedex>
        /// <summary>
        /// The position of the new level in the list of discrete levels of the parameter. 
        /// Index is zero-based. If it is not specified, the new level is appended to the list.
        /// </summary>
        /// </melmedex>
        [Parameter(IsOptional = true, Default = -1)]
        public int Index;

        /// <melmedex>
        /// <summary>
        /// DisplayText of the created entity. If not specified, a default name of the form "Level [#]" is used.
        /// </summary>
        /// </melmedex>
        [Parameter(IsOptional = true)]
        public string DisplayText;

        /// <melmedex>
        /// <summary>
        /// The created entity.
        /// </summary>
        /// </melmedex>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "level")]
        public Output<DataReference> CreatedDiscreteLevel;

        /// <summary>
        /// Validates the target parameter and the value, creates the level under the container's
        /// write lock, inserts it at Index, then signals the level list change. Any invalid
        /// argument throws ArgumentException before the project is changed.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Clears the output first, so a call that throws leaves no reference from an earlier
            // run.
            Output.SetIfNotNull(CreatedDiscreteLevel, null);

            if (Parameter == null)
                throw new ArgumentNullException("Parameter");

            InputParameterDataObject inputParameter = context.Project.TryBind<InputParameterDataObject>(Parameter);
            if (inputParameter == null)
                throw new ArgumentException("Invalid data reference", "Parameter");

            if (inputParameter.Nature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                throw new ArgumentException("This command applies only to Discrete parameters", "Parameter");

            if (!inputParameter.IsEditable)
                throw new ArgumentException("The parameter is not editable.", "Parameter");

            // Integer parameters coerce Value to an int with invariant culture, so "3000" and 3000
            // both give the int 3000 and the level stores that int, not the text.
            if (inputParameter.DiscreteType == InputParameterDataObject.enumDiscreteType.eInteger)
            {
                // FormatException, OverflowException (an out-of-range value such as "5000000000") and
                // InvalidCastException (a value with no integer form) are turned into an argument error.
                try
                {
                    Value = Convert.ToInt32(Value, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    throw new ArgumentException("The value is invalid for a discrete parameter level. This discrete parameter accepts only integer values.", "Value");
                }
                catch (OverflowException)
                {
                    throw new ArgumentException("The value is invalid for a discrete parameter level. This discrete parameter accepts only integer values.", "Value");
                }
                catch (InvalidCastException)
                {
                    throw new ArgumentException("The value is invalid for a discrete parameter level. This discrete parameter accepts only integer values.", "Value");
                }
            }
            else if (inputParameter.DiscreteType == InputParameterDataObject.enumDiscreteType.eString)
            {
                // String parameters take Value only when it is already a string; an integer such
                // as 3000 is rejected here, not converted.
                if (!(Value is string))
                {
                    throw new ArgumentException("The value is invalid for a discrete parameter level. This discrete parameter accepts only string values.", "Value");
                }
            }

            DataObjectContainer parameterContainer;
            // The container object is read under a read lock and then written under a separate
            // write lock below.
            using (context.ContainerReadLock(Parameter.Container))
                parameterContainer = context.Project.GetContainerObject(Parameter.Container, "DesignXplorer_MagicKey") as DataObjectContainer;

            DiscreteLevelDataObject discreteLevel;

            using (parameterContainer.LockForWrites(context))
            {
                // The level is built with the same Index that InsertDiscreteLevel receives, so
                // both see -1 when the level is appended.
                discreteLevel = new DiscreteLevelDataObject("Level", parameterContainer, Parameter, inputParameter.ID, Value, Index);
            }

            // An empty or null DisplayText keeps the name given by the constructor.
            if (!string.IsNullOrEmpty(DisplayText))
            {
                discreteLevel.DisplayText = DisplayText;
            }

            // The insert comes before UpdateValues, so the parameter's values are recomputed with
            // the new level in the list.
            inputParameter.InsertDiscreteLevel(context, Index, discreteLevel);
            inputParameter.UpdateValues();
            // Property change notification for the level list and count runs under the container
            // write lock.
            using (parameterContainer.LockForWrites(context))
                inputParameter.SignalPropertyChanges("DiscreteLevels", "NumberOfLevels");

            Output.SetIfNotNull(CreatedDiscreteLevel, discreteLevel.GetDataReference());
        }
    }
}
