/*
 * Operator whose value is the result of a reflected method, invoked on the target object held by
 * its FunctionOperatorDefinition.
 */
using System.Linq;
using System.Reflection;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.Generic
{
	public class FunctionOperatorInstance : OperatorInstance
	{
		public FunctionOperatorInstance(FunctionOperatorDefinition definition, int id, string workflowName) : 
			base(definition, id, workflowName) { }

		public MethodInfo MethodInfo => (Definition as FunctionOperatorDefinition).MethodInfo;
		public object Object => (Definition as FunctionOperatorDefinition).Object;
		
		/// <summary>
		/// Always accepts the inputs; a wrong argument count or type surfaces as an exception from
		/// MethodInfo.Invoke.
		/// </summary>
		public override bool IsInputsValid()
		{
			return true;
		}
		
		public override object InternalGetValue()
		{
			// The input values are passed in order as the method arguments.
			return MethodInfo.Invoke(Object, GetInputValues().ToArray());
		}
	}
}
