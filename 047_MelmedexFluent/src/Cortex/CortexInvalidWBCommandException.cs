/*
 * Exception for a command name from FLUENT that the workbench does not recognise. Each constructor
 * passes the prefixed text to CortexCommException and also stores prefix plus name in the
 * inherited _errorMessage field.
 */
using System;
using System.Linq;
using Melmedex.Core.Commands;

namespace Melmedex.Fluent.Cortex
{
	public class CortexInvalidWBCommandException : CortexCommException
	{
		#region Constructors
		public CortexInvalidWBCommandException() : base("Workbench Error : Unknown Command from FLUENT : Uknown")
		{
			this._errorMessage = baseMessage + "Unknwon";
		}

		/// <summary>
		/// A null commandName gives just the prefix, because C# string concatenation treats null as
		/// empty.
		/// </summary>
		public CortexInvalidWBCommandException(string commandName) : base("Workbench Error : Unknown Command from FLUENT : " + commandName)
		{
			this._errorMessage = baseMessage + commandName;
		}

		public CortexInvalidWBCommandException(string commandName, Exception inner) : base("Workbench Error : Unknown Command from FLUENT : " + commandName, inner)
		{
			this._errorMessage = baseMessage + commandName;
		}
		#endregion
		
	#region Properties
		#endregion

	#region Member Data
		/// <summary>
		/// The base constructor calls repeat this prefix as literals, so changing it here alone
		/// leaves the base message unchanged.
		/// </summary>
		private const string baseMessage = "Workbench Error : Unknown Command from FLUENT : ";
		#endregion
	}
}
