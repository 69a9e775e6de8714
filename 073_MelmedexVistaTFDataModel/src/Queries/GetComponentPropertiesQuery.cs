using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence;
using Melmedex.Core.ProgressMonitoring;

#pragma warning disable 436

namespace Melmedex.VistaTF.DataModel.Queries
{
	/// <summary>
	/// Implementation class for commands GetComponentPropertiesQuery
	/// </summary>
	[Query("GetComponentPropertiesQuery", Namespace = "Turbo", Exposure = Core.DataSpecs.ExposureLevel.Private)]
	public class GetComponentPropertiesQuery : IQuery
	{
		/// <summary>
		/// Input Parameter Container as DataContainerReference
		/// </summary>
		[Parameter]
		public DataContainerReference Container;
		/// <summary>
		/// Output Parameter PropertiesEntities as DataReferenceSet
		/// </summary>
		[Parameter(IsOptional = true, IsReturnValue = true)]
		public Output<DataReferenceSet> PropertiesEntities;		

		/// <summary>
		/// Flag telling whether the argument list has been processed
		/// </summary>
		public bool _IsArgListProcessed_;

		/// <summary>
		/// Backing list of the specified argument names
		/// </summary>
		private System.Collections.Generic.List<string> _argumentsList_;
		
		/// <summary>
		///  Implementation method for GetComponentPropertiesQuery
		/// </summary>
		/// <param name="context"> The context on which this method should act on </param>
		public void Execute( IQueryContext context)
		{			
		    // Starts empty, so a container with no SolutionOptionsDataEntity objects produces an
		    // empty set rather than null.
		    System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> propertiesEntitiesList = new List<Melmedex.Core.DataModel.DataReference>();
            // A read lock on the requested container is held only while the references are
            // collected. The result set is built after the lock is released.
            using (((Melmedex.Core.Commands.IReadLockContainer)context).ContainerReadLock(this.Container))
            {
                // Collects only entities of type "SolutionOptionsDataEntity", even though the
                // output is called PropertiesEntities.
                propertiesEntitiesList.AddRange(context.Project.GetDataReferencesByType(this.Container, "SolutionOptionsDataEntity"));
            }

            DataReferenceSet propertiesEntitiesListSet = new DataReferenceSet(propertiesEntitiesList);
            // The result is passed back through the Output holder that the caller supplied or that
            // an invoker created.
            PropertiesEntities.Set(propertiesEntitiesListSet);
		}       

		/// <summary>
		/// Invoker Method which invokes the operation on the current context sync/async 
		/// </summary>
		/// <param name="context"> The context on which the operation is to be performed </param>
		/// <param name="Container">Input Parameter Container as DataContainerReference</param>
		/// <returns> Object of Type this if "out" or return parameters exist else null </returns>
		public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			// Each static invoker builds a fresh query, so no state is shared between calls.
			GetComponentPropertiesQuery cmd = new GetComponentPropertiesQuery();
			cmd.SetContainer(Container);
			
			// A new Output is created for each call. The caller reads the result from it once the
			// query has run.
			Output<DataReferenceSet> PropertiesEntities = new Output<DataReferenceSet>();
			cmd.SetPropertiesEntities(PropertiesEntities);
          			
			context.InvokeAsync(cmd);
			// The result may not be set yet, because this returns without waiting for the query to
			// run.
			return PropertiesEntities;
		}
		
		/// <summary>
		/// Invoker Method which invokes the operation on the current context sync/async 
		/// </summary>
		/// <param name="context"> The context on which the operation is to be performed </param>
		/// <param name="Container">Input Parameter Container as DataContainerReference</param>
		/// <returns> Object of Type this if "out" or return parameters exist else null </returns>
		public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			GetComponentPropertiesQuery cmd = new GetComponentPropertiesQuery();
			cmd.SetContainer(Container);
			
			Output<DataReferenceSet> PropertiesEntities = new Output<DataReferenceSet>();
			cmd.SetPropertiesEntities(PropertiesEntities);
          			
