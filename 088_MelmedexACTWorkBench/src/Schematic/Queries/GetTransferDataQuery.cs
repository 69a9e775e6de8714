using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    /// <summary>
	/// This query obtains the ACT task's transfer data object.
	/// </summary>
    [Query("GetTransferData", Namespace = "ACT")]
    public class GetTransferDataQuery : IQuery
    {
    	/// <summary>
		/// The task container's reference
		/// </summary>
    	[Parameter]
    	public DataContainerReference Container = null;
    	
    	/// <summary>
		/// The Transfer Data object.
		/// </summary>
    	[Parameter(IsReturnValue = true)]
    	public Output<DataReference> TransferData = null;
				
    	#region SupportMethods
    	
    	/// <summary>
		/// Documents the specified parameter name.
		/// </summary>
    	/// <param name="paramName">Name of the parameter.</param>  
    	/// <returns></returns>
    	public static string _GetDocumentation_(string paramName)
        {
            // An empty name asks for the summary of the query itself, and each known parameter
            // name returns its own text. A null name would throw on Length, so callers pass an
            // empty string for the summary.
            if (paramName.Length == 0)
                return "<summary>\r\n  This query obtains the ACT task's transfer data object.\r\n </summary>";
            else if (paramName == "Container")
                return "The task container's reference";
            else if (paramName == "TransferData")
                return "The Transfer Data object.";
            
            // Any name that is not a parameter of this query gets null, which means it has no
            // documentation.
            return null;
        }
        
        /// <summary>
		/// Flag showing if ArgList arguments were processed.
		/// </summary>
        public bool _IsArgListProcessed_ = false;
        
        /// <summary>
	    /// List of all arguments specified for this query.
	    /// </summary>
	    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification="Property not suitable due to the large execution time.")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                // This can return null when no setter has run yet, because only the private
                // accessor below creates the list.
                return _argumentsList_;
            }
            set
            {
                // The incoming sequence is copied into a new list, so later changes to the
                // caller's sequence are not seen here. A null value throws from the List
                // constructor.
                _argumentsList_ = new List<string>(value);
            }
        }
        
        private List<string> _arguments_
        {
            get
            {
                // The list is created lazily, so the first Set call on a fresh instance has
                // somewhere to record its name.
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                
                return _argumentsList_;
            }
        }

        /// <summary>
        /// This stays null until an argument is recorded or the list is assigned, so the public
        /// getter can report that no argument was specified.
        /// </summary>
        private List<string> _argumentsList_ = null;
        
        #endregion
        
        #region Invoke/Execute suites
        
        /// <summary>
		/// Invokes the query asynchronously.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="container">The task container's reference</param>
		/// <returns></returns>
	    public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference container)
	    {
            // Every static helper builds a fresh instance through the setters rather than the
            // fields, so each parameter name lands in the specified-argument list.
            var command = new GetTransferDataQuery();
            command.SetContainer(container);
            
            Output<DataReference> result = new Output<DataReference>();
            // The Output is attached before invocation because Execute writes into it. It is
            // returned to the caller, who reads it once the query has run.
            command.SetTransferData(result);
            
            // The returned Output may still be unfilled when this returns, because the invocation
            // is not awaited.
            context.InvokeAsync(command);
            
            return result;
        }
        
        /// <summary>
		/// Invokes and waits for execution of the query asynchronously.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="container">The task container's reference</param>
		/// <returns></returns>
	    public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference container)
	    {
            var command = new GetTransferDataQuery();
            command.SetContainer(container);
            
            Output<DataReference> result = new Output<DataReference>();
            command.SetTransferData(result);
            
            var config = new InvokeConfiguration();
            // WillBeWaitedFor tells the context that the caller blocks on the returned task, and
            // then Wait is called on it.
            config.WillBeWaitedFor = true;
            
            // Any failure inside Execute comes back through Wait rather than through the returned
            // value.
            context.InvokeAsync(config, command).Wait();
            
            // The result is null when the container holds no GeneralTransfer reference.
            return result.Get();
        }
        
        /// <summary>
		/// Invokes the query asynchronously.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="progressMonitor">The progress monitor to display the progress of the query execution.</param>
		/// <param name="container">The task container's reference</param>
		/// <returns></returns>
	    public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference container)
	    {
            var command = new GetTransferDataQuery();
            command.SetContainer(container);
            
            Output<DataReference> result = new Output<DataReference>();
            command.SetTransferData(result);
            
            context.InvokeAsync(progressMonitor, command);
            
            return result;
        }
        
        /// <summary>
		/// Invokes and waits for execution of the query asynchronously.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="progressMonitor">The progress monitor to display the progress of the query execution.</param>
		/// <param name="container">The task container's reference</param>
		/// <returns></returns>
	    public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference container)
	    {
            var command = new GetTransferDataQuery();
            command.SetContainer(container);
            
            Output<DataReference> result = new Output<DataReference>();
            command.SetTransferData(result);
            
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            // The progress monitor travels inside the configuration here, because this overload
            // waits through the config-based InvokeAsync.
            config.ProgressMonitor = progressMonitor;
            
            context.InvokeAsync(config, command).Wait();
            
            return result.Get();
        }
        
        /// <summary>
		/// Invokes the query asynchronously.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="invokeConfiguration">The invoke configuration.</param>
		/// <param name="container">The task container's reference</param>
		/// <returns></returns>
	    public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference container)
	    {
            var command = new GetTransferDataQuery();
            command.SetContainer(container);
            
            Output<DataReference> result = new Output<DataReference>();
            command.SetTransferData(result);
            
            context.InvokeAsync(invokeConfiguration, command);
            
            return result;
        }
        
        /// <summary>
		/// Invokes and waits for execution of the query asynchronously.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="invokeConfiguration">The invoke configuration.</param>
		/// <param name="container">The task container's reference</param>
		/// <returns></returns>
	    public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference container)
	    {
            var command = new GetTransferDataQuery();
            command.SetContainer(container);
            
            Output<DataReference> result = new Output<DataReference>();
            command.SetTransferData(result);
            
            // The caller's configuration is cloned so that setting WillBeWaitedFor does not change
            // an object the caller may reuse.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            
            context.InvokeAsync(invokeConfiguration, command).Wait();
            
            return result.Get();
        }
        
        /// <summary>
		/// Invokes the query asynchronously in current query context.
		/// </summary>
		/// <param name="container">The task container's reference</param>
		/// <returns></returns>
	    public static Output<DataReference> InvokeAsync(DataContainerReference container)
	    {
            var command = new GetTransferDataQuery();
            command.SetContainer(container);
            
            Output<DataReference> result = new Output<DataReference>();
            command.SetTransferData(result);
            
            // Uses the ambient query context. This requires a current context to exist when it is
            // called.
            CurrentContext.AsQueryContext.InvokeAsync(command);
            
            return result;
        }
        
        /// <summary>
		/// Invokes and waits for execution of the query asynchronously in current query context.
		/// </summary>
		/// <param name="container">The task container's reference</param>
		/// <returns></returns>
	    public static DataReference InvokeAndWait(DataContainerReference container)
	    {
            var command = new GetTransferDataQuery();
            command.SetContainer(container);
            
            Output<DataReference> result = new Output<DataReference>();
            command.SetTransferData(result);
            
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            
            CurrentContext.AsQueryContext.InvokeAsync(config, command).Wait();
            
            return result.Get();
        }
        
        /// <summary>
		/// Invokes the query asynchronously in current query context.
		/// </summary>
		/// <param name="invokeConfiguration">The invoke configuration.</param>
		/// <param name="container">The task container's reference</param>
		/// <returns></returns>
	    public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference container)
	    {
            var command = new GetTransferDataQuery();
            command.SetContainer(container);
            
            Output<DataReference> result = new Output<DataReference>();
            command.SetTransferData(result);
            
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
            
            return result;
        }
        
        /// <summary>
		/// Invokes and waits for execution of the query asynchronously in current query context.
		/// </summary>
		/// <param name="invokeConfiguration">The invoke configuration.</param>
		/// <param name="container">The task container's reference</param>
		/// <returns></returns>
	    public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference container)
	    {
            var command = new GetTransferDataQuery();
            command.SetContainer(container);
            
            Output<DataReference> result = new Output<DataReference>();
            command.SetTransferData(result);
            
            // The configuration is cloned for the same reason as above, so the caller's instance
            // is left untouched.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
            
            return result.Get();
        }
        
        #endregion
		
		#region Generic query suites
		
        /// <summary>
		/// Initializes a new instance of the <see cref="GetTransferDataQuery" /> class.
		/// </summary>
        public GetTransferDataQuery()
        {
        }

        /// <summary>
		/// Creates a query instance with the specified arguments.
		/// </summary>
		/// <param name="container">The task container's reference</param>
		/// <returns></returns>
	    public static GetTransferDataQuery Create(DataContainerReference container)
	    {
            var result = new GetTransferDataQuery();
            result.SetContainer(container);
            
            Output<DataReference> transferData = new Output<DataReference>();
            // Create with arguments also attaches an empty Output, so Execute can set it without a
            // null check.
            result.SetTransferData(transferData);
            
            return result;
        }
        
        /// <summary>
		/// Creates a query instance.
		/// </summary>
		/// <returns></returns>
	    public static GetTransferDataQuery Create()
	    {
            // The bare instance has no Output. The instance Invoke methods attach one when it is
            // null, but calling Execute directly would throw on TransferData.Set.
            return new GetTransferDataQuery();
        }
        
        /// <summary>
		/// Executes the query.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns></returns>
	    public void Execute(IQueryContext context)
	    {
            DataReference transferData = null;

            // The container is read under its read lock, and the lock is released before the
            // Output is written.
            using (context.ContainerReadLock(Container))
            {
                // When several GeneralTransfer references exist, only the first in the returned
                // order is used.
                var drList =  context.Project.GetDataReferencesByType(Container, "GeneralTransfer");
                if (drList.Count>0)
                    transferData = drList[0];
            }

            // Null is written when none was found, so callers must handle a null reference.
            TransferData.Set(transferData);
	    }
    
        /// <summary>
		/// Specify the 'Container' value.
		/// </summary>
		/// <param name="new_Container">The task container's reference</param> 
		/// <returns> The GetTransferDataQuery class instance.</returns>
		public GetTransferDataQuery SetContainer (DataContainerReference new_Container)
	    {
		    this.Container = new_Container;
		    // Each call appends the name again, so calling a setter twice lists the argument
		    // twice.
		    _arguments_.Add("Container");
		    
		    return this;
		}
		
		/// <summary>
		/// Specify the 'TransferData' value.
		/// </summary>
		/// <param name="new_TransferData">The Transfer Data object.</param> 
		/// <returns> The GetTransferDataQuery class instance.</returns>
		public GetTransferDataQuery SetTransferData (Output<DataReference> new_TransferData)
	    {
		    this.TransferData = new_TransferData;
		    _arguments_.Add("TransferData");
		    
		    return this;
		}
	
		/// <summary>
		/// Executes this query in the given query context and returns the query result.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <returns> Transfer Data object.</returns>
		public DataReference InvokeAndWait (IQueryContext context)
	    {
	    	// An Output is created lazily for instances built with the bare Create, so Get below
	    	// never meets a null.
	    	if (TransferData == null)
	    		SetTransferData(new Output<DataReference>());
		    
		    // The wait here uses no configuration with WillBeWaitedFor set, unlike the static
		    // InvokeAndWait overloads.
		    context.InvokeAsync(this).Wait();
		    return TransferData.Get();
	    }
	
		/// <summary>
		/// Executes this query asynchronously in the given query context and returns the query output.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <returns> Transfer Data object.</returns>
		public Output<DataReference> InvokeAsync (IQueryContext context)
	    {
	    	if (TransferData == null)
	    		SetTransferData(new Output<DataReference>());
		    
		    context.InvokeAsync(this);
		    return TransferData;
	    }
	    
		/// <summary>
		/// Executes this query in the given query context and returns the query result.
		/// </summary>
		/// <param name="progressMonitor">The progress monitor to display the progress of the query execution.</param>
		/// <param name="context">The query context.</param>
		/// <returns> Transfer Data object.</returns>
		public DataReference InvokeAndWait (IProgressMonitor progressMonitor, IQueryContext context)
	    {
	    	if (TransferData == null)
	    		SetTransferData(new Output<DataReference>());
		    
		    context.InvokeAsync(progressMonitor,this).Wait();
		    return TransferData.Get();
	    }
	
		/// <summary>
		/// Executes this query asynchronously in the given query context and returns the query output.
		/// </summary>
		/// <param name="progressMonitor">The progress monitor to display the progress of the query execution.</param>
		/// <param name="context">The query context.</param>
		/// <returns> Transfer Data object.</returns>
		public Output<DataReference> InvokeAsync (IProgressMonitor progressMonitor, IQueryContext context)
	    {
	    	if (TransferData == null)
	    		SetTransferData(new Output<DataReference>());
		    
		    context.InvokeAsync(progressMonitor, this);
		    return TransferData;
	    }
	
        #endregion
	}
}
