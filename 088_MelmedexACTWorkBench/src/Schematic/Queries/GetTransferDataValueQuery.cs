using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    /// <summary>
	/// This query obtains the value for the given transfer data key item.
	/// </summary>
    [Query("GetTransferDataValue", Namespace = "ACT")]
    public class GetTransferDataValueQuery : IQuery
    {
    	/// <summary>
		/// The transfer data reference
		/// </summary>
    	[Parameter]
    	public DataReference TransferData = null;
    	
    	/// <summary>
		/// The key.
		/// </summary>
    	[Parameter]
    	public string Key = null;
    	
    	/// <summary>
		/// The value
		/// </summary>
    	[Parameter(IsReturnValue = true)]
    	public Output<object> Value = null;
				
    	#region SupportMethods
    	
    	/// <summary>
		/// Documents the specified parameter name.
		/// </summary>
    	/// <param name="paramName">Name of the parameter.</param>  
    	/// <returns></returns>
    	public static string _GetDocumentation_(string paramName)
        {
            // An empty name returns the query summary. Known parameter names return their text,
            // and anything else returns null.
            if (paramName.Length == 0)
                return "<summary>\r\n  This query obtains the value for the given transfer data key item.\r\n </summary>";
            else if (paramName == "TransferData")
                return "The transfer data reference";
            else if (paramName == "Key")
                return "The key.";
            else if (paramName == "Value")
                return "The value";
            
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
                // This is null until a setter or the assigning setter has run.
                return _argumentsList_;
            }
            set
            {
                // The assigned sequence is copied into a new list, and a null sequence throws.
                _argumentsList_ = new List<string>(value);
            }
        }
        
        private List<string> _arguments_
        {
            get
            {
                // The list is created on first use, so the setters can always append to it.
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                
                return _argumentsList_;
            }
        }

        private List<string> _argumentsList_ = null;
        
        #endregion
        
        #region Invoke/Execute suites
        
        /// <summary>
		/// Invokes the query asynchronously.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="transferData">The transfer data reference</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
	    public static Output<object> InvokeAsync(IQueryContext context, DataReference transferData, System.String key)
	    {
            // The transfer data and key are both set through the setters, so each is recorded as a
            // specified argument before invocation.
            var command = new GetTransferDataValueQuery();
            command.SetTransferData(transferData);
            command.SetKey(key);
            
            Output<object> result = new Output<object>();
            // Execute fills this Output. The async overloads return it before it is guaranteed to
            // be set.
            command.SetValue(result);
            
            context.InvokeAsync(command);
            
            return result;
        }
        
        /// <summary>
		/// Invokes and waits for execution of the query asynchronously.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="transferData">The transfer data reference</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
	    public static object InvokeAndWait(IQueryContext context, DataReference transferData, System.String key)
	    {
            var command = new GetTransferDataValueQuery();
            command.SetTransferData(transferData);
            command.SetKey(key);
            
            Output<object> result = new Output<object>();
            command.SetValue(result);
            
            var config = new InvokeConfiguration();
            // The context is told the task will be waited on, and then it is blocked on with Wait.
            config.WillBeWaitedFor = true;
            
            context.InvokeAsync(config, command).Wait();
            
            // The raw stored object comes back, and the caller must cast it to the type stored
            // under the key.
            return result.Get();
        }
        
        /// <summary>
		/// Invokes the query asynchronously.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="progressMonitor">The progress monitor to display the progress of the query execution.</param>
		/// <param name="transferData">The transfer data reference</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
	    public static Output<object> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference transferData, System.String key)
	    {
            var command = new GetTransferDataValueQuery();
            command.SetTransferData(transferData);
            command.SetKey(key);
            
            Output<object> result = new Output<object>();
            command.SetValue(result);
            
            context.InvokeAsync(progressMonitor, command);
            
            return result;
        }
        
        /// <summary>
		/// Invokes and waits for execution of the query asynchronously.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="progressMonitor">The progress monitor to display the progress of the query execution.</param>
		/// <param name="transferData">The transfer data reference</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
	    public static object InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference transferData, System.String key)
	    {
            var command = new GetTransferDataValueQuery();
            command.SetTransferData(transferData);
            command.SetKey(key);
            
            Output<object> result = new Output<object>();
            command.SetValue(result);
            
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            // The monitor is passed inside the configuration, because the waiting path uses the
            // config overload.
            config.ProgressMonitor = progressMonitor;
            
            context.InvokeAsync(config, command).Wait();
            
            return result.Get();
        }
        
        /// <summary>
		/// Invokes the query asynchronously.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="invokeConfiguration">The invoke configuration.</param>
		/// <param name="transferData">The transfer data reference</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
	    public static Output<object> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference transferData, System.String key)
	    {
            var command = new GetTransferDataValueQuery();
            command.SetTransferData(transferData);
            command.SetKey(key);
            
            Output<object> result = new Output<object>();
            command.SetValue(result);
            
            context.InvokeAsync(invokeConfiguration, command);
            
            return result;
        }
        
        /// <summary>
		/// Invokes and waits for execution of the query asynchronously.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="invokeConfiguration">The invoke configuration.</param>
		/// <param name="transferData">The transfer data reference</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
	    public static object InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference transferData, System.String key)
	    {
            var command = new GetTransferDataValueQuery();
            command.SetTransferData(transferData);
            command.SetKey(key);
            
            Output<object> result = new Output<object>();
            command.SetValue(result);
            
            // The configuration is cloned so the caller's object keeps its own WillBeWaitedFor
            // value.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            
            context.InvokeAsync(invokeConfiguration, command).Wait();
            
            return result.Get();
        }
        
        /// <summary>
		/// Invokes the query asynchronously in current query context.
		/// </summary>
		/// <param name="transferData">The transfer data reference</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
	    public static Output<object> InvokeAsync(DataReference transferData, System.String key)
	    {
            var command = new GetTransferDataValueQuery();
            command.SetTransferData(transferData);
            command.SetKey(key);
            
            Output<object> result = new Output<object>();
            command.SetValue(result);
            
            // This relies on an ambient query context being current on this call.
            CurrentContext.AsQueryContext.InvokeAsync(command);
            
            return result;
        }
        
        /// <summary>
		/// Invokes and waits for execution of the query asynchronously in current query context.
		/// </summary>
		/// <param name="transferData">The transfer data reference</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
	    public static object InvokeAndWait(DataReference transferData, System.String key)
	    {
            var command = new GetTransferDataValueQuery();
            command.SetTransferData(transferData);
            command.SetKey(key);
            
            Output<object> result = new Output<object>();
            command.SetValue(result);
            
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            
            CurrentContext.AsQueryContext.InvokeAsync(config, command).Wait();
            
            return result.Get();
        }
        
        /// <summary>
		/// Invokes the query asynchronously in current query context.
		/// </summary>
		/// <param name="invokeConfiguration">The invoke configuration.</param>
		/// <param name="transferData">The transfer data reference</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
	    public static Output<object> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference transferData, System.String key)
	    {
            var command = new GetTransferDataValueQuery();
            command.SetTransferData(transferData);
            command.SetKey(key);
            
            Output<object> result = new Output<object>();
            command.SetValue(result);
            
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
            
            return result;
        }
        
        /// <summary>
		/// Invokes and waits for execution of the query asynchronously in current query context.
		/// </summary>
		/// <param name="invokeConfiguration">The invoke configuration.</param>
		/// <param name="transferData">The transfer data reference</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
	    public static object InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference transferData, System.String key)
	    {
            var command = new GetTransferDataValueQuery();
            command.SetTransferData(transferData);
            command.SetKey(key);
            
            Output<object> result = new Output<object>();
            command.SetValue(result);
            
            // The configuration is cloned before being changed, as in the other waiting overloads.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
            
            return result.Get();
        }
        
        #endregion
		
		#region Generic query suites
		
        /// <summary>
		/// Initializes a new instance of the <see cref="GetTransferDataValueQuery" /> class.
		/// </summary>
        public GetTransferDataValueQuery()
        {
        }

        /// <summary>
		/// Creates a query instance with the specified arguments.
		/// </summary>
		/// <param name="transferData">The transfer data reference</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
	    public static GetTransferDataValueQuery Create(DataReference transferData, System.String key)
	    {
            var result = new GetTransferDataValueQuery();
            result.SetTransferData(transferData);
            result.SetKey(key);
            
            Output<object> value = new Output<object>();
            // An Output is attached up front so Execute can write the result.
            result.SetValue(value);
            
            return result;
        }
        
        /// <summary>
		/// Creates a query instance.
		/// </summary>
		/// <returns></returns>
	    public static GetTransferDataValueQuery Create()
	    {
            // Without Value set, only the instance Invoke methods supply an Output, so Execute
            // called directly would fail.
            return new GetTransferDataValueQuery();
        }
        
        /// <summary>
		/// Executes the query.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns></returns>
	    public void Execute(IQueryContext context)
	    {
            Dictionary<string, object> values = null;
            object value = null;

            // A null TransferData, for example the null result of GetTransferData, throws here
            // before any lock is taken.
            using (context.ContainerReadLock(TransferData.Container))
            {
                // The property must hold a Dictionary of string to object. Any other type makes
                // this cast throw.
                values = (Dictionary<string, object>)context.Project.GetProperty(TransferData, "TransferData");
            }

            // The lookup runs after the lock is released. A key that is missing throws
            // KeyNotFoundException, and a null Key throws ArgumentNullException. There is no
            // default value.
            value = values[Key];

            Value.Set(value);
	    }
    
        /// <summary>
		/// Specify the 'TransferData' value.
		/// </summary>
		/// <param name="new_TransferData">The transfer data reference</param> 
		/// <returns> The GetTransferDataValueQuery class instance.</returns>
		public GetTransferDataValueQuery SetTransferData (DataReference new_TransferData)
	    {
		    this.TransferData = new_TransferData;
		    // Names are appended on every call, so repeated setting produces duplicate entries.
		    _arguments_.Add("TransferData");
		    
		    return this;
		}
		
		/// <summary>
		/// Specify the 'Key' value.
		/// </summary>
		/// <param name="new_Key">The key.</param> 
		/// <returns> The GetTransferDataValueQuery class instance.</returns>
		public GetTransferDataValueQuery SetKey (string new_Key)
	    {
		    this.Key = new_Key;
		    _arguments_.Add("Key");
		    
		    return this;
		}
		
		/// <summary>
		/// Specify the 'Value' value.
		/// </summary>
		/// <param name="new_Value">The value</param> 
		/// <returns> The GetTransferDataValueQuery class instance.</returns>
		public GetTransferDataValueQuery SetValue (Output<object> new_Value)
	    {
		    this.Value = new_Value;
		    _arguments_.Add("Value");
		    
		    return this;
		}
	
		/// <summary>
		/// Executes this query in the given query context and returns the query result.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <returns> The value</returns>
		public object InvokeAndWait (IQueryContext context)
	    {
	    	// An Output is created lazily when Value was never set, so Get below is safe from a
	    	// null reference.
	    	if (Value == null)
	    		SetValue(new Output<object>());
		    
		    // Failures from Execute, such as a missing key, come back through Wait.
		    context.InvokeAsync(this).Wait();
		    return Value.Get();
	    }
	
		/// <summary>
		/// Executes this query asynchronously in the given query context and returns the query output.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <returns> The value</returns>
		public Output<object> InvokeAsync (IQueryContext context)
	    {
	    	if (Value == null)
	    		SetValue(new Output<object>());
		    
		    context.InvokeAsync(this);
		    return Value;
	    }
	    
		/// <summary>
		/// Executes this query in the given query context and returns the query result.
		/// </summary>
		/// <param name="progressMonitor">The progress monitor to display the progress of the query execution.</param>
		/// <param name="context">The query context.</param>
		/// <returns> The value</returns>
		public object InvokeAndWait (IProgressMonitor progressMonitor, IQueryContext context)
	    {
	    	if (Value == null)
	    		SetValue(new Output<object>());
		    
		    context.InvokeAsync(progressMonitor,this).Wait();
		    return Value.Get();
	    }
	
		/// <summary>
		/// Executes this query asynchronously in the given query context and returns the query output.
		/// </summary>
		/// <param name="progressMonitor">The progress monitor to display the progress of the query execution.</param>
		/// <param name="context">The query context.</param>
		/// <returns> The value</returns>
		public Output<object> InvokeAsync (IProgressMonitor progressMonitor, IQueryContext context)
	    {
	    	if (Value == null)
	    		SetValue(new Output<object>());
		    
		    context.InvokeAsync(progressMonitor, this);
		    return Value;
	    }
	
        #endregion
	}
}
