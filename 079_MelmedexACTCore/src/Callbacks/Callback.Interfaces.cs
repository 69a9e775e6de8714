/*
 * Declares script callbacks initialised against a ScriptScope from an instance member, a callback
 * or action data model, a reflected method or a named function, with validity, global and
 * interrupt flags. IOrderedCallback adds a settable integer order.
 */
using System;
using System.Reflection;
using Microsoft.Scripting.Hosting;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.Core.Callbacks
{
	public interface ICallback
	{
		void Initialize(ScriptScope script, object instance, string memberName, ObjectOperations operations);
		void Initialize(ScriptScope script, CallbackBase dataModel, ObjectOperations operations);
		void Initialize(ScriptScope script, XmlDataModel.Action dataModel, ObjectOperations operations);
		void Initialize(ScriptScope script, object instance, MethodInfo minfo);
		void Initialize(ScriptScope scope, string functionName, string name, ObjectOperations operations);
		bool IsValid { get; }
		bool IsGlobal { get; }
		void Invalidate();
		bool CanInterrupt { get; set; }
	}

	public interface IOrderedCallback
	{
		int Order { get; set; }
	}
}
