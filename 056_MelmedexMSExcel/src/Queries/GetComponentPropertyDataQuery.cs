using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MSExcel.Queries
{
    /// <summary>
    /// Query that returns the setup entity and the spreadsheet file entities of a container.
    /// This is used to get information for properties for each Element inside the container
    /// </summary>
    [QueryAttribute("GetComponentPropertyData", Namespace = "MSExcel", Exposure = ExposureLevel.MelmedexGroup_R_D)]
    public class GetComponentPropertyDataQuery: IQuery
    {
        #region "Parameter Declaration Section"
        
        /// <summary>Container for which to return the entity that exposes public properties.</summary>
        
        [ParameterAttribute()]
        public DataContainerReference Container;
        
        
        /// <summary>Entities that exposes public properties.</summary>
        
        [ParameterAttribute()]
        public Output<DataReferenceSet> PropertiesEntities;
        #endregion
        #region "Constructor Section"
        
        /// <summary>
        /// Constructor
        /// </summary>
        public GetComponentPropertyDataQuery()
        {
	    }
		
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        #endregion
		
		#region "Documentation Method"

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
       if(paramName.Length == 0)
       {
   return @"<summary>
 Return the list of objects to display.
 </summary>";
       }

       if(paramName == "Container")
       {
   return @"Container for which to return the entity that exposes public properties.";
       }

       if(paramName == "PropertiesEntities")
       {
   return @"Entities that exposes public properties.";
       }
     return null;
 }
		#endregion
		
		#region "Query Section"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        ///<param name="context">Object of type ExecutionContext</param>
        public void Execute(IQueryContext context)
        {
			using (((IReadLockContainer)context).ContainerReadLock(Container))
            {
				var DataRefList = new List<DataReference>();
				DataRefList.Add(((IExecutionContext)context).Project.GetDataReferencesByType(Container, "MSExcelSetup")[0]);
			
				var dataentityrefs = ((IExecutionContext)context).Project.GetDataReferencesByType(Container, "MSExcelFile");
				DataRefList.AddRange(dataentityrefs);
				
				PropertiesEntities.Set(new DataReferenceSet(DataRefList));
				
            }
        }
		#endregion
		
        #region "Command Invocation"
        
        #region "InvokeAsync"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="context">Object of type IQueryContext</param>
        /// <param name="Container"><p>Container for which to return the entity that exposes public properties.  </p></param>
        /// <param name="PropertiesEntities"><p>Entities that exposes public properties.  </p></param>
        /// <returns><see cref="CommandAsyncResult" /> object that can be used for progress querying, waiting or cancel.<br /></returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var command = new GetComponentPropertyDataQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntities(PropertiesEntities);
            return context.InvokeAsync(command);
        }
        #endregion 
        
        #region "InvokeAsync with WaitCall"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="context">Object of type IQueryContext</param>
        /// <param name="Container"><p>Container for which to return the entity that exposes public properties.  </p></param>
        /// <param name="PropertiesEntities"><p>Entities that exposes public properties.  </p></param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var command = new GetComponentPropertyDataQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntities(PropertiesEntities);

            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }
        #endregion 
        
        #region "InvokeAsync with IProgressMonitor"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="context">Object of type IQueryContext</param>
        /// <param name="progressMonitor"><see cref="IProgressMonitor" /> object to receive progress events.<br /></param>
        /// <param name="Container"><p>Container for which to return the entity that exposes public properties.  </p></param>
        /// <param name="PropertiesEntities"><p>Entities that exposes public properties.  </p></param>
        /// <returns><see cref="CommandAsyncResult" /> object that can be used for progress querying, waiting or cancel.<br /></returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var command = new GetComponentPropertyDataQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntities(PropertiesEntities);

            return context.InvokeAsync(progressMonitor, command);

        }
        #endregion 
        
        #region "InvokeAsync with WaitCall and IProgressMonitor"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="context">Object of type IQueryContext</param>
        /// <param name="progressMonitor"><see cref="IProgressMonitor" /> object to receive progress events.<br /></param>
        /// <param name="Container"><p>Container for which to return the entity that exposes public properties.  </p></param>
        /// <param name="PropertiesEntities"><p>Entities that exposes public properties.  </p></param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var command = new GetComponentPropertyDataQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntities(PropertiesEntities);

            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();

        }
        #endregion 

        #region "InvokeAsync with InvokeConfiguration"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="context">Object of type IQueryContext</param>
        /// <param name="invokeConfiguration"><see cref="InvokeConfiguration" /> object.<br /></param>
        /// <param name="Container"><p>Container for which to return the entity that exposes public properties.  </p></param>
        /// <param name="PropertiesEntities"><p>Entities that exposes public properties.  </p></param>
        /// <returns><see cref="CommandAsyncResult" /> object that can be used for progress querying, waiting or cancel.<br /></returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var command = new GetComponentPropertyDataQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntities(PropertiesEntities);


            return context.InvokeAsync(invokeConfiguration, command);
        }
        #endregion 
        
        #region "InvokeAsync with WaitCall and InvokeConfiguration"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="context">Object of type IQueryContext</param>
        /// <param name="invokeConfiguration"><see cref="InvokeConfiguration" /> object.<br /></param>
        /// <param name="Container"><p>Container for which to return the entity that exposes public properties.  </p></param>
        /// <param name="PropertiesEntities"><p>Entities that exposes public properties.  </p></param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var command = new GetComponentPropertyDataQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntities(PropertiesEntities);

            invokeConfiguration = (InvokeConfiguration)invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion 
        
        #region "InvokeAsync using CurrentContext"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="Container"><p>Container for which to return the entity that exposes public properties.  </p></param>
        /// <param name="PropertiesEntities"><p>Entities that exposes public properties.  </p></param>
        /// <returns><see cref="CommandAsyncResult" /> object that can be used for progress querying, waiting or cancel.<br /></returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            // Instantiate the command and set parameters (if provided any)
            var command = new GetComponentPropertyDataQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntities(PropertiesEntities);

            return CurrentContext.AsQueryContext.InvokeAsync(command);
        }
        #endregion 
        
        #region "InvokeAsync with WaitCall using CurrentContext"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="Container"><p>Container for which to return the entity that exposes public properties.  </p></param>
        /// <param name="PropertiesEntities"><p>Entities that exposes public properties.  </p></param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var command = new GetComponentPropertyDataQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntities(PropertiesEntities);

            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(config, command).Wait();
        }
        #endregion 
        
        #region "InvokeAsync with InvokeConfiguration using CurrentContext"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="invokeConfiguration"><see cref="InvokeConfiguration" /> object.<br /></param>
        /// <param name="Container"><p>Container for which to return the entity that exposes public properties.  </p></param>
        /// <param name="PropertiesEntities"><p>Entities that exposes public properties.  </p></param>
        /// <returns><see cref="CommandAsyncResult" /> object that can be used for progress querying, waiting or cancel.<br /></returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            // Instantiate the command and set parameters (if provided any)
            var command = new GetComponentPropertyDataQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntities(PropertiesEntities);

            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
        }
        #endregion 
        
        #region "InvokeAsync with WaitCall and InvokeConfiguration using CurrentContext"
        /// <summary>
        /// Execute the Query command.
        /// </summary> 
        /// <param name="invokeConfiguration"><see cref="InvokeConfiguration" /> object.<br /></param>
        /// <param name="Container"><p>Container for which to return the entity that exposes public properties.  </p></param>
        /// <param name="PropertiesEntities"><p>Entities that exposes public properties.  </p></param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var command = new GetComponentPropertyDataQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntities(PropertiesEntities);

            invokeConfiguration = (InvokeConfiguration) invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion 
        
        #region "Create returns command instance"
        /// <summary>
        /// Get the command instance.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetComponentPropertyDataQuery Create()
        {
            return new GetComponentPropertyDataQuery();
        }

        /// <summary>
        /// Get the command instance with Parameters set.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetComponentPropertyDataQuery Create(DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var command = new GetComponentPropertyDataQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntities(PropertiesEntities);
            return command;
        }
        #endregion 
		#endregion
		
		#region "Parameter Setter Section"
	    
        /// <summary>
        /// Set Container parameter for the command.
        /// </summary>
        /// <param name="new_Container">Container to be set.</param>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetComponentPropertyDataQuery  SetContainer(DataContainerReference new_Container) 
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;

        }
		
	    
        /// <summary>
        /// Set PropertiesEntities parameter for the command.
        /// </summary>
        /// <param name="new_PropertiesEntities">PropertiesEntities to be set.</param>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetComponentPropertyDataQuery  SetPropertiesEntities(Output<DataReferenceSet> new_PropertiesEntities) 
        {
            PropertiesEntities = new_PropertiesEntities;
            _arguments_.Add("PropertiesEntities");
            return this;

        }
		#endregion
		
		#region "Invocation Interface Methods"
        #region "Invoke Methods"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="context">Object of type IQueryContext</param>
        
                
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(this).Wait();
        }        
        #endregion 
        
        #region "InvokeAsync"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="context">Object of type IQueryContext</param>
        /// <returns><see cref="CommandAsyncResult" /> object that can be used for progress querying, waiting or cancel.<br /></returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(this);
        }
        #endregion 
        
        #region "InvokeAsync with WaitCall"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="context">Object of type IQueryContext</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }        
        #endregion 
        
        #region "InvokeAsync with IProgressMonitor"
        /// <summary>
        /// Execute the Query command.
        /// </summary>
        /// <param name="context">Object of type IQueryContext</param>
        /// <param name="progressMonitor"><see cref="IProgressMonitor" /> object to receive progress events.<br /></param>
        /// <returns><see cref="CommandAsyncResult" /> object that can be used for progress querying, waiting or cancel.<br /></returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, this);

        }
        #endregion 
        #endregion
        #region "Arguments Tracking"
        /// <summary>
        /// Gets current list of parameters.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
           get { return _argumentsList_; }
           set { _argumentsList_ = new List<string>(value); }
        }
		
        /// <summary>
        /// A collection that stores the parameters specified to the command.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ 
        { 
            get 
            { 
                // Lazy initialization
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
    
                return _argumentsList_;
            } 
        } 
        #endregion 
    }
}