			// WillBeWaitedFor tells the context that this call blocks until the query finishes.
			// Get is read only after Wait returns.
			context.InvokeAsync(new InvokeConfiguration(){ WillBeWaitedFor = true }, cmd).Wait();
			return PropertiesEntities.Get();
		}

        /// <summary>
        /// Invoker Method which invokes the operation on the current context sync/async for Operation with progress monitor setup.
        /// </summary>
        /// <param name="context"> The context on which the operation is to be performed </param>
        /// <param name="Container">Input Parameter Container as DataContainerReference</param>
        /// <returns> Object of Type this if "out" or return parameters exist else null </returns>
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetComponentPropertiesQuery cmd = new GetComponentPropertiesQuery();
            cmd.SetContainer(Container);
			
            Output<DataReferenceSet> PropertiesEntities = new Output<DataReferenceSet>();
            cmd.SetPropertiesEntities(PropertiesEntities);
          			
            // The progress monitor is passed to the context with the query, and the call does not
            // wait for it to finish.
            context.InvokeAsync(progressMonitor, cmd);
            return PropertiesEntities;
        }

        /// <summary>
        /// Invoker Method which invokes the operation on the current context sync/async for Operation with progress monitor setup.
        /// </summary>
        /// <param name="context"> The context on which the operation is to be performed </param>
        /// <param name="Container">Input Parameter Container as DataContainerReference</param>
        /// <returns> Object of Type this if "out" or return parameters exist else null </returns>
        public static DataReferenceSet InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			GetComponentPropertiesQuery cmd = new GetComponentPropertiesQuery();
			cmd.SetContainer(Container);
			
			Output<DataReferenceSet> PropertiesEntities = new Output<DataReferenceSet>();
			cmd.SetPropertiesEntities(PropertiesEntities);
          			
			// This blocks until the query finishes, reporting progress through the given monitor.
			context.InvokeAsync(new InvokeConfiguration(){ WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, cmd).Wait();
			return PropertiesEntities.Get();
		}

        /// <summary>
        /// Invoker Method which invokes the operation on the current context sync/async for Operation with provided invoke configuration.
        /// </summary>
        /// <param name="context"> The context on which the operation is to be performed </param>
        /// <param name="Container">Input Parameter Container as DataContainerReference</param>
        /// <returns> Object of Type this if "out" or return parameters exist else null </returns>
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetComponentPropertiesQuery cmd = new GetComponentPropertiesQuery();
            cmd.SetContainer(Container);
			
            Output<DataReferenceSet> PropertiesEntities = new Output<DataReferenceSet>();
            cmd.SetPropertiesEntities(PropertiesEntities);
          			
            // The caller's configuration is used exactly as given. Whether the call is waited for
            // is left to that configuration.
            context.InvokeAsync(invokeConfiguration, cmd);
            return PropertiesEntities;
        }

        /// <summary>
        /// Invoker Method which invokes the operation on the current context sync/async for Operation with provided invoke configuration.
        /// </summary>
        /// <param name="context"> The context on which the operation is to be performed </param>
        /// <param name="Container">Input Parameter Container as DataContainerReference</param>
        /// <returns> Object of Type this if "out" or return parameters exist else null </returns>
        public static DataReferenceSet InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetComponentPropertiesQuery cmd = new GetComponentPropertiesQuery();
			cmd.SetContainer(Container);
			
			Output<DataReferenceSet> PropertiesEntities = new Output<DataReferenceSet>();
			cmd.SetPropertiesEntities(PropertiesEntities);
          			
            // Works on a clone so that setting WillBeWaitedFor does not change the configuration
            // the caller passed in.
            var localConfig = invokeConfiguration.Clone();
            localConfig.WillBeWaitedFor = true;
			context.InvokeAsync(localConfig, cmd).Wait();
			return PropertiesEntities.Get();
		}

		/// <summary>
		/// Invoker Method which invokes the operation on the CurrentContext sync/async 
		/// </summary>
		/// <param name="Container">Input Parameter Container as DataContainerReference</param>
		/// <returns> Object of Type this if "out" or return parameters exist else null </returns>
		public static Output<DataReferenceSet> InvokeAsync( DataContainerReference Container)
		{
			GetComponentPropertiesQuery cmd = new GetComponentPropertiesQuery();
			cmd.SetContainer(Container);
			
			Output<DataReferenceSet> PropertiesEntities = new Output<DataReferenceSet>();
			cmd.SetPropertiesEntities(PropertiesEntities);
          			
			// Runs on the ambient CurrentContext instead of a context passed in as an argument.
			CurrentContext.AsQueryContext.InvokeAsync(cmd);
			return PropertiesEntities;
		}
		
		/// <summary>
		/// Invoker Method which invokes the operation on the CurrentContext sync/async 
		/// </summary>
		/// <param name="Container">Input Parameter Container as DataContainerReference</param>
		/// <returns> Object of Type this if "out" or return parameters exist else null </returns>
		public static DataReferenceSet InvokeAndWait( DataContainerReference Container)
		{
			GetComponentPropertiesQuery cmd = new GetComponentPropertiesQuery();
			cmd.SetContainer(Container);
			
			Output<DataReferenceSet> PropertiesEntities = new Output<DataReferenceSet>();
			cmd.SetPropertiesEntities(PropertiesEntities);
          			
			// This blocks on the ambient CurrentContext until the query finishes.
			CurrentContext.AsQueryContext.InvokeAsync(new InvokeConfiguration(){ WillBeWaitedFor = true }, cmd).Wait();
			return PropertiesEntities.Get();
		}

		/// <summary>
		/// Invoker Method(Higher Order Function) which invokes the operation on the CurrentContext sync/async with inoke configuration setting, acts as a decorator to the operations should be executed in CurrentContext
		/// </summary>
		/// <returns> Object of Type this if "out" or return parameters exist else null </returns>
		public static Output<DataReferenceSet> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetComponentPropertiesQuery cmd = new GetComponentPropertiesQuery();
			cmd.SetContainer(Container);
			
			Output<DataReferenceSet> PropertiesEntities = new Output<DataReferenceSet>();
			cmd.SetPropertiesEntities(PropertiesEntities);
			
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd);
			return PropertiesEntities;
		}

		/// <summary>
		/// Invoker Method(Higher Order Function) which invokes the operation on the CurrentContext sync/async with inoke configuration setting, acts as a decorator to the operations should be executed in CurrentContext
		/// </summary>
		/// <returns> Object of Type this if "out" or return parameters exist else null </returns>
        public static DataReferenceSet InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
			GetComponentPropertiesQuery cmd = new GetComponentPropertiesQuery();
			cmd.SetContainer(Container);
			
			Output<DataReferenceSet> PropertiesEntities = new Output<DataReferenceSet>();
			cmd.SetPropertiesEntities(PropertiesEntities);
			
            // Clones the configuration so the caller's instance keeps its own WillBeWaitedFor
            // value.
            var localConfig = invokeConfiguration.Clone();
            localConfig.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(localConfig, cmd).Wait();
			return PropertiesEntities.Get();
        }


		/// <summary>
		/// Method to create an instance of the command without any parameter. Use this if the command has no mandatory params. Other wise use the Create with params
		/// </summary>
		/// <returns> Instance of the type GetComponentPropertiesQuery </returns>
		public static GetComponentPropertiesQuery Create()
		{
			// The query returned here has no container set. A container must be supplied before it
			// runs, because the Container parameter is not marked optional.
			return new GetComponentPropertiesQuery();
		}

		/// <summary>
		/// Method to create an instance of the command
		/// </summary>
		/// <param name="Container">DataContainerReference Container</param>
		/// <returns> Instance of the type GetComponentPropertiesQuery </returns>
		public static GetComponentPropertiesQuery Create(DataContainerReference Container)
		{
			GetComponentPropertiesQuery cmd = new GetComponentPropertiesQuery();
			cmd.SetContainer(Container);
			
			return cmd;
		}

		#region SET METHODS FOR PARAMS WITH CHAINABILITY
		
		/// <summary>
		/// Initializes Arguments Container and returns back the instance
		/// </summary>
		/// <param name="new_Container">DataContainerReference Container</param>
		public GetComponentPropertiesQuery SetContainer(DataContainerReference new_Container)
		{
			// Each setter also records the parameter name, so the infrastructure can tell which
			// arguments were actually given.
			this.Container = new_Container;
			// The name is added each time the setter is called, so calling it twice records
			// "Container" twice.
			this._arguments_.Add("Container");
			return this;
		}
		
		/// <summary>
		/// Initializes Arguments PropertiesEntities and returns back the instance
		/// </summary>
		/// <param name="new_PropertiesEntities">Output<DataReferenceSet> PropertiesEntities</param>
		public GetComponentPropertiesQuery SetPropertiesEntities(Output<DataReferenceSet> new_PropertiesEntities)
		{
			this.PropertiesEntities = new_PropertiesEntities;
			this._arguments_.Add("PropertiesEntities");
			return this;
		}					
		#endregion
		
        #region RETURN VALUE HANDLER METHODS
        /// <summary>
        /// Invoker Method which invokes the operation on the current context sync
        /// </summary>
        /// <param name="context"> The context on which the operation is to be performed</param>
        /// <returns>Object of Type DataReferenceSet</returns>
        public DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            // An output holder is created only if none was supplied, which lets the result be read
            // back afterwards.
            if(this.PropertiesEntities == null)
            {
                this.SetPropertiesEntities(new Output<DataReferenceSet>());
            }
            // This uses the context's default invocation and then blocks until the query finishes.
            context.InvokeAsync(this).Wait();;
            return this.PropertiesEntities.Get();
        }
		
        /// <summary>
        /// Invoker Method which invokes the operation on the current context async
        /// </summary>
        /// <param name="context"> The context on which the operation is to be performed</param>
        /// <returns>Object of Type DataReferenceSet</returns>
        public Output<DataReferenceSet> InvokeAsync(IQueryContext context)
        {
            // The output holder is guaranteed to exist before the query starts, so the returned
            // Output is never null.
            if(this.PropertiesEntities == null)
            {
                this.SetPropertiesEntities(new Output<DataReferenceSet>());
            }
            // Returns without waiting, so the Output may still be empty when the caller first
            // reads it.
            context.InvokeAsync(this);
            return this.PropertiesEntities;
		}

		
        /// <summary>
        /// Invoker Method which invokes the operation on the current context sync
        /// </summary>
        /// <param name="context"> The context on which the operation is to be performed</param>
        /// <param name="progressMonitor">Setup progress monitoring</param>
        /// <returns>Object of Type DataReferenceSet</returns>
        public DataReferenceSet InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            // Ensures there is an output holder before the query runs with progress monitoring.
            if(this.PropertiesEntities == null)
            {
                this.SetPropertiesEntities(new Output<DataReferenceSet>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();;
            return this.PropertiesEntities.Get();
        }
		
        /// <summary>
        /// Invoker Method which invokes the operation on the current context async
        /// </summary>
        /// <param name="context"> The context on which the operation is to be performed</param>
        /// <param name="progressMonitor">Setup progress monitoring</param>
        /// <returns>Object of Type DataReferenceSet</returns>
        public Output<DataReferenceSet> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            // Ensures the returned Output is not null even if no output was set beforehand.
            if(this.PropertiesEntities == null)
            {
                this.SetPropertiesEntities(new Output<DataReferenceSet>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.PropertiesEntities;
        }
		#endregion

		#region ARGLIST HANDLER METHODS
		
		/// <summary>
		/// Gets the arguments as enumerable of parameter names which are specified. Can also be used to specify a set of arguments before calling execute.
		/// </summary>		
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                // Assigning here replaces the recorded names with a copy of the given sequence.
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        ///<summary>
        ///Gets the documentation for the specified param exposed from the query. 
        ///</summary>
        ///<param name="paramName">paramName cannot be null.</param>
        public static string _GetDocumentation_(string paramName)
        {
            // No parameter documentation is provided. Every name, known or not, gets null.
            return null;
        }
		
		#endregion

		/// <summary>
        /// Private arguments holder for holding specified argument's name
        /// </summary>
		private System.Collections.Generic.List<string> _arguments_
        {
            get
            {

                // The list is created on first use, so the setters can add names without it being
                // initialised first.
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
	}
	#pragma warning restore 436
}
