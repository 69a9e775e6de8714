namespace Melmedex.ExternalLoad.Core.Commands
{
    [Melmedex.Core.Commands.QueryAttribute("CanDuplicateSetup", Namespace = "ExternalLoad", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public class CanDuplicateSetup : Melmedex.Core.Commands.IQuery
    {
        /// <summary>
        /// The system properties of the source system
        /// </summary>
        [Melmedex.Core.Commands.Parameter()]
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties;

        /// <summary>
        /// The system properties of the new system
        /// </summary>
        [Melmedex.Core.Commands.Parameter()]
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties;

        /// <summary>
        /// True if the container can be duplicated, false if not
        /// </summary>
        [Melmedex.Core.Commands.Parameter(IsReturnValue=true)]
        public Melmedex.Core.Commands.Output<bool> CanDuplicate;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        /// <summary>
        /// Duplication of the setup is always allowed.
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            Melmedex.Core.Commands.Output.SetIfNotNull<bool>(CanDuplicate, true);
        }

        /// <summary>
        /// Supports Query.InvokeAsync functionality for this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateSetup query = new CanDuplicateSetup();
            query.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            query.SetNewSystemProperties(NewSystemProperties);
            Melmedex.Core.Commands.Output<bool> parameter = new Melmedex.Core.Commands.Output<bool>();
            query.SetCanDuplicate(parameter);
            context.InvokeAsync(query);
            return parameter;
        }

        /// <summary>
        /// Supports Query.InvokeAndWait functionality for this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateSetup query = new CanDuplicateSetup();
            query.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            query.SetNewSystemProperties(NewSystemProperties);
            Melmedex.Core.Commands.Output<bool> parameter = new Melmedex.Core.Commands.Output<bool>();
            query.SetCanDuplicate(parameter);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            
            invokeConfiguration.WillBeWaitedFor = true;
            
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return parameter.Get();
        }

        /// <summary>
        /// Supports Query.InvokeAsync functionality for this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateSetup query = new CanDuplicateSetup();
            query.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            query.SetNewSystemProperties(NewSystemProperties);
            Melmedex.Core.Commands.Output<bool> parameter = new Melmedex.Core.Commands.Output<bool>();
            query.SetCanDuplicate(parameter);
            context.InvokeAsync(progressMonitor, query);
            return parameter;
        }

        /// <summary>
        /// Supports Query.InvokeAndWait functionality for this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateSetup query = new CanDuplicateSetup();
            query.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            query.SetNewSystemProperties(NewSystemProperties);
            Melmedex.Core.Commands.Output<bool> parameter = new Melmedex.Core.Commands.Output<bool>();
            query.SetCanDuplicate(parameter);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return parameter.Get();
        }

        /// <summary>
        /// Supports Query.InvokeAsync functionality for this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateSetup query = new CanDuplicateSetup();
            query.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            query.SetNewSystemProperties(NewSystemProperties);
            Melmedex.Core.Commands.Output<bool> parameter = new Melmedex.Core.Commands.Output<bool>();
            query.SetCanDuplicate(parameter);
            context.InvokeAsync(invokeConfiguration, query);
            return parameter;
        }

        /// <summary>
        /// Supports Query.InvokeAndWait functionality for this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateSetup query = new CanDuplicateSetup();
            query.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            query.SetNewSystemProperties(NewSystemProperties);
            Melmedex.Core.Commands.Output<bool> parameter = new Melmedex.Core.Commands.Output<bool>();
            query.SetCanDuplicate(parameter);
            invokeConfiguration = invokeConfiguration.Clone();
            
            invokeConfiguration.WillBeWaitedFor = true;
            
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return parameter.Get();
        }

        /// <summary>
        /// Supports Query.InvokeAsync functionality for this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateSetup query = new CanDuplicateSetup();
            query.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            query.SetNewSystemProperties(NewSystemProperties);
            Melmedex.Core.Commands.Output<bool> parameter = new Melmedex.Core.Commands.Output<bool>();
            query.SetCanDuplicate(parameter);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
            return parameter;
        }

        /// <summary>
        /// Supports Query.InvokeAndWait functionality for this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateSetup query = new CanDuplicateSetup();
            query.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            query.SetNewSystemProperties(NewSystemProperties);
            Melmedex.Core.Commands.Output<bool> parameter = new Melmedex.Core.Commands.Output<bool>();
            query.SetCanDuplicate(parameter);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            
            invokeConfiguration.WillBeWaitedFor = true;
            
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return parameter.Get();
        }

        /// <summary>
        /// Supports Query.InvokeAsync functionality for this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateSetup query = new CanDuplicateSetup();
            query.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            query.SetNewSystemProperties(NewSystemProperties);
            Melmedex.Core.Commands.Output<bool> parameter = new Melmedex.Core.Commands.Output<bool>();
            query.SetCanDuplicate(parameter);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return parameter;
        }

        /// <summary>
        /// Supports Query.InvokeAndWait functionality for this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateSetup query = new CanDuplicateSetup();
            query.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            query.SetNewSystemProperties(NewSystemProperties);
            Melmedex.Core.Commands.Output<bool> parameter = new Melmedex.Core.Commands.Output<bool>();
            query.SetCanDuplicate(parameter);
            invokeConfiguration = invokeConfiguration.Clone();
            
            invokeConfiguration.WillBeWaitedFor = true;
            
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return parameter.Get();
        }

        /// <summary>
        /// Creates an instance of CanDuplicateSetup.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CanDuplicateSetup Create()
        {
            return new CanDuplicateSetup();
        }

        /// <summary>
        /// Creates and parameterizes an instance of CanDuplicateSetup.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CanDuplicateSetup Create(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateSetup query = new CanDuplicateSetup();
            query.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            query.SetNewSystemProperties(NewSystemProperties);
            Melmedex.Core.Commands.Output<bool> parameter = new Melmedex.Core.Commands.Output<bool>();
            query.SetCanDuplicate(parameter);
            return query;
        }

        /// <summary>
        /// Supports Builder-style method chaining.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CanDuplicateSetup SetDuplicatingSystemProperties(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> new_DuplicatingSystemProperties)
        {
            DuplicatingSystemProperties = new_DuplicatingSystemProperties;
            _arguments_.Add("DuplicatingSystemProperties");
            return this;
        }

        /// <summary>
        /// Supports Builder-style method chaining.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CanDuplicateSetup SetNewSystemProperties(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> new_NewSystemProperties)
        {
            NewSystemProperties = new_NewSystemProperties;
            _arguments_.Add("NewSystemProperties");
            return this;
        }

        /// <summary>
        /// Supports Builder-style method chaining.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CanDuplicateSetup SetCanDuplicate(Melmedex.Core.Commands.Output<bool> new_CanDuplicate)
        {
            CanDuplicate = new_CanDuplicate;
            _arguments_.Add("CanDuplicate");
            return this;
        }

        /// <summary>
        /// Supports Query.InvokeAndWait functionality for this query instance.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if ((this.CanDuplicate == null))
            {
                this.SetCanDuplicate(new Melmedex.Core.Commands.Output<bool>());
            }
            context.InvokeAsync(this).Wait();
            return this.CanDuplicate.Get();
        }

        /// <summary>
        /// Supports Query.InvokeAsync functionality for this query instance.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if ((this.CanDuplicate == null))
            {
                this.SetCanDuplicate(new Melmedex.Core.Commands.Output<bool>());
            }
            context.InvokeAsync(this);
            return this.CanDuplicate;
        }

        /// <summary>
        /// Supports Query.InvokeAndWait functionality for this query instance.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if ((this.CanDuplicate == null))
            {
                this.SetCanDuplicate(new Melmedex.Core.Commands.Output<bool>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.CanDuplicate.Get();
        }

        /// <summary>
        /// Supports Query.InvokeAsync functionality for this query instance.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if ((this.CanDuplicate == null))
            {
                this.SetCanDuplicate(new Melmedex.Core.Commands.Output<bool>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.CanDuplicate;
        }

        /// <summary>
        /// The names of arguments explicitly set on this command.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        /// <summary>
        /// Provides documentation for arguments of this command.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if ((paramName.Length == 0))
            {
                return "<summary>\r\n This is the implementation of the CanDuplicateSetup query.\r\n </summary>";
            }
            if ((paramName == "DuplicatingSystemProperties"))
            {
                return "The system properties of the source system";
            }
            if ((paramName == "NewSystemProperties"))
            {
                return "The system properties of the new system";
            }
            if ((paramName == "CanDuplicate"))
            {
                return "True if the container can be duplicated, false if not";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if ((this._argumentsList_ == null))
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
