/*
 * An exception that carries only a message and adds nothing beyond Exception.
 */
using System;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;

namespace Melmedex.CFX.Foundation.Utils
{
	/// <summary>
	/// Summary description for FileNamingException.
	/// </summary>
	public class FileNamingException : Exception
	{
		public FileNamingException (String msg) : base(msg)
		{
		}
	}
}
