using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalConnectionAddin
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CreateContainerForToolbarInvoker
	{
        public static string Name = "CreateContainerForToolbar";

		private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context)
        {
            var queryHelper = new CreateContainerForToolbarInvoker();
            var output = new Output<DataContainerReference>();
			queryHelper.SetCreatedContainer(output);
            context.InvokeAsync(Name, queryHelper._args);
            return output;
        }

        public static DataContainerReference InvokeAndWait(IProtectedContext context)
        {
            var queryHelper = new CreateContainerForToolbarInvoker();
            var output = new Output<DataContainerReference>();
			queryHelper.SetCreatedContainer(output);
            context.InvokeAsync(Name, queryHelper._args).Wait();
            return output.Get();
        }
		
		public static CreateContainerForToolbarInvoker Create() {
            return new CreateContainerForToolbarInvoker();
		}
		
		public CreateContainerForToolbarInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer) {
            _args["CreatedContainer"] = CreatedContainer;
			return this;
		}
    }
}
