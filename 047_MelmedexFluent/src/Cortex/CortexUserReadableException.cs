/*
 * User-readable failure exception that exposes its text through ErrorMessage. Each constructor
 * appends the message to _errorMessage, which starts empty, so ErrorMessage equals the message
 * unless a subclass adds to it.
 */
using System;
using Melmedex.Core.Commands;

namespace Melmedex.Fluent.Cortex
{
	public class CortexUserReadableException : UserReadableFailureException
	{
		#region Constructors
		public CortexUserReadableException(String message) : base(message)
		{
			this._errorMessage += message;
		}

		public CortexUserReadableException(String message, Exception inner) : base(message, inner)
		{
			this._errorMessage += message;
		}
		#endregion

		#region Properties
		public string ErrorMessage
		{
			get
			{
				return this._errorMessage;
			}
		}
		#endregion

		#region Member Data
		protected string _errorMessage = "";
		#endregion
	}
}
