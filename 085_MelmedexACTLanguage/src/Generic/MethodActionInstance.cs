/*
 * Action that invokes a reflected method on the definition's target object and stores the returned
 * value in its output.
 */
using System.Linq;
using System.Reflection;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.Generic
{
	public class MethodActionInstance : ActionInstance
	{
		public MethodActionInstance(ActionDefinition definition, int id, string workflowName) : 
			base(definition, id, workflowName) { }

		/// <summary>
		/// The constructor accepts any ActionDefinition, but this cast needs a
		/// MethodActionDefinition; any other definition yields null and access throws.
		/// </summary>
		public MethodInfo MethodInfo => (Definition as MethodActionDefinition).MethodInfo;
		public object Object => (Definition as MethodActionDefinition).Object;
		
		public override bool IsInputsValid()
		{
			return true;
		}

		protected override void InternalExecute()
		{
			// Execute action here; the method's result is the output "Return".
			SetOutputValue("Return", MethodInfo.Invoke(Object, GetInputValues().ToArray()));
		}
	}
}
