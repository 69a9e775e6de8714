using Melmedex.Core.Commands;
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// <para>
    /// Sets the expression of a parameter in a CustomCandidatePoint entity.
    /// In the context of a response surface based optimization,
    /// the output values are updated from the response surface.
    /// </para>
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to set the expression for one parameter in an existing
    /// custom candidate point.
    /// </para>
    /// <code>
    /// container = system1.GetContainer(ComponentName="Optimization")
    /// model = container.GetModel()
    /// customCandidatePoint = model.GetCustomCandidatePoint(Name="CustomCandidatePoint 1")
    /// inputParameter1 = model.GetParameter(Name="P1")
    /// customCandidatePoint.SetParameter(Parameter=inputParameter1, Expression="2.01")
    /// inputParameter2 = model.GetParameter(Name="P2")
    /// customCandidatePoint.SetParameter(Parameter=inputParameter2, Expression="2.1 [m]")
    /// </code>
    /// </example>
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", 
        "CustomCandidatePoint", "SetParameter")]
    [Melmedex.Core.Commands.Command("SetParameterInPoint", Namespace = "Parameters", Exposure = default(Melmedex.Core.DataSpecs.ExposureLevel))]
    public class SetParameterInPointCommand : Melmedex.Core.Commands.ICommand
    {
        /// <summary>
        /// DataReference of the point entity.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.DataReference Point;
        /// <summary>
        /// DataReference of the parameter.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.DataReference Parameter;
        /// <summary>
        /// Assigned Expression (value or quantity).
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public string Expression;
        #region Generated code

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SetParameterInPointCommand()
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">Command context.</param>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            if (Point == null)
            {
                throw new ArgumentNullException("Point");
            }

            if (Expression == null)
            {
                throw new ArgumentNullException("Expression");
            }

            if (Parameter == null)
            {
                throw new ArgumentNullException("Parameter");
            }

            Melmedex.DesignXplorer.DataModel.PointDataObject pointEntity =
                context.Project.TryBind<Melmedex.DesignXplorer.DataModel.PointDataObject>(Point);

            if (pointEntity == null)
            {
                return;
            }

            // Doesn't matter if the project uses the old LMVs or the new MetaModels.
            // If the data is new, the LMV will be converted to MetaModel upon saving the project
            // if the conversion is possible.
            Melmedex.Core.DataModel.DataReference metaModel =
                Addin.GetMetaModelFromContainer(context, Point.Container);

            if (Parameter.Container != metaModel.Container)
            {
                throw new ArgumentException(Melmedex.Core.Locale.Message.Format("Parameter doesn't belong to the correct container."), "Parameter");
            }

            bool expressionChanged = false;
            if (pointEntity.ResponseSurfaceOptimizationContext)
            {
                using (context.ContainerWriteLock(Point.Container))
                {
                    expressionChanged = pointEntity.SetInputParameterValue(context, Parameter, Expression);
                }

                if (expressionChanged)
                {
                    // We need to verify the output values.
                    // That way, the download of files along with the post-processing is avoided.
                    // Verification is a faster operation.
                    // It will be done in both available cases:

                    // 1. If we are in a response surface based optimization container,
                    // the point is marked as dirty and the evaluation occurs quickly using the metamodel
                    UpdatePointCommand.InvokeAndWait(context, Point,
                        Melmedex.DesignXplorer.DataModel.OutputSource.ResponseSurface);

                    // If we were in simulation context, we have obtained the file paths
                    // corresponding to the new input values by filling them in design set.
                    // Hence, if needed, evaluate the new design point.
                    Melmedex.DesignXplorer.DataModel.DesignSetWrapper dsWrapper;
                    if (expressionChanged &&
                        pointEntity.TryGetDesignSet(Melmedex.DesignXplorer.DataModel.OutputSource.Simulation, out dsWrapper))
                    {
                        // Evaluate input parameter set with the response surface.
                        ParameterSetDataBaseObserver parameterSetObserver = Addin.ParameterSetObserver;
                        if (parameterSetObserver != null)
                        {
                            parameterSetObserver.DeleteLink(dsWrapper.DesignSet);
                            parameterSetObserver.CheckForLink(context, metaModel, dsWrapper.DesignSet);
                        }
                    }

                    // 2. If we are in Simulation context:
                    VerifyPointsCommand.InvokeAndWait(context, metaModel,
                        new Melmedex.Core.DataModel.DataReference[] { Point }, true);
                }
            }
            else
            {
                Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel projectMetaModel;
                Melmedex.DesignXplorer.DataModel.DesignSetWrapper dsWrapper;
                ParameterSetDataBaseObserver parameterSetObserver;

                using (context.ContainerWriteLock(Point.Container))
                {
                    expressionChanged = pointEntity.SetInputParameterValue(context, Parameter, Expression);

                    // If we were in simulation context, we have obtained the file paths
                    // corresponding to the new input values by filling them in design set.
                    // Hence, if needed, evaluate the new design point.
                    if (expressionChanged &&
                        pointEntity.TryGetDesignSet(Melmedex.DesignXplorer.DataModel.OutputSource.Simulation, out dsWrapper))
                    {
                        projectMetaModel = context.Project.TryBind<Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel>(metaModel);
                        if (Addin.SessionManager.Pull(projectMetaModel.ParameterSet, dsWrapper.DesignSet))
                        {
                            pointEntity.RefreshOutputValues(context, Melmedex.DesignXplorer.DataModel.OutputSource.Simulation);
                        }

                        // Evaluate input parameter set with the response surface.
                        parameterSetObserver = Addin.ParameterSetObserver;
                        if (parameterSetObserver != null)
                        {
                            parameterSetObserver.DeleteLink(dsWrapper.DesignSet);
                            parameterSetObserver.CheckForLink(context, metaModel, dsWrapper.DesignSet);
                        }
                    }
                }

                // This will run the simulation for any live interval.
                // Also, the point evaluation will be performed using the response surface
                // at least for a sample to see if its a coincident or not.
                if (expressionChanged)
                {
                    Melmedex.DesignXplorer.DataModel.EvaluationContainer container =
                        pointEntity.Container as Melmedex.DesignXplorer.DataModel.EvaluationContainer;

                    if (container != null)
                    {
                        container.RecalculateVariations(context, pointEntity);
                    }
                }
            }
        }

        //! -----------------------------------------------------
        //! Auto generated commands code: Please do not edit!
        //! -----------------------------------------------------
        /// <summary>
        /// Asynchronously invokes the command.
        /// </summary>
        /// <param name="context">Command context to be used for command invocation.</param>
        /// <param name="Point">DataReference of the point entity.</param>
        /// <param name="Parameter">DataReference of the parameter.</param>
        /// <param name="Expression">Assigned Expression (value or quantity).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
        {
            SetParameterInPointCommand command = new SetParameterInPointCommand();
            command.SetPoint(Point);
            command.SetParameter(Parameter);
            command.SetExpression(Expression);

            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Synchronously invokes the command.
        /// </summary>
        /// <param name="context">Command context to be used for command invocation.</param>
        /// <param name="Point">DataReference of the point entity.</param>
        /// <param name="Parameter">DataReference of the parameter.</param>
        /// <param name="Expression">Assigned Expression (value or quantity).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
        {
            SetParameterInPointCommand command = new SetParameterInPointCommand();
            command.SetPoint(Point);
            command.SetParameter(Parameter);
            command.SetExpression(Expression);

            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the command.
        /// </summary>
        /// <param name="context">Command context to be used for command invocation.</param>
        /// <param name="progressMonitor">Monitor for reflecting the command's progress.</param>
        /// <param name="Point">DataReference of the point entity.</param>
        /// <param name="Parameter">DataReference of the parameter.</param>
        /// <param name="Expression">Assigned Expression (value or quantity).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
        {
            SetParameterInPointCommand command = new SetParameterInPointCommand();
            command.SetPoint(Point);
            command.SetParameter(Parameter);
            command.SetExpression(Expression);

            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Synchronously invokes the command.
        /// </summary>
        /// <param name="context">Command context to be used for command invocation.</param>
        /// <param name="progressMonitor">Monitor for reflecting the command's progress.</param>
        /// <param name="Point">DataReference of the point entity.</param>
        /// <param name="Parameter">DataReference of the parameter.</param>
        /// <param name="Expression">Assigned Expression (value or quantity).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
        {
            SetParameterInPointCommand command = new SetParameterInPointCommand();
            command.SetPoint(Point);
            command.SetParameter(Parameter);
            command.SetExpression(Expression);

            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the command.
        /// </summary>
        /// <param name="context">Command context to be used for command invocation.</param>
        /// <param name="invokeConfiguration">Invoke configuration.</param>
        /// <param name="Point">DataReference of the point entity.</param>
        /// <param name="Parameter">DataReference of the parameter.</param>
        /// <param name="Expression">Assigned Expression (value or quantity).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
        {
            SetParameterInPointCommand command = new SetParameterInPointCommand();
            command.SetPoint(Point);
            command.SetParameter(Parameter);
            command.SetExpression(Expression);

            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Synchronously invokes the command.
        /// </summary>
        /// <param name="context">Command context to be used for command invocation.</param>
        /// <param name="invokeConfiguration">Invoke configuration.</param>
        /// <param name="Point">DataReference of the point entity.</param>
        /// <param name="Parameter">DataReference of the parameter.</param>
        /// <param name="Expression">Assigned Expression (value or quantity).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
        {
            SetParameterInPointCommand command = new SetParameterInPointCommand();
            command.SetPoint(Point);
            command.SetParameter(Parameter);
            command.SetExpression(Expression);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the command.
        /// </summary>
        /// <param name="Point">DataReference of the point entity.</param>
        /// <param name="Parameter">DataReference of the parameter.</param>
        /// <param name="Expression">Assigned Expression (value or quantity).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
        {
            SetParameterInPointCommand command = new SetParameterInPointCommand();
            command.SetPoint(Point);
            command.SetParameter(Parameter);
            command.SetExpression(Expression);

            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Synchronously invokes the command.
        /// </summary>
        /// <param name="Point">DataReference of the point entity.</param>
        /// <param name="Parameter">DataReference of the parameter.</param>
        /// <param name="Expression">Assigned Expression (value or quantity).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
        {
            SetParameterInPointCommand command = new SetParameterInPointCommand();
            command.SetPoint(Point);
            command.SetParameter(Parameter);
            command.SetExpression(Expression);

            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the command.
        /// </summary>
        /// <param name="invokeConfiguration">Invoke configuration.</param>
        /// <param name="Point">DataReference of the point entity.</param>
        /// <param name="Parameter">DataReference of the parameter.</param>
        /// <param name="Expression">Assigned Expression (value or quantity).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
        {
            SetParameterInPointCommand command = new SetParameterInPointCommand();
            command.SetPoint(Point);
            command.SetParameter(Parameter);
            command.SetExpression(Expression);

            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Synchronously invokes the command.
        /// </summary>
        /// <param name="invokeConfiguration">Invoke configuration.</param>
        /// <param name="Point">DataReference of the point entity.</param>
        /// <param name="Parameter">DataReference of the parameter.</param>
        /// <param name="Expression">Assigned Expression (value or quantity).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
        {
            SetParameterInPointCommand command = new SetParameterInPointCommand();
            command.SetPoint(Point);
            command.SetParameter(Parameter);
            command.SetExpression(Expression);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        /// <summary>
        /// Creates a command.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetParameterInPointCommand Create()
        {
            return new SetParameterInPointCommand();
        }

        /// <summary>
        /// Creates a command with the specified parameters.
        /// </summary>
        /// <param name="Point">DataReference of the point entity.</param>
        /// <param name="Parameter">DataReference of the parameter.</param>
        /// <param name="Expression">Assigned Expression (value or quantity).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetParameterInPointCommand Create(Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
        {
            SetParameterInPointCommand command = new SetParameterInPointCommand();
            command.SetPoint(Point);
            command.SetParameter(Parameter);
            command.SetExpression(Expression);

            return command;
        }
        
        /// <summary>
        /// Sets the specified value for an argument <see cref="Point"/>.
        /// </summary>
        /// <param name="new_Point">DataReference of the point entity.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetParameterInPointCommand SetPoint(Melmedex.Core.DataModel.DataReference new_Point)
        {
            Point = new_Point;
            _arguments_.Add("Point");
            return this;
        }

        /// <summary>
        /// Sets the specified value for an argument <see cref="Parameter"/>.
        /// </summary>
        /// <param name="new_Parameter">DataReference of the parameter.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetParameterInPointCommand SetParameter(Melmedex.Core.DataModel.DataReference new_Parameter)
        {
            Parameter = new_Parameter;
            _arguments_.Add("Parameter");
            return this;
        }

        /// <summary>
        /// Sets the specified value for an argument <see cref="Expression"/>.
        /// </summary>
        /// <param name="new_Expression">Assigned Expression (value or quantity).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetParameterInPointCommand SetExpression(System.String new_Expression)
        {
            Expression = new_Expression;
            _arguments_.Add("Expression");
            return this;
        }
        
        /// <summary>
        /// Synchronously invokes the command.
        /// </summary>
        /// <param name="context">Command context to be used for command invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the command.
        /// </summary>
        /// <param name="context">Command context to be used for command invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Synchronously invokes the command.
        /// </summary>
        /// <param name="progressMonitor">Monitor for reflecting the command's progress.</param>
        /// <param name="context">Command context to be used for command invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the command.
        /// </summary>
        /// <param name="progressMonitor">Monitor for reflecting the command's progress.</param>
        /// <param name="context">Command context to be used for command invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// The list of command arguments that were specified on creation.
        /// This member service is provided to allow for performing dynamic (not known at development time) command invocations. Setting these arguments directly is not recommended.
        /// </summary>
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
                return "<summary>\r\n Sets the expression of a parameter in a CustomCandidatePoint entity.\r\n In the context of a response surface based optimization, the output values are updated from the response surface.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to set the expression for one parameter in an existing custom candidate point. \r\n </para>\r\n <code>\r\n     container = system1.GetContainer(ComponentName=\"Optimization\")\r\n     model = container.GetModel()\r\n     customCandidatePoint = model.GetCustomCandidatePoint(Name=\"CustomCandidatePoint 1\")\r\n     inputParameter1 = model.GetParameter(Name=\"P1\")\r\n     customCandidatePoint.SetParameter(Parameter=inputParameter1, Expression=\"2.01\")\r\n     inputParameter2 = model.GetParameter(Name=\"P2\")\r\n     customCandidatePoint.SetParameter(Parameter=inputParameter2, Expression=\"2.1 [m]\")\r\n </code>\r\n </example>";
            }

            if (paramName == "Point")
            {
                return @"DataReference of the point entity.";
            }

            if (paramName == "Parameter")
            {
                return @"DataReference of the parameter.";
            }

            if (paramName == "Expression")
            {
                return @"Assigned Expression (value or quantity).";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<System.String> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<System.String>();
                }
                return _argumentsList_;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        System.Collections.Generic.List<string> _argumentsList_;
        #endregion
    }
}
