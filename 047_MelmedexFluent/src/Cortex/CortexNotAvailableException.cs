/*
 * Derives straight from Exception, with the three usual constructors, which only forward message
 * and inner exception to the base.
 */
using System;

namespace Melmedex.Fluent.Cortex
{
	public class CortexNotAvailableException : Exception
	{
		#region Constructors
		public CortexNotAvailableException() 
		{ 
		}
		public CortexNotAvailableException(string message) : base(message)
		{ 
		}
		public CortexNotAvailableException(string message, Exception innerException) : base(message, innerException)
		{ 
		}
		#endregion
	}
}
