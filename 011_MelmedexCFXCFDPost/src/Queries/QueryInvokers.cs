using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFDPost.Queries
{
    #region GetCFDResultsInvoker

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCFDResultsInvoker 
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        #region QueryName
        public static string Name = "GetCFDResults";
        #endregion QueryName

                 

        #region InvokeAndWait

        // Invoker v2 static convenience method InvokeAsync
        public static Output<DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // constructor for _args 
            GetCFDResultsInvoker invoker = new GetCFDResultsInvoker();

            // Set required arguments
            invoker.SetContainer(Container);

            // Create dataentity output and pass to invoker
            Output<DataReference> _out = new Output<DataReference>();         
            invoker.SetDataEntity(_out);
            context.InvokeAsync(Name, invoker._args);
            return _out;      
        }
        // Invoker v2 static convenience method InvokeAndWait
        public static DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // constructor for _args 
            GetCFDResultsInvoker invoker = new GetCFDResultsInvoker();

            // Set required arguments
            invoker.SetContainer(Container);

            // Create dataentity output and pass to invoker
            Output<DataReference> _out = new Output<DataReference>();         
            invoker.SetDataEntity(_out);
            context.InvokeAsync(Name, invoker._args).Wait();
            return _out.Get();      
        }
        #endregion InvokeAndWait

        // Invoker v2 static method Create
        public static GetCFDResultsInvoker Create() {
            return new GetCFDResultsInvoker();
        }

          
        #region GetCFDResultsInvoker-SetMethods
        // Invoker v2 SetMethods
        public GetCFDResultsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
        public GetCFDResultsInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args[@"DataEntity"] = DataEntity;
            return this;
        }       
        #endregion GetCFDResultsInvoker-SetMethods

        #region InvokerInstanceMethods
        /// <summary>
        /// Execute Query, ignoring QueryCompletedEvent method callback.
        /// Any outputs may then be accessed directly via QueryInvoker methods
        /// </summary>
        /// <param name="context">the Framework QueryContext</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        ///// <summary>
        ///// Execute Query, ignoring QueryCompletedEvent method callback.
        ///// This method returns a CommandAsyncResult
        ///// </summary>
        ///// <param name="context">the Framework QueryContext</param>        
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        #endregion InvokerInstanceMethods

    }
    #endregion GetCFDResultsInvoker

    #region GetResultsEntityInvoker

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetResultsEntityInvoker 
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        #region QueryName
        public static string Name = "GetResultsEntity";
        #endregion QueryName

        #region InvokeAndWait

        // Invoker v2 static convenience method InvokeAsync
        public static Output<DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // constructor for _args 
            GetResultsEntityInvoker invoker = new GetResultsEntityInvoker();

            // Set required arguments
            invoker.SetContainer(Container);

            // Create dataentity output and pass to invoker
            Output<DataReference> _out = new Output<DataReference>();         
            invoker.SetDataEntity(_out);
            context.InvokeAsync(Name, invoker._args);
            return _out;      
        }
        // Invoker v2 static convenience method InvokeAndWait
        public static DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // constructor for _args 
            GetResultsEntityInvoker invoker = new GetResultsEntityInvoker();

            // Set required arguments
            invoker.SetContainer(Container);

            // Create dataentity output and pass to invoker
            Output<DataReference> _out = new Output<DataReference>();         
            invoker.SetDataEntity(_out);
            context.InvokeAsync(Name, invoker._args).Wait();
            return _out.Get();      
        }
        #endregion InvokeAndWait

        // Invoker v2 static method Create
        public static GetResultsEntityInvoker Create() {
            return new GetResultsEntityInvoker();
        }

          
        #region GetResultsEntityInvoker-SetMethods
        // Invoker v2 SetMethods
        public GetResultsEntityInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
        public GetResultsEntityInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args[@"DataEntity"] = DataEntity;
            return this;
        }       
        #endregion GetResultsEntityInvoker-SetMethods

        #region InvokerInstanceMethods
        /// <summary>
        /// Execute Query, ignoring QueryCompletedEvent method callback.
        /// Any outputs may then be accessed directly via QueryInvoker methods
        /// </summary>
        /// <param name="context">the Framework QueryContext</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        ///// <summary>
        ///// Execute Query, ignoring QueryCompletedEvent method callback.
        ///// This method returns a CommandAsyncResult
        ///// </summary>
        ///// <param name="context">the Framework QueryContext</param>        
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        #endregion InvokerInstanceMethods

    }
    #endregion GetResultsEntityInvoker
}
