using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Auto-generated class that provides easy access to the AddExpertSettingsProperty command invocation.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddExpertSettingsPropertyInvoker
    {
        public static string Name = "AddExpertSettingsProperty";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference ExpertSettings, string Property)
        {
            AddExpertSettingsPropertyInvoker invoker = new AddExpertSettingsPropertyInvoker();
            invoker.SetExpertSettings(ExpertSettings);
            invoker.SetProperty(Property);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference ExpertSettings, string Property)
        {
            AddExpertSettingsPropertyInvoker invoker = new AddExpertSettingsPropertyInvoker();
            invoker.SetExpertSettings(ExpertSettings);
            invoker.SetProperty(Property);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static AddExpertSettingsPropertyInvoker Create() { return new AddExpertSettingsPropertyInvoker(); }

        public AddExpertSettingsPropertyInvoker SetExpertSettings(DataReference ExpertSettings)
        {
            this._args["ExpertSettings"] = ExpertSettings;
            return this;
        }
        public AddExpertSettingsPropertyInvoker SetProperty(string Property)
        {
            this._args["Property"] = Property;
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
