/*
 * Lets a workflow compute a value by evaluating a Python expression string in the ScriptScope
 * given when the definition was built. Each class pairs a static GetCustomDefinition with an
 * InternalGetValue. GetCustomDefinition builds a definition in the "Generic" category with an
 * object output and an Expression input, plus Arg1 or Arg1 and Arg2 in the numbered variants.
 * InternalGetValue reads those inputs back, copies any arguments into the scope as Python
 * variables, and returns whatever the engine evaluates.
 */
using System;
using Melmedex.ACT.Language.Core;
using Microsoft.Scripting.Hosting;

namespace Melmedex.ACT.Core.Language
{
    public class PythonExpressionOperator : OperatorInstance
    {
        public static OperatorDefinition GetCustomDefinition(ScriptScope scope)
        {
            // A new definition is built on every call, so two calls with the same scope give two
            // distinct definitions.
            var def = new PythonExpressionOperatorDefinition(Repository.GetOrCreate().FindCategory("Generic"), typeof(PythonExpressionOperator), "PythonOperator", "PythonOperator.", typeof(object));
            def.Inputs.Add(new InOutDefinition("Expression", "Python expression.", typeof(string), null));
            def.Scope = scope;
            return def;
        }

        public PythonExpressionOperator(OperatorDefinition definition, int id, string workflowName)
            : base(definition, id, workflowName)
        {
        }

        public override object InternalGetValue()
        {
            var expression = (string)this.GetInputValue("Expression");
            // The cast assumes the definition came from GetCustomDefinition; any other definition
            // type throws InvalidCastException here.
            var scope = ((PythonExpressionOperatorDefinition)Definition).Scope;
            // The engine's result is returned untyped, matching the object output type declared in
            // the definition.
            return scope.Engine.Execute(expression, scope);
        }
    }

    [Serializable]
    public class PythonExpressionOperator1 : OperatorInstance
    {
        public static OperatorDefinition GetCustomDefinition(ScriptScope scope)
        {
            var def = new PythonExpressionOperatorDefinition(Repository.GetOrCreate().FindCategory("Generic"), typeof(PythonExpressionOperator1), "PythonOperator1", "PythonOperator1.", typeof(object));
            def.Inputs.Add(new InOutDefinition("Expression", "Python expression.", typeof(string), null));
            def.Inputs.Add(new InOutDefinition("Arg1", "Argument.", typeof(object), null));
            def.Scope = scope;
            return def;
        }

        public PythonExpressionOperator1(OperatorDefinition definition, int id, string workflowName)
            : base(definition, id, workflowName)
        {
        }

        public override object InternalGetValue()
        {
            var expression = (string)this.GetInputValue("Expression");
            var arg1 = this.GetInputValue("Arg1");
            var scope = ((PythonExpressionOperatorDefinition)Definition).Scope;
            // The argument is written into the shared scope itself, so the expression must name it
            // as lowercase arg1, and the variable stays set in the scope after evaluation for any
            // later code run there.
            scope.SetVariable("arg1", arg1);
            return scope.Engine.Execute(expression, scope);
        }
    }

    [Serializable]
    public class PythonExpressionOperator2 : OperatorInstance
    {
        public static OperatorDefinition GetCustomDefinition(ScriptScope scope)
        {
            var def = new PythonExpressionOperatorDefinition(Repository.GetOrCreate().FindCategory("Generic"), typeof(PythonExpressionOperator2), "PythonOperator2", "PythonOperator2.", typeof(object));
            def.Inputs.Add(new InOutDefinition("Expression", "Python expression.", typeof(string), null));
            def.Inputs.Add(new InOutDefinition("Arg1", "Argument 1.", typeof(object), null));
            def.Inputs.Add(new InOutDefinition("Arg2", "Argument 2.", typeof(object), null));
            def.Scope = scope;
            return def;
        }

        public PythonExpressionOperator2(OperatorDefinition definition, int id, string workflowName)
            : base(definition, id, workflowName)
        {
        }

        public override object InternalGetValue()
        {
            var expression = (string) this.GetInputValue("Expression");
            var arg1 = this.GetInputValue("Arg1");
            var arg2 = this.GetInputValue("Arg2");
            var scope = ((PythonExpressionOperatorDefinition)Definition).Scope;
            // Both variables are set before Execute; for example Expression "arg1 + arg2" with
            // Arg1 2 and Arg2 3 yields 5.
            scope.SetVariable("arg1", arg1);
            scope.SetVariable("arg2", arg2);
            return scope.Engine.Execute(expression, scope);
        }
    }
}
