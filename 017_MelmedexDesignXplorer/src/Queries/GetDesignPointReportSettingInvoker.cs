using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Parameterized input/output class to be passed to the package scheme driver.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDesignPointReportSettingInvoker
    {
        /// <summary>
        /// Qualified name for the command. Use this key to invoke the command.
        /// </summary>
        public static string Name = "GetDesignPointReportSetting";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Executes the process driver script with the specified parameters and returns the output passed to the 
        /// driver
        /// </summary>
        static public Output<DataReference> InvokeAsync(IQueryContext context,
                 DataReference Model
        )
        {
            var invoker = new GetDesignPointReportSettingInvoker();
            invoker.SetModel(Model);
            var out_DesignPointReportSettingEntity = new Output<DataReference>();
            invoker.SetDesignPointReportSettingEntity(out_DesignPointReportSettingEntity);


            context.InvokeAsync(Name, invoker._args);
            return out_DesignPointReportSettingEntity;
        }

        static public DataReference InvokeAndWait(IQueryContext context,
                 DataReference Model
        )
        {
            var invoker = new GetDesignPointReportSettingInvoker();
            invoker.SetModel(Model);
            var out_DesignPointReportSettingEntity = new Output<DataReference>();
            invoker.SetDesignPointReportSettingEntity(out_DesignPointReportSettingEntity);


            context.InvokeAsync(Name, invoker._args).Wait();
            return out_DesignPointReportSettingEntity.Get();
        }

        /// <summary>
        /// Returns a new instance of the GetDesignPointReportSettingInvoker
        /// </summary>
        static public GetDesignPointReportSettingInvoker Create()
        {
            return new GetDesignPointReportSettingInvoker();
        }


        /// <summary>
        ///  Query for design point report setting.
        /// </summary>
        public GetDesignPointReportSettingInvoker SetModel(
            DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        /// <summary>
        /// Query for design point report setting.
        /// </summary>
        public GetDesignPointReportSettingInvoker SetDesignPointReportSettingEntity(
            Output<DataReference> DesignPointReportSettingEntity)
        {
            _args["DesignPointReportSettingEntity"] = DesignPointReportSettingEntity;
            return this;
        }

        /// <summary>
        /// Executes the process driver script and waits for the result.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Executes the process driver script and returns the result.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

    }

}
