using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Locale;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Queries;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Creates a new convergence chart.
    /// </summary>
    [CommandAttribute("CreateConvergenceChart", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Batch)]
    [DataContainerMethodForJournalingAttribute("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "CreateConvergenceChart")]
    public class CreateConvergenceChart : CommandHelper
    {
        #region CommandProperties

        /// <summary>
        /// The solution container to store the chart entity
        /// </summary>
        [ParameterAttribute()]
        public DataContainerReference Container;

        /// <summary>
        /// The name for this Convergence Chart.
        /// </summary>
        [ParameterAttribute()]
        public String Name;

        /// <summary>
        /// The data reference to the new convergence chart.
        /// </summary>
        [ParameterAttribute(IsOptional = true, IsReturnValue = true, ReturnValueVariableName = "ConvergenceChart")]
        public Output<DataReference> ConvergenceChart;

        #endregion
        #region Execute and Validate

        /// <summary>
        /// Command execution logic for "CreateConvergenceChart".
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            Melmedex.Core.DataModel.DataObjects.DataObjectContainer solutionDOC;
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                solutionDOC = (Melmedex.Core.DataModel.DataObjects.DataObjectContainer)context.Project.GetContainerObject(Container, SCConstants.MagicKey);
                var chartEntity = ConvergenceChartUtils.AddConvergenceChart(Name, solutionDOC);
                // Signal to save the convergence chart file
                solutionDOC.SignalModified(SpecUsage.Saved);
                // if chart not yet available
                if (chartEntity.Chart == null)
                {
                    // Get the x axis quantity name
                    var xUnit = chartEntity.GetXAxisQuantityName();
                    if (string.IsNullOrEmpty(xUnit))
                        xUnit = "Coupling Iteration";
                    // Create scene graph chart
                    ChartGenerator.CreateChart(context, chartEntity.GetDataReference(), chartEntity.Name, chartEntity.DisplayText, xUnit);
                }
                // Set the command output value for usage in scripting.
                ConvergenceChart.SetIfNotNull(chartEntity.GetDataReference()); ;
            }
        }

        
        /// <summary>
        /// Command argument validation for "CreateConvergenceChart".
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            //  Check if container reference match requirements.
            QueryHelper.ValidateContainerArgument(Container, "Melmedex.MultiphysicsCoupling.Core.Addin:Solution");

            if (string.IsNullOrEmpty(Name))
            {
                throw new ArgumentException(Message.Format("The name for this convergence chart is not valid"));
            }
        }
        #endregion

        #region Invoke Method

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container,
            String Name
        )
        {
            var command = new CreateConvergenceChart();
            command.SetContainer(Container)
                .SetName(Name);
            var output = new Output<DataReference>();
            command.SetConvergenceChart(output);
            context.InvokeAsync(command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container,
            String Name
        )
        {
            var command = new CreateConvergenceChart();
            command.SetContainer(Container)
                .SetName(Name);
            var output = new Output<DataReference>();
            command.SetConvergenceChart(output);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(
            IProtectedContext context,
            IProgressMonitor progressMonitor,
            DataContainerReference Container,
            String Name
        )
        {
            var command = new CreateConvergenceChart();
            command.SetContainer(Container)
                .SetName(Name);
            var output = new Output<DataReference>();
            command.SetConvergenceChart(output);
            context.InvokeAsync(progressMonitor, command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(
            IProtectedContext context,
            IProgressMonitor progressMonitor,
            DataContainerReference Container,
            String Name
        )
        {
            var command = new CreateConvergenceChart();
            command.SetContainer(Container)
                .SetName(Name);
            var output = new Output<DataReference>();
            command.SetConvergenceChart(output);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(
            IProtectedContext context,
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container,
            String Name
        )
        {
            var command = new CreateConvergenceChart();
            command.SetContainer(Container)
                .SetName(Name);
            var output = new Output<DataReference>();
            command.SetConvergenceChart(output);
            context.InvokeAsync(invokeConfiguration, command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(
            IProtectedContext context,
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container,
            String Name
        )
        {
            var command = new CreateConvergenceChart();
            command.SetContainer(Container)
                .SetName(Name);
            var output = new Output<DataReference>();
            command.SetConvergenceChart(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(
            DataContainerReference Container,
            String Name
        )
        {
            var command = new CreateConvergenceChart();
            command.SetContainer(Container)
                .SetName(Name);
            var output = new Output<DataReference>();
            command.SetConvergenceChart(output);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(
            DataContainerReference Container,
            String Name
        )
        {
            var command = new CreateConvergenceChart();
            command.SetContainer(Container)
                .SetName(Name);
            var output = new Output<DataReference>();
            command.SetConvergenceChart(output);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container,
            String Name
        )
        {
            var command = new CreateConvergenceChart();
            command.SetContainer(Container)
                .SetName(Name);
            var output = new Output<DataReference>();
            command.SetConvergenceChart(output);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container,
            String Name
        )
        {
            var command = new CreateConvergenceChart();
            command.SetContainer(Container)
                .SetName(Name);
            var output = new Output<DataReference>();
            command.SetConvergenceChart(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }



        #region Non-static Method

        /// <summary>
        /// Static construction method to create command object.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateConvergenceChart Create()
        {
            return new CreateConvergenceChart();
        }

        /// <summary>
        /// Static construction method to create command object.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateConvergenceChart Create(
            DataContainerReference Container,
            String Name
        )
        {
            var command = new CreateConvergenceChart();
            command.SetContainer(Container)
                .SetName(Name);
            return command;
        }
        /// <summary>
        /// Chaining method to set Container
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateConvergenceChart SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        /// <summary>
        /// Chaining method to set Name
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateConvergenceChart SetName(String new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }
        /// <summary>
        /// Chaining method to set ConvergenceChart
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateConvergenceChart SetConvergenceChart(Output<DataReference> new_ConvergenceChart)
        {
            ConvergenceChart = new_ConvergenceChart;
            _arguments_.Add("ConvergenceChart");
            return this;
        }

       /// <summary>
        /// Non-static Invoke. May be used as a statement within a script.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProtectedContext context)
        {
            if(ConvergenceChart == null)
            {
                SetConvergenceChart(new Output<DataReference>());
            };

            context.InvokeAsync(this).Wait();
            return ConvergenceChart.Get();
        }

        /// <summary>
        /// Non-static InvokeAsync. Execute the current CreateConvergenceChart command. May be used within a script.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync (IProtectedContext context)
        {
            if(ConvergenceChart == null) 
            {
                SetConvergenceChart(new Output<DataReference>());
            }

            context.InvokeAsync(this);
            return ConvergenceChart;
        }

       /// <summary>
        /// Non-static Invoke. May be used as a statement within a script.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(
            IProgressMonitor progressMonitor,
            IProtectedContext context
        )
        {
            if(ConvergenceChart == null)
            {
                SetConvergenceChart(new Output<DataReference>());
            };

            context.InvokeAsync(progressMonitor, this).Wait();
            return ConvergenceChart.Get();
        }

        /// <summary>
        /// Non-static InvokeAsync. Execute the current CreateConvergenceChart command. May be used within a script.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync (
            IProgressMonitor progressMonitor,
            IProtectedContext context
        )
        {
            if(ConvergenceChart == null) 
            {
                SetConvergenceChart(new Output<DataReference>());
            }

            context.InvokeAsync(progressMonitor, this);
            return ConvergenceChart;
        }
        /// <summary>
        /// Parameters given to this command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                // Return _arguments_.
                return _argumentsList_;
            }
            set
            {
                // Just re-initialize _arguments_ to the input enumerable.
                _argumentsList_ = new List<string>(value);
            }
        }

        #endregion
        #region Json documentation
        /// <summary>
        /// Returns the documentation in JSON format.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static String _GetDocumentation_(String paramName)
        {
            switch(paramName.Length) {
                case 0:
                // Return documentation for the command in general.
                    return "<summary>\r\n Creates a new convergence chart.\r\n </summary>";

                case 9:
                // Return documentation for Container
                    if(paramName == "Container")
                    {
                        return @"The solution container to store the chart entity";
                    }
                    break;

                case 16:
                // Return documentation for ConvergenceChart
                    if(paramName == "ConvergenceChart")
                    {
                        return @"The data reference to the new convergence chart.";
                    }
                    break;

                case 4:
                // Return documentation for Name
                    if(paramName == "Name")
                    {
                        return @"The name for this Convergence Chart.";
                    }
                    break;
            }
            return null;
        }

        #endregion
        #region Private Members

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ {
            get 
            {
                // Ensure the array container is allocated.
                if( _argumentsList_ == null )
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_; 
            }
        }
        #endregion
        #endregion
    }
}
