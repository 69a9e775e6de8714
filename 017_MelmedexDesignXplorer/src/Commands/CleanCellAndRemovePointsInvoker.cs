using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CleanCellAndRemovePointsInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool RemoveAllPoints)
        { 
            var cmd = new CleanCellAndRemovePointsInvoker();
            cmd.SetContainer(Container);
            cmd.SetRemoveAllPoints(RemoveAllPoints);
            return context.InvokeAsync(Name, cmd._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool RemoveAllPoints)
        { 
            var cmd = new CleanCellAndRemovePointsInvoker();
            cmd.SetContainer(Container);
            cmd.SetRemoveAllPoints(RemoveAllPoints);
            context.InvokeAsync(Name, cmd._args).Wait();
        }

        public static CleanCellAndRemovePointsInvoker Create()
        {
            return new CleanCellAndRemovePointsInvoker();
        }

        public CleanCellAndRemovePointsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        { 
            _args["Container"] = Container;
            return this;
        }

        public CleanCellAndRemovePointsInvoker SetRemoveAllPoints(bool RemoveAllPoints)
        { 
            _args["RemoveAllPoints"] = RemoveAllPoints;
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

        public static string Name = "CleanCellAndRemovePoints";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
