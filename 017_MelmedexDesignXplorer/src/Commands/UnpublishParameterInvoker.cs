using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UnpublishParameterInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, Melmedex.Core.DataModel.DataReference Variable)
        { 
            var cmd = new UnpublishParameterInvoker();
            cmd.SetModel(Model);
            cmd.SetVariable(Variable);
            return context.InvokeAsync(Name, cmd._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, Melmedex.Core.DataModel.DataReference Variable)
        { 
            var cmd = new UnpublishParameterInvoker();
            cmd.SetModel(Model);
            cmd.SetVariable(Variable);
            context.InvokeAsync(Name, cmd._args).Wait();
        }

        public static UnpublishParameterInvoker Create()
        {
            return new UnpublishParameterInvoker();
        }

        public UnpublishParameterInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        { 
            _args["Model"] = Model;
            return this;
        }

        public UnpublishParameterInvoker SetVariable(Melmedex.Core.DataModel.DataReference Variable)
        { 
            _args["Variable"] = Variable;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        { 
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) 
        { 
            return context.InvokeAsync(Name, _args);
        }

        public static string Name = "UnpublishParameter";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
