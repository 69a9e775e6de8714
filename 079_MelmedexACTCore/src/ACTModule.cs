/*
 * Creates an IronPython module for the given engine, fills in its standard globals, publishes it
 * under the given name and wraps its globals in a hosting scope. All setup happens in the
 * constructor. Every later method goes through that one scope, so a variable set from the host is
 * a module global that scripts run here can read, and a global a script defines can be read back
 * by the host.
 */
namespace Melmedex.ACT.Core
{
    using IronPython.Runtime;
    using Microsoft.Scripting.Hosting;
    using Microsoft.Scripting.Hosting.Providers;

    public class ACTModule
    {
        public string Name { get; private set; }

        public ScriptEngine Engine { get; private set; }

        public ScriptScope Scope { get; private set; }

        public ModuleContext ModuleContext { get; private set; }

        public ACTModule(ScriptEngine engine, string name)
        {
            this.Name = name;

            this.Engine = engine;

            var languageContext = HostingHelpers.GetLanguageContext(engine);
            // The cast requires an IronPython engine; any other language context throws
            // InvalidCastException here.
            var pythonContext = (PythonContext)languageContext;

            var module = new PythonModule();
            var moduleContext = new ModuleContext(module, pythonContext);

            this.ModuleContext = moduleContext;

            // The engine divides truly (1/2 gives 0.5) without a module option.
            moduleContext.Features = ModuleOptions.ShowClsMethods;
            // Binding the built-in module lets code run in this module find built-in names.
            moduleContext.Globals["__builtins__"] = pythonContext.BuiltinModuleInstance;

            // Ensure that we define the following variables in the module context
            moduleContext.Globals["__doc__"] = null;
            moduleContext.Globals["__name__"] = name;

            // share access to act classes
            moduleContext.Globals["Quantity"] = typeof(Melmedex.Core.Units.Quantity);

            // Publishing registers the module under its name, so other Python code on the same
            // engine can import it.
            pythonContext.PublishModule(name, moduleContext.Module);

            // The scope is built on the module's own global scope rather than a separate
            // dictionary, which keeps host and script views of variables identical.
            this.Scope = HostingHelpers.CreateScriptScope(engine, moduleContext.GlobalScope);
        }

        public T GetDelegate<T>(string name)
        {
            // Same lookup as GetVariable; the engine converts the Python object to T, for example
            // a function to a delegate type.
            return this.Scope.GetVariable<T>(name);
        }

        public T GetVariable<T>(string name)
        {
            return this.Scope.GetVariable<T>(name);
        }

        public void SetVariable(string name, object value)
        {
            this.Scope.SetVariable(name, value);
        }

        public object ExecuteCommand(string command)
        {
            // Run using ironpython
            var tempSource = this.Engine.CreateScriptSourceFromString(command);
            // The source is compiled again on every call and nothing is cached; compile errors are
            // thrown before any of the command runs.
            var compiled = tempSource.Compile();
            var result = compiled.Execute(this.Scope);
            return result;
        }

        public object ExecuteFile(string file)
        {
            // Run using ironpython
            var tempSource = this.Engine.CreateScriptSourceFromFile(file);
            // Like ExecuteCommand, but the script is read from a file path.
            var compiled = tempSource.Compile();
            var result = compiled.Execute(this.Scope);
            return result;
        }
    }
}
