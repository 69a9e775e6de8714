/*
 * Declares a named store of wrappers keyed by identifier and listed as weak references. It
 * supports lookup, removal, clearing, clearing of dead references and statistics.
 */
using Melmedex.Utilities.Sdk;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.Utilities
{
	public interface IWrapperDatabase
	{
		String Name { get; }

		void Statistics();
		void ClearDeadReferences();
		void Clear();
		void RemoveWrapper(Object identifier);
		T GetWrapper<T>(Object identifier, params Object[] args) where T : class;

		IEnumerable<KeyValuePair<Object, WeakReference>> GetWrappers();
	}
}
