/*
 * Holds the controller that a browser registers with it, plus a registered flag whose property
 * reads and writes share one private lock.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Core.Utilities;

namespace Melmedex.ACT.Core.UI
{
	public class BrowserHost : ACTMarshalByRefObject, IACTBrowserHost
	{
		public IACTBrowserController Controller { get; set; }
		public bool Registered
		{
			get
			{
				lock (_lockKey)
				{
					return _registered;
				}
			}
			set
			{
				lock (_lockKey)
				{
					_registered = value;
				}
			}
		}


		/// <summary>
		/// Stores the controller first, then flags the host as registered.
		/// </summary>
		public void RegisterController(IACTBrowserController controller)
		{
			Controller = controller;
			_registered = true;
		}

		#region Members

		private readonly object _lockKey = new object();
		private bool _registered = false;

		#endregion
	}
}
