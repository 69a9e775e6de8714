using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{

    /// <summary>
    /// Deletes a list of levels from a continuous input parameter. 
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to add and then delete one or more levels from a continuous input parameter
    /// for which the UseManufacturableValues property is set to True. 
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Design of Experiment")
    ///     model = container.GetModel()
    ///
    ///     InputParameter = model.GetParameter(Name="P1")
    ///     InputParameter.UseManufacturableValues = True
    ///     InputParameter.AddLevels(Levels=["0.3 [mmm]", "0.5 [mm]", "1e-3 [m]"], Overwrite=True)
    ///     InputParameter.DeleteLevels( Indices=[0, 1] )
    /// </code>
    /// </example>
    /// <member>"Parameter", "Continuous parameter"</member>
    /// <member>"Indices", "Indices of the items to remove from the levels list"</member>
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization","InputParameter", "DeleteLevels")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "InputParameter", "DeleteLevels")]
    [Command("DeleteParameterLevels", Namespace = "Parameters",
      Exposure = ExposureLevel.Normal)]
    public class DeleteParameterLevelsCommand : ICommand
    {
        [Parameter]
        public DataReference Parameter;

        [Parameter]
        public System.Collections.Generic.IEnumerable<int> Indices;

        /// <summary>
        ///  Executes this instance of the command.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException">The parameter is not editable.</exception>
        public void Execute(IFullContext context)
        {
            if (Parameter == null || Indices == null)
            {
                throw new System.ArgumentNullException();
            }

            InputParameterDataObject currentParameter = context.Project.TryBind<InputParameterDataObject>(Parameter);
            if (currentParameter == null)
            {
                throw new System.ArgumentNullException();
            }

            if (!currentParameter.IsEditable)
            {
                throw new System.ArgumentException("The parameter is not editable.", "Parameter");
            }

            List<int> indicesList = new List<int>(Indices.Distinct());

            if (indicesList.Count < 1)
            {
                throw new System.ArgumentException(Message.Format("Indices list is empty"));
            }

            if (currentParameter.Nature == InputParameterDataObject.enumParameterNature.eNatureContinu)
            {

                // Get current values
                double currentLowerBound = currentParameter.LowerBound;
                double currentUpperBound = currentParameter.UpperBound;
                double currentConstantValue = System.Convert.ToDouble(currentParameter.ConstantValue, System.Globalization.CultureInfo.InvariantCulture);
                int currentNumberOfLevels = currentParameter.NumberOfLevels;

                // Only one change is signaled to modifier
                // Dummy values are set by code
                currentParameter.DeleteManufacturableValues(indicesList);

                using (context.ContainerWriteLock(this.Parameter.Container))
                {
                    // List of change signal to be send to modifier
                    List<string> signalList = new List<string>(4);
                    signalList.Add("ManufacturableValues");

                    // Get the new values and if there are different, add the property to the signal
                    double newLowerBound;
                    double newUpperBound;
                    double newConstantValue;
                    int newNumberOfLevels;
                    lock (Addin.Locker)
                    {
                        Melmedex.DesignXplorer.ParameterManager.IContinuousItf cItf = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetContinuousItf(currentParameter.AdaptedObject);
                        newLowerBound = currentParameter.ConvertDataUnitAsUserUnit(cItf.LowerBound, null);
                        newUpperBound = currentParameter.ConvertDataUnitAsUserUnit(cItf.UpperBound, null);
                        newConstantValue = currentParameter.ConvertDataUnitAsUserUnit(cItf.InitialValue, null);
                        newNumberOfLevels = cItf.NumberOfLevels;
                    }

                    if (newNumberOfLevels != currentNumberOfLevels)
                    {
                        signalList.Add("NumberOfLevels");
                    }
                    double epsilon = System.Math.Abs(currentUpperBound - currentLowerBound) * 1e-6;
                    if (System.Math.Abs(currentLowerBound - newLowerBound) > epsilon)
                    {
                        signalList.Add("LowerBound");
                    }
                    if (System.Math.Abs(currentUpperBound - newUpperBound) > epsilon)
                    {
                        signalList.Add("UpperBound");
                    }
                    if (!currentParameter.Enabled && System.Math.Abs(currentConstantValue - newConstantValue) > epsilon)
                    {
                        signalList.Add("ConstantValue");
                    }

                    // Signal propertyChanged because there was no synchro after the sets
                    currentParameter.SignalPropertyChanges(signalList);
                }
            }

            // Manage discrete parameters
            else if (currentParameter.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
            {
                List<DataReference> discreteLevelsList = new List<DataReference>(indicesList.Select((int index) => { return (currentParameter.DiscreteLevels[index]); }));

                if (discreteLevelsList.Count > 0)
                {

                    DeleteDiscreteLevelsCommand.InvokeAndWait(context, Parameter, discreteLevelsList);
                }
            }
        }
      
 
        #region Information management

        #region Invoke methods

        /// <summary>
        /// Invokes the command using an asynchronous mechanism.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <returns>A <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
          Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.IEnumerable<int> Indices)
        {
            DeleteParameterLevelsCommand cmd = new DeleteParameterLevelsCommand();
            cmd.SetParameter(Parameter);
            cmd.SetIndices(Indices);
            return context.InvokeAsync(cmd);
        }

        /// <summary>
        /// Invokes and waits for the command using an asynchronous mechanism.
        /// </summary>
        /// <param name="context">The execution context.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,
          Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.IEnumerable<int> Indices)
        {
            DeleteParameterLevelsCommand cmd = new DeleteParameterLevelsCommand();
            cmd.SetParameter(Parameter);
            cmd.SetIndices(Indices);
            Melmedex.Core.Commands.InvokeConfiguration invokeConf = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConf.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConf, cmd).Wait();
        }
        /// <summary>
        /// Invokes the command using an asynchronous mechanism.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="progressMonitor">The progress monitor to use to monitor the command.</param>
        /// <returns>A <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
          Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.IEnumerable<int> Indices)
        {
            DeleteParameterLevelsCommand cmd = new DeleteParameterLevelsCommand();
            cmd.SetParameter(Parameter);
            cmd.SetIndices(Indices);
            return context.InvokeAsync(progressMonitor, cmd);
        }

        /// <summary>
        /// Invokes and waits for the command using an asynchronous mechanism.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="progressMonitor">The progress monitor to use to monitor the command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,
          Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.IEnumerable<int> Indices)
        {
            DeleteParameterLevelsCommand cmd = new DeleteParameterLevelsCommand();
            cmd.SetParameter(Parameter);
            cmd.SetIndices(Indices);
            Melmedex.Core.Commands.InvokeConfiguration invokeConf = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConf.WillBeWaitedFor = true;
            invokeConf.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConf, cmd).Wait();
        }

        /// <summary>
        /// Invokes the command using an asynchronous mechanism.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="invokeConfiguration">The command invocation configuration.
        /// May be <see langword="null"/> for default configuration.</param>
        /// <returns>A <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
          Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.IEnumerable<int> Indices)
        {
            DeleteParameterLevelsCommand cmd = new DeleteParameterLevelsCommand();
            cmd.SetParameter(Parameter);
            cmd.SetIndices(Indices);
            return context.InvokeAsync(invokeConfiguration, cmd);
        }

        /// <summary>
        /// Invokes and waits for the command using an asynchronous mechanism.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="invokeConfiguration">The command invocation configuration.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,
          Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.IEnumerable<int> Indices)
        {
            DeleteParameterLevelsCommand cmd = new DeleteParameterLevelsCommand();
            cmd.SetParameter(Parameter);
            cmd.SetIndices(Indices);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }

        /// <summary>
        /// Invokes the command using an asynchronous mechanism.
        /// </summary>
        /// <returns>A <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
          Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.IEnumerable<int> Indices)
        {
            DeleteParameterLevelsCommand cmd = new DeleteParameterLevelsCommand();
            cmd.SetParameter(Parameter);
            cmd.SetIndices(Indices);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }

        /// <summary>
        /// Invokes and waits for the command using an asynchronous mechanism.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
          Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.IEnumerable<int> Indices)
        {
            DeleteParameterLevelsCommand cmd = new DeleteParameterLevelsCommand();
            cmd.SetParameter(Parameter);
            cmd.SetIndices(Indices);
            Melmedex.Core.Commands.InvokeConfiguration invokeConf = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConf.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConf, cmd).Wait();
        }

        /// <summary>
        /// Invokes the command using an asynchronous mechanism.
        /// </summary>
        /// <param name="invokeConfiguration">The command invocation configuration.
        /// May be <see langword="null"/> for default configuration.</param>
        /// <returns>A <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
          Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.IEnumerable<int> Indices)
        {
            DeleteParameterLevelsCommand cmd = new DeleteParameterLevelsCommand();
            cmd.SetParameter(Parameter);
            cmd.SetIndices(Indices);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }

        /// <summary>
        /// Invokes and waits for the command using an asynchronous mechanism.
        /// </summary>
        /// <param name="invokeConfiguration">The command invocation configuration.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
          Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.IEnumerable<int> Indices)
        {
            DeleteParameterLevelsCommand cmd = new DeleteParameterLevelsCommand();
            cmd.SetParameter(Parameter);
            cmd.SetIndices(Indices);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }

        #endregion

        //Static members Create/Create

        #region Create methods

        /// <summary>
        /// Create a new instance of the <see cref="DeleteParameterLevelsCommand"/> class.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteParameterLevelsCommand Create()
        {
            return new DeleteParameterLevelsCommand();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="DeleteParameterLevelsCommand"/> and defines the arguments values.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteParameterLevelsCommand Create(
          Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.IEnumerable<int> Indices)
        {
            DeleteParameterLevelsCommand cmd = new DeleteParameterLevelsCommand();
            cmd.SetParameter(Parameter);
            cmd.SetIndices(Indices);
            return cmd;
        }

        #endregion

        //Instance Set methods

        #region Set methods

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteParameterLevelsCommand SetParameter(Melmedex.Core.DataModel.DataReference new_Parameter)
        {
            Parameter = new_Parameter;
            _arguments_.Add("Parameter");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteParameterLevelsCommand SetIndices(System.Collections.Generic.IEnumerable<int> new_Indices)
        {
            Indices = new_Indices;
            _arguments_.Add("Indices");
            return this;
        }

        #endregion

        //Instance Invoke methods

        #region Object Methods

        /// <summary>
        /// Invokes and waits for the command using an asynchronous mechanism.
        /// </summary>
        /// <param name="context">The execution context.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Invokes the command using an asynchronous mechanism.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <returns>A <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
          Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        /// <summary>
        /// Invokes and waits for the command using an asynchronous mechanism.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="progressMonitor">The progress monitor to use to monitor the command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(
          Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Invokes the command using an asynchronous mechanism.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="progressMonitor">The progress monitor to use to monitor the command.</param>
        /// <returns>A <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
          Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #endregion

 

        //Documentation methods

        #region CommandArguments

        /// <summary>
        /// Sets or gets the definitions of the specified arguments.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null) { _argumentsList_ = new System.Collections.Generic.List<string>(); }
                return _argumentsList_;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) { return (@"<summary>
 Deletes a list of levels from a continuous input parameter. 
 </summary>
 <example>
 <para>
 The following example shows how to add and then delete one or more levels from a continuous input parameter
 for which the UseManufacturableValues property is set to True. 
 </para>
 <code>
     container = system1.GetContainer(ComponentName=""Design of Experiment"")
     model = container.GetModel()

     InputParameter = model.GetParameter(Name=""P1"")
     InputParameter.UseManufacturableValues = True
     InputParameter.AddLevels(Levels=[""0.3 [mmm]"", ""0.5 [mm]"", ""1e-3 [m]""], Overwrite=True)
     InputParameter.DeleteLevels( Indices=[0, 1] )
 </code>
 </example>"); }
            if (paramName == "Parameter") { return ("Continuous parameter"); }
            if (paramName == "Indices") { return ("Indices of the items to remove from the levels list"); }

            return null;
        }

        #endregion

        #endregion
    }
}
