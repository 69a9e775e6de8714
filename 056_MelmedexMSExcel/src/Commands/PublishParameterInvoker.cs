using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
namespace Melmedex.MSExcel.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PublishParameterInvoker
    {
        public static string Name = "PublishParameter";
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference File, DataReference ExcelRange, bool IsOutput)
        {
            PublishParameterInvoker inv = new PublishParameterInvoker();
            inv.SetFile(File);
            inv.SetExcelRange(ExcelRange);
            inv.SetIsOutput(IsOutput);
            Output<DataReference> Parameter = new Output<DataReference>();
            inv.SetParameter(Parameter);
            context.InvokeAsync(Name, inv._args);
            return Parameter;
        }
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference File, DataReference ExcelRange, bool IsOutput)
        {
            PublishParameterInvoker inv = new PublishParameterInvoker();
            inv.SetFile(File);
            inv.SetExcelRange(ExcelRange);
            inv.SetIsOutput(IsOutput);
            Output<DataReference> Parameter = new Output<DataReference>();
            inv.SetParameter(Parameter);
            context.InvokeAsync(Name, inv._args).Wait();
            return Parameter.Get();
        }
        public static PublishParameterInvoker Create()
        {
            return new PublishParameterInvoker();
        }
        public PublishParameterInvoker SetFile(DataReference File)
        {
            _args["File"] = File;
            return this;
        }
        public PublishParameterInvoker SetExcelRange(DataReference ExcelRange)
        {
            _args["ExcelRange"] = ExcelRange;
            return this;
        }
        public PublishParameterInvoker SetIsOutput(bool IsOutput)
        {
            _args["IsOutput"] = IsOutput;
            return this;
        }
        public PublishParameterInvoker SetParameter(Output<DataReference> Parameter)
        {
            _args["Parameter"] = Parameter;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
