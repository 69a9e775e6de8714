using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.ParameterManager;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.DesignXplorer.Commands;


namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Adds a list of levels to a continuous input parameter. Each level is a quantity or a real number 
    /// corresponding to a manufacturable value. The list of levels forms a restriction filter used when
    /// post-processing the input parameter.
    /// If levels are added outside of the variation range, the lower and upper bounds are adjusted accordingly.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to overwrite the manufacturable values of an input parameter and how to define an additional value later.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Design of Experiment")
    ///     model = container.GetModel()
    ///
    ///     InputParameter = model.GetParameter(Name="P1")
    ///     InputParameter.UseManufacturableValues = True
    ///     InputParameter.AddLevels(Levels=["0.3 [mm]", "0.5 [mm]", "1e-3 [m]"], Overwrite=True)
    ///     InputParameter.AddLevels(Levels="7 [mm]")
    /// </code>
    /// </example>
    [Melmedex.Core.Commands.Command("CreateParameterLevels", Namespace="Parameters", Exposure=default(Melmedex.Core.DataSpecs.ExposureLevel))]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "InputParameter", "AddLevels")]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "InputParameter", "AddLevels")]
    public class CreateParameterLevelsCommand : Melmedex.Core.Commands.ICommand
    {
        /// <summary>
        /// The usability paramete on which to add usability levels.
        /// </summary>
        [Melmedex.Core.Commands.Parameter()]
        public Melmedex.Core.DataModel.DataReference Parameter;
        /// <summary>
        /// List of added levels.
        /// </summary>
        [Melmedex.Core.Commands.Parameter()]
        public System.Collections.Generic.List<string> Levels;
        /// <summary>
        /// True in order to overwrite the existing levels, False by default.
        /// </summary>
        [Melmedex.Core.Commands.Parameter(IsOptional=true)]
        public bool Overwrite;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        /// <summary>
        /// Executes single command.
        /// IMPORTANT: This method is supposed to be called ONLY BY THE COMMAND HANDLER.
        /// Usage: 
        ///        InvokeAsync()
        /// </summary>
        /// <param name="context">The reference to the command context</param>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            var ip = context.Project.Bind<InputParameterDataObject>(Parameter);
            if (ip == null)
            {
                throw new ArgumentException("Invalid data reference", "Parameter");
            }
            if (!ip.IsEditable)
            {
                throw new ArgumentException("The parameter is not editable.", "Parameter");
            }
            if ( ip.Nature == InputParameterDataObject.enumParameterNature.eNatureContinuous )
            {
                using (context.ContainerWriteLock(Parameter.Container))
                {
                    double lb = ip.LowerBound, ub = ip.UpperBound;
                    int levels = ip.NumberOfLevels;
                    List<double> levelsList = Levels.Select((string str) => Addin.ConvertUserValueToDataValue(context, Parameter, str)).ToList();
                    if (Overwrite)
                    {
                        ip.SetManufacturableValues(levelsList);
                    }
                    else
                    {
                        ip.AddManufacturableValues(levelsList);
                    }
                    List<string> changedProperties = new List<string>(4);

                    changedProperties.Add("ManufacturableValues");

                    double comlb, comub;
                    int comlevels;
                    lock (Addin.Locker)
                    {
                        var parameter = UnmanagedParameterHelper.GetContinuousItf(ip.AdaptedObject);
                        comlb = parameter.LowerBound;
                        comub = parameter.UpperBound;
                        comlevels = parameter.NumberOfLevels;
                    }

                    if (comlevels != levels)
                    {
                        changedProperties.Add("NumberOfLevels");
                    }

                    double epsLowerBound = Math.Abs(ub - lb) * 1E-6;

                    if (lb - comlb > epsLowerBound)
                    {
                        changedProperties.Add("LowerBound");
                    }
                    if (comub - ub > epsLowerBound)
                    {
                        changedProperties.Add("UpperBound");
                    }

                    ip.SignalPropertyChanges(changedProperties);
                }
            } else if ( ip.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete )
            {
                if (Overwrite)
                {
                    using (context.ContainerWriteLock(Parameter.Container))
                    {
                        ip.ClearDiscreteLevelsNoLock(context);
                    }
                }
                foreach (var value in Levels)  
                {
                    CreateDiscreteLevelCommand.InvokeAndWait(context, Parameter, value, -1, null);
                }
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.List<string> Levels, bool Overwrite)
        {
            var command = new CreateParameterLevelsCommand();
            command.SetParameter(Parameter);
            command.SetLevels(Levels);
            command.SetOverwrite(Overwrite);
            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.List<string> Levels, bool Overwrite)
        {
            var command = new CreateParameterLevelsCommand();
            command.SetParameter(Parameter);
            command.SetLevels(Levels);
            command.SetOverwrite(Overwrite);
            var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.List<string> Levels, bool Overwrite)
        {
            var command = new CreateParameterLevelsCommand();
            command.SetParameter(Parameter);
            command.SetLevels(Levels);
            command.SetOverwrite(Overwrite);
            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.List<string> Levels, bool Overwrite)
        {
            var command = new CreateParameterLevelsCommand();
            command.SetParameter(Parameter);
            command.SetLevels(Levels);
            command.SetOverwrite(Overwrite);
            var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.List<string> Levels, bool Overwrite)
        {
            var command = new CreateParameterLevelsCommand();
            command.SetParameter(Parameter);
            command.SetLevels(Levels);
            command.SetOverwrite(Overwrite);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.List<string> Levels, bool Overwrite)
        {
            var command = new CreateParameterLevelsCommand();
            command.SetParameter(Parameter);
            command.SetLevels(Levels);
            command.SetOverwrite(Overwrite);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.List<string> Levels, bool Overwrite)
        {
            var command = new CreateParameterLevelsCommand();
            command.SetParameter(Parameter);
            command.SetLevels(Levels);
            command.SetOverwrite(Overwrite);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.List<string> Levels, bool Overwrite)
        {
            var command = new CreateParameterLevelsCommand();
            command.SetParameter(Parameter);
            command.SetLevels(Levels);
            command.SetOverwrite(Overwrite);
            var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.List<string> Levels, bool Overwrite)
        {
            var command = new CreateParameterLevelsCommand();
            command.SetParameter(Parameter);
            command.SetLevels(Levels);
            command.SetOverwrite(Overwrite);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.List<string> Levels, bool Overwrite)
        {
            var command = new CreateParameterLevelsCommand();
            command.SetParameter(Parameter);
            command.SetLevels(Levels);
            command.SetOverwrite(Overwrite);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateParameterLevelsCommand Create()
        {
            return new CreateParameterLevelsCommand();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateParameterLevelsCommand Create(Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.List<string> Levels)
        {
            var command = new CreateParameterLevelsCommand();
            command.SetParameter(Parameter);
            command.SetLevels(Levels);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateParameterLevelsCommand Create(Melmedex.Core.DataModel.DataReference Parameter, System.Collections.Generic.List<string> Levels, bool Overwrite)
        {
            var command = new CreateParameterLevelsCommand();
            command.SetParameter(Parameter);
            command.SetLevels(Levels);
            command.SetOverwrite(Overwrite);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateParameterLevelsCommand SetParameter(Melmedex.Core.DataModel.DataReference new_Parameter)
        {
            Parameter = new_Parameter;
            _arguments_.Add("Parameter");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateParameterLevelsCommand SetLevels(System.Collections.Generic.List<string> new_Levels)
        {
            Levels = new_Levels;
            _arguments_.Add("Levels");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateParameterLevelsCommand SetOverwrite(bool new_Overwrite)
        {
            Overwrite = new_Overwrite;
            _arguments_.Add("Overwrite");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Adds a list of levels to a continuous input parameter. Each level is a quantity or a real number \r\n corresponding to a manufacturable value. The list of levels forms a restriction filter used when\r\n post-processing the input parameter.\r\n If levels are added outside of the variation range, the lower and upper bounds are adjusted accordingly.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to overwrite the manufacturable values of an input parameter and how to define an additional value later.\r\n </para>\r\n <code>\r\n     container = system1.GetContainer(ComponentName=\"Design of Experiment\")\r\n     model = container.GetModel()\r\n\r\n     InputParameter = model.GetParameter(Name=\"P1\")\r\n     InputParameter.UseManufacturableValues = True\r\n     InputParameter.AddLevels(Levels=[\"0.3 [mm]\", \"0.5 [mm]\", \"1e-3 [m]\"], Overwrite=True)\r\n     InputParameter.AddLevels(Levels=\"7 [mm]\")\r\n </code>\r\n </example>";
            }
            if (paramName == "Parameter")
            {
                return "The usability paramete on which to add usability levels.";
            }
            if (paramName == "Levels")
            {
                return "List of added levels.";
            }
            if (paramName == "Overwrite")
            {
                return "True in order to overwrite the existing levels, False by default.";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
