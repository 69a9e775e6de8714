namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    ///  Creates a custom candidate point. 
    ///                    The Expressions dictionary can be used to specify a value or a quantity for some or all of the input 
    ///                    parameters. In the context of a response surface based optimization, the output values are evaluated from the response surface.
    /// </summary>
    /// <example>
    ///     <para>
    ///                         The following example shows how to create a CustomCandidatePoint entity on an Optimization model based on a ResponseSurface. 
    ///                     </para>
    ///                     <code>
    ///                     container = system1.GetContainer(ComponentName="Optimization")
    ///                     model = container.GetModel()
    ///                     inputParameter1 = model.GetParameter(Name="P1")
    ///                     inputParameter2 = model.GetParameter(Name="P2")
    ///                     customCandidatePoint = model.CreateCustomCandidatePoint( DisplayText="Existing Design", 
    ///                                   Expressions={inputParameter1: "2.01", inputParameter2: "15.5"})
    ///                 </code>
    /// </example>
    [Melmedex.Core.Commands.CommandAttribute("CreateCustomCandidatePoint", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    [Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "CreateCustomCandidatePoint")]
    public class CreateCustomCandidatePointCommand : Melmedex.Core.Commands.ICommand
    {
        [Melmedex.Core.Commands.ParameterAttribute]
        public Melmedex.Core.DataModel.DataReference Model;
        
        [Melmedex.Core.Commands.ParameterAttribute(IsOptional = true)]
        public string DisplayText;
        
        [Melmedex.Core.Commands.ParameterAttribute(IsOptional = true, Default = null)]
        public System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> Expressions;
        
        [Melmedex.Core.Commands.ParameterAttribute(IsReturnValue = true, ReturnValueVariableName = "customCandidatePoint")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> CreatedCustomCandidatePoint;
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_ = null;
        
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        { 
            Melmedex.Core.Commands.Output.SetIfNotNull<Melmedex.Core.DataModel.DataReference>(CreatedCustomCandidatePoint, null);
            if (Model == null)
                throw new System.ArgumentNullException("Model");
            using (context.ContainerReadLock(Model.Container))
            {
            	if (!context.Project.Implements<Melmedex.DesignXplorer.DataModel.ModelDataObject>(Model)) 
            		throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("Invalid data reference"), "Model");
            }
            if(Expressions != null) 
            {
            	foreach(System.Collections.Generic.KeyValuePair<Melmedex.Core.DataModel.DataReference, string> pair in Expressions) 
            	{
            		if (pair.Key.Container != Model.Container) 
            			throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("Parameter {0} doesn\'t belong to the correct container.",pair.Key), "Expressions");
            	}
            }

            Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel modelLCL = context.Project.TryBind<Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel>(Model);
            if (modelLCL != null && modelLCL.Nature == Melmedex.DesignXplorer.MetaModelManager.enumMetaModelNature.Manual) //For createCandidatePoint command only Manual meta model can be used. 
            {
                Melmedex.DesignXplorer.DataModel.EvaluationContainer container = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, Model);
                if (container == null)
                    throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("EvaluationContainer is null for Model {0}", Model), "Model");

                Melmedex.DesignXplorer.DataModel.OutputSource output = modelLCL.Parent == null ? Melmedex.DesignXplorer.DataModel.OutputSource.Simulation : Melmedex.DesignXplorer.DataModel.OutputSource.ResponseSurface;
                bool bExecuteUpdate = false;
                Melmedex.DesignXplorer.DataModel.CustomCandidatePointDataObject customCandidatePoint;
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    customCandidatePoint = new Melmedex.DesignXplorer.DataModel.CustomCandidatePointDataObject("CustomCandidatePoint", container);
                    Melmedex.DesignXplorer.DataModel.DesignSetWrapper designSet = customCandidatePoint.SetupNewDesignSet(context, output);
                    if (string.IsNullOrEmpty(DisplayText))
                        customCandidatePoint.DisplayText = Melmedex.Core.Locale.Message.Format("Custom Candidate Point") + customCandidatePoint.GetDataIdentifier().NameQualifier;
                    else
                        customCandidatePoint.DisplayText = DisplayText;
                    
                    designSet.DesignSet.Caption = customCandidatePoint.DisplayText;

                    if (Expressions != null)
                    {
                        foreach (System.Collections.Generic.KeyValuePair<Melmedex.Core.DataModel.DataReference, string> pair in Expressions)
                            customCandidatePoint.SetInputParameterValue(context, pair.Key, pair.Value);
                    }

                    if (!customCandidatePoint.ResponseSurfaceOptimizationContext)
                    {
                        if (Melmedex.DesignXplorer.Commands.Addin.SessionManager.Pull(modelLCL.ParameterSet, designSet.DesignSet))
                        {
                            bExecuteUpdate = true;
                            customCandidatePoint.RefreshOutputValues(context, Melmedex.DesignXplorer.DataModel.OutputSource.Simulation); 
                        }

                        Melmedex.DesignXplorer.Commands.ParameterSetDataBaseObserver parameterSetObserverLCL = Melmedex.DesignXplorer.Commands.Addin.ParameterSetObserver;
                        if (parameterSetObserverLCL != null)
                        {
                            parameterSetObserverLCL.UpdateDataBase(context);
                            parameterSetObserverLCL.DeleteLink(designSet.DesignSet);
                            parameterSetObserverLCL.CheckForLink(context, Model, designSet.DesignSet);
                        }
                    }
                }

                if (customCandidatePoint.ResponseSurfaceOptimizationContext)
                {
                    Melmedex.Core.DataModel.DataReference candidatePointEntityReference = customCandidatePoint.GetDataReference();

                    // pull Simulations before RS Evaluation; must do it synchronously
                    Melmedex.DesignXplorer.Commands.UpdatePointCommand.InvokeAndWait(context, candidatePointEntityReference, Melmedex.DesignXplorer.DataModel.OutputSource.ResponseSurface);
                    Melmedex.DesignXplorer.Commands.VerifyPointsCommand.InvokeAndWait(context, Model, new Melmedex.Core.DataModel.DataReference[] { candidatePointEntityReference }, true);
                }

                if (container.VariationReferencePoint == null)
                {
                    container.SetVariationReferencePoint(context, customCandidatePoint, output);
                }

                else if (bExecuteUpdate)
                    container.RecalculateVariations(context, customCandidatePoint);

                Melmedex.Core.Commands.Output.SetIfNotNull<Melmedex.Core.DataModel.DataReference>(CreatedCustomCandidatePoint, customCandidatePoint.GetDataReference());
            }
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// The returned Output or dictionary of Output objects can then be used to retrieve the comand's outputs once it has 
        /// completed execution.
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        /// <param name="Model">The Optimization model on which the custom candidate point entity is created.</param>
        /// <param name="DisplayText">DisplayText of the created entity. If not specified, a default name of the form "Custom Candidate Point [#]" is used.</param>
        /// <param name="Expressions">The values for each input parameter. If not specified, each parameter is initialized to its current value.</param>
        /// <returns>Output <see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string DisplayText, System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> Expressions)
        {
            CreateCustomCandidatePointCommand _command_ = new CreateCustomCandidatePointCommand();
            _command_.SetModel(Model);
            _command_.SetDisplayText(DisplayText);
            _command_.SetExpressions(Expressions);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _output_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            _command_.SetCreatedCustomCandidatePoint(_output_);
            context.InvokeAsync(_command_);
            return _output_;
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// Blocks until the command has completed execution and returns the commmand's output(s).
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        /// <param name="Model">The Optimization model on which the custom candidate point entity is created.</param>
        /// <param name="DisplayText">DisplayText of the created entity. If not specified, a default name of the form "Custom Candidate Point [#]" is used.</param>
        /// <param name="Expressions">The values for each input parameter. If not specified, each parameter is initialized to its current value.</param>
        /// <returns><see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string DisplayText, System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> Expressions)
        {
            CreateCustomCandidatePointCommand _command_ = new CreateCustomCandidatePointCommand();
            _command_.SetModel(Model);
            _command_.SetDisplayText(DisplayText);
            _command_.SetExpressions(Expressions);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _output_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            _command_.SetCreatedCustomCandidatePoint(_output_);
            Melmedex.Core.Commands.InvokeConfiguration _invokeConfiguration_ = new Melmedex.Core.Commands.InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            context.InvokeAsync(_invokeConfiguration_, _command_).Wait();
            return _output_.Get();
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// The returned Output or dictionary of Output objects can then be used to retrieve the comand's outputs once it has 
        /// completed execution.
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        /// <param name="progressMonitor">A progress monitor with which to monitor the execution progress of the command.</param>
        /// <param name="Model">The Optimization model on which the custom candidate point entity is created.</param>
        /// <param name="DisplayText">DisplayText of the created entity. If not specified, a default name of the form "Custom Candidate Point [#]" is used.</param>
        /// <param name="Expressions">The values for each input parameter. If not specified, each parameter is initialized to its current value.</param>
        /// <returns>Output <see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, string DisplayText, System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> Expressions)
        {
            CreateCustomCandidatePointCommand _command_ = new CreateCustomCandidatePointCommand();
            _command_.SetModel(Model);
            _command_.SetDisplayText(DisplayText);
            _command_.SetExpressions(Expressions);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _output_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            _command_.SetCreatedCustomCandidatePoint(_output_);
            context.InvokeAsync(progressMonitor, _command_);
            return _output_;
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// Blocks until the command has completed execution and returns the commmand's output(s).
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        /// <param name="progressMonitor">A progress monitor with which to monitor the execution progress of the command.</param>
        /// <param name="Model">The Optimization model on which the custom candidate point entity is created.</param>
        /// <param name="DisplayText">DisplayText of the created entity. If not specified, a default name of the form "Custom Candidate Point [#]" is used.</param>
        /// <param name="Expressions">The values for each input parameter. If not specified, each parameter is initialized to its current value.</param>
        /// <returns><see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, string DisplayText, System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> Expressions)
        {
            CreateCustomCandidatePointCommand _command_ = new CreateCustomCandidatePointCommand();
            _command_.SetModel(Model);
            _command_.SetDisplayText(DisplayText);
            _command_.SetExpressions(Expressions);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _output_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            _command_.SetCreatedCustomCandidatePoint(_output_);
            Melmedex.Core.Commands.InvokeConfiguration _invokeConfiguration_ = new Melmedex.Core.Commands.InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            _invokeConfiguration_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_invokeConfiguration_, _command_).Wait();
            return _output_.Get();
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// The returned Output or dictionary of Output objects can then be used to retrieve the comand's outputs once it has 
        /// completed execution.
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        /// <param name="invokeConfiguration">An instance of <see cref="Melmedex.Core.Commands.InvokeConfiguration"/> specifying the desired invocation configuration.</param>
        /// <param name="Model">The Optimization model on which the custom candidate point entity is created.</param>
        /// <param name="DisplayText">DisplayText of the created entity. If not specified, a default name of the form "Custom Candidate Point [#]" is used.</param>
        /// <param name="Expressions">The values for each input parameter. If not specified, each parameter is initialized to its current value.</param>
        /// <returns>Output <see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, string DisplayText, System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> Expressions)
        {
            CreateCustomCandidatePointCommand _command_ = new CreateCustomCandidatePointCommand();
            _command_.SetModel(Model);
            _command_.SetDisplayText(DisplayText);
            _command_.SetExpressions(Expressions);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _output_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            _command_.SetCreatedCustomCandidatePoint(_output_);
            context.InvokeAsync(invokeConfiguration, _command_);
            return _output_;
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// Blocks until the command has completed execution and returns the commmand's output(s).
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        /// <param name="invokeConfiguration">An instance of <see cref="Melmedex.Core.Commands.InvokeConfiguration"/> specifying the desired invocation configuration.</param>
        /// <param name="Model">The Optimization model on which the custom candidate point entity is created.</param>
        /// <param name="DisplayText">DisplayText of the created entity. If not specified, a default name of the form "Custom Candidate Point [#]" is used.</param>
        /// <param name="Expressions">The values for each input parameter. If not specified, each parameter is initialized to its current value.</param>
        /// <returns><see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, string DisplayText, System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> Expressions)
        {
            CreateCustomCandidatePointCommand _command_ = new CreateCustomCandidatePointCommand();
            _command_.SetModel(Model);
            _command_.SetDisplayText(DisplayText);
            _command_.SetExpressions(Expressions);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _output_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            _command_.SetCreatedCustomCandidatePoint(_output_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _command_).Wait();
            return _output_.Get();
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// The returned Output or dictionary of Output objects can then be used to retrieve the comand's outputs once it has 
        /// completed execution.
        /// </summary>
        /// <param name="Model">The Optimization model on which the custom candidate point entity is created.</param>
        /// <param name="DisplayText">DisplayText of the created entity. If not specified, a default name of the form "Custom Candidate Point [#]" is used.</param>
        /// <param name="Expressions">The values for each input parameter. If not specified, each parameter is initialized to its current value.</param>
        /// <returns>Output <see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.DataReference Model, string DisplayText, System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> Expressions)
        {
            CreateCustomCandidatePointCommand _command_ = new CreateCustomCandidatePointCommand();
            _command_.SetModel(Model);
            _command_.SetDisplayText(DisplayText);
            _command_.SetExpressions(Expressions);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _output_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            _command_.SetCreatedCustomCandidatePoint(_output_);
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(_command_);
            return _output_;
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// Blocks until the command has completed execution and returns the commmand's output(s).
        /// </summary>
        /// <param name="Model">The Optimization model on which the custom candidate point entity is created.</param>
        /// <param name="DisplayText">DisplayText of the created entity. If not specified, a default name of the form "Custom Candidate Point [#]" is used.</param>
        /// <param name="Expressions">The values for each input parameter. If not specified, each parameter is initialized to its current value.</param>
        /// <returns><see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.DataReference Model, string DisplayText, System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> Expressions)
        {
            CreateCustomCandidatePointCommand _command_ = new CreateCustomCandidatePointCommand();
            _command_.SetModel(Model);
            _command_.SetDisplayText(DisplayText);
            _command_.SetExpressions(Expressions);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _output_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            _command_.SetCreatedCustomCandidatePoint(_output_);
            Melmedex.Core.Commands.InvokeConfiguration _invokeConfiguration_ = new Melmedex.Core.Commands.InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(_invokeConfiguration_, _command_).Wait();
            return _output_.Get();
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// The returned Output or dictionary of Output objects can then be used to retrieve the comand's outputs once it has 
        /// completed execution.
        /// </summary>
        /// <param name="invokeConfiguration">An instance of <see cref="Melmedex.Core.Commands.InvokeConfiguration"/> specifying the desired invocation configuration.</param>
        /// <param name="Model">The Optimization model on which the custom candidate point entity is created.</param>
        /// <param name="DisplayText">DisplayText of the created entity. If not specified, a default name of the form "Custom Candidate Point [#]" is used.</param>
        /// <param name="Expressions">The values for each input parameter. If not specified, each parameter is initialized to its current value.</param>
        /// <returns>Output <see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, string DisplayText, System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> Expressions)
        {
            CreateCustomCandidatePointCommand _command_ = new CreateCustomCandidatePointCommand();
            _command_.SetModel(Model);
            _command_.SetDisplayText(DisplayText);
            _command_.SetExpressions(Expressions);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _output_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            _command_.SetCreatedCustomCandidatePoint(_output_);
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_);
            return _output_;
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// Blocks until the command has completed execution and returns the commmand's output(s).
        /// </summary>
        /// <param name="invokeConfiguration">An instance of <see cref="Melmedex.Core.Commands.InvokeConfiguration"/> specifying the desired invocation configuration.</param>
        /// <param name="Model">The Optimization model on which the custom candidate point entity is created.</param>
        /// <param name="DisplayText">DisplayText of the created entity. If not specified, a default name of the form "Custom Candidate Point [#]" is used.</param>
        /// <param name="Expressions">The values for each input parameter. If not specified, each parameter is initialized to its current value.</param>
        /// <returns><see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, string DisplayText, System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> Expressions)
        {
            CreateCustomCandidatePointCommand _command_ = new CreateCustomCandidatePointCommand();
            _command_.SetModel(Model);
            _command_.SetDisplayText(DisplayText);
            _command_.SetExpressions(Expressions);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _output_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            _command_.SetCreatedCustomCandidatePoint(_output_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_).Wait();
            return _output_.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateCustomCandidatePointCommand Create()
        {
            CreateCustomCandidatePointCommand command = new CreateCustomCandidatePointCommand();
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateCustomCandidatePointCommand Create(Melmedex.Core.DataModel.DataReference Model)
        {
            CreateCustomCandidatePointCommand command = new CreateCustomCandidatePointCommand();
            command.SetModel(Model);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> CreatedCustomCandidatePoint_outputs = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetCreatedCustomCandidatePoint(CreatedCustomCandidatePoint_outputs);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateCustomCandidatePointCommand Create(Melmedex.Core.DataModel.DataReference Model, string DisplayText, System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> Expressions)
        {
            CreateCustomCandidatePointCommand command = new CreateCustomCandidatePointCommand();
            command.SetModel(Model);
            command.SetDisplayText(DisplayText);
            command.SetExpressions(Expressions);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> CreatedCustomCandidatePoint_outputs = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetCreatedCustomCandidatePoint(CreatedCustomCandidatePoint_outputs);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateCustomCandidatePointCommand SetModel(Melmedex.Core.DataModel.DataReference new_Model)
        { 
            Model = new_Model;
            _arguments_.Add("Model");
            return this; 
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateCustomCandidatePointCommand SetDisplayText(string new_DisplayText)
        { 
            DisplayText = new_DisplayText;
            _arguments_.Add("DisplayText");
            return this; 
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateCustomCandidatePointCommand SetExpressions(System.Collections.Generic.IDictionary<Melmedex.Core.DataModel.DataReference, string> new_Expressions)
        { 
            Expressions = new_Expressions;
            _arguments_.Add("Expressions");
            return this; 
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateCustomCandidatePointCommand SetCreatedCustomCandidatePoint(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_CreatedCustomCandidatePoint)
        { 
            CreatedCustomCandidatePoint = new_CreatedCustomCandidatePoint;
            _arguments_.Add("CreatedCustomCandidatePoint");
            return this; 
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// Blocks until the command has completed execution and returns the commmand's output(s).
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        /// <returns><see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // If the user has not called any of the set_xyz() methods, then the outputs will be null.
            // In that case we want to create them here (silently), otherwise if they are null when calling InvokeAsync there will be an argumentnullexception
            // But we don't want to create them if they are not null either, as the instances given by the user will be overridden
            if (CreatedCustomCandidatePoint == null)
                SetCreatedCustomCandidatePoint(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());

            context.InvokeAsync(this).Wait();
            return CreatedCustomCandidatePoint.Get();
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        /// <returns>Output <see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        { 
            if (CreatedCustomCandidatePoint == null)
                SetCreatedCustomCandidatePoint(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());

            context.InvokeAsync(this);
            return CreatedCustomCandidatePoint;
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// Blocks until the command has completed execution and returns the commmand's output(s).
        /// </summary>
        /// <param name="progressMonitor">A progress monitor with which to monitor the execution progress of the command.</param>
        /// <param name="context">The context in which to execute the command.</param>
        /// <returns><see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            // If the user has not called any of the set_xyz() methods, then the outputs will be null.
            // In that case we want to create them here (silently), otherwise if they are null when calling InvokeAsync there will be an argumentnullexception
            // But we don't want to create them if they are not null either, as the instances given by the user will be overridden
            if (CreatedCustomCandidatePoint == null)
                SetCreatedCustomCandidatePoint(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());

            context.InvokeAsync(progressMonitor, this).Wait();
            return CreatedCustomCandidatePoint.Get();
        }

        /// <summary>
        /// Starts the execution of the CreateCustomCandidatePoint command using the argument values specified in its public fields. 
        /// </summary>
        /// <param name="progressMonitor">A progress monitor with which to monitor the execution progress of the command.</param>
        /// <param name="context">The context in which to execute the command.</param>
        /// <returns>Output <see cref="Melmedex.Core.DataModel.DataReference"/> which holds the return value of the command upon completion of its execution.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        { 
            if (CreatedCustomCandidatePoint == null)
                SetCreatedCustomCandidatePoint(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());

            context.InvokeAsync(progressMonitor, this);
            return CreatedCustomCandidatePoint;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ { 
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) 
                return @"<summary>
 Creates a custom candidate point.
 The Expressions dictionary can be used to specify a value or a quantity for some or all of the input 
 parameters. In the context of a response surface based optimization, the output values are evaluated from the response surface.
 </summary>
 <example>
 <para>
 The following example shows how to create a CustomCandidatePoint entity on an Optimization model based on a ResponseSurface. 
 </para>
 <code>
     container = system1.GetContainer(ComponentName=""Optimization"")
     model = container.GetModel()
     inputParameter1 = model.GetParameter(Name=""P1"")
     inputParameter2 = model.GetParameter(Name=""P2"")
     customCandidatePoint = model.CreateCustomCandidatePoint( DisplayText=""Existing Design"", 
                       Expressions={inputParameter1: ""2.01"", inputParameter2: ""15.5""})
 </code>
 </example>";
 
            if (paramName == "Model") 
                return "The Optimization model on which the custom candidate point entity is created.";
            if (paramName == "DisplayText") 
                return "DisplayText of the created entity. If not specified, a default name of the form \"Custom Candidate Point " + @"[#]"" is used.";
            if (paramName == "Expressions") 
                return "The values for each input parameter. If not specified, each parameter is initialized to its current value.";
            if (paramName == "CreatedCustomCandidatePoint") 
                return "The created entity.";
 
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new System.Collections.Generic.List<string>();  
                return _argumentsList_;
            }
        }
    } 
}    // End of namespace Melmedex.DesignXplorer.Commands
