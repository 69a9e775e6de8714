using System;
using System.Collections.Generic;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;

namespace Melmedex.CFX.Foundation.App
{
    /// <summary>
    /// Manager object that registers and produces application proxies
    /// </summary>
    class ApplicationManager
    {
        /// <summary>
        /// Builds a proxy for a registered type, applies the mode hint, binds it to the data and
        /// context, and records it as active so it can be returned or terminated later.
        /// </summary>
        public IApplicationProxy GetProxy(string appType, string modeHint, IAcquirable acquirableData, IFullContext context)
        {
            IApplicationConstructor constructor;
            // A key registered with a null constructor is treated the same as an unregistered key.
            if (!_appDictionary.TryGetValue(appType, out constructor) || constructor == null)
                throw new Exception("Application of type " + appType + " not registered with the Application Manager.");

            IApplicationProxy proxy = constructor.GetApplication();
            // The mode hint is set before data is acquired, so a proxy that rejects the hint
            // throws before it holds any data or joins the active list.
            proxy.SetModeHint(modeHint);
            proxy.AcquireData(acquirableData, context);
            // The proxy is added to the active list only after acquisition succeeds, so a failed
            // acquisition leaves nothing to return.
            _activeApps.Add(proxy);
            return proxy;
        }

        /// <summary>
        /// Only proxies handed out by GetProxy and not yet returned are accepted; a second return
        /// of the same proxy throws.
        /// </summary>
        public void ReturnProxy(IApplicationProxy proxy)
        {
            bool success = _activeApps.Remove(proxy);
            if (!success)
                throw new Exception("Proxy returned to Application Manager not found on active apps list.");

            // if upon return, the proxy has not properly released the
            // data to which it was given access, this is a sign of a bug
            // somewhere. exiting this gracefully, however, requires us to
            // step in and release the connections otherwise the application
            // monitor will think things are still downloaded, and hence not in
            // alignment with what is displayed on screen.

            if (proxy.HasAcquiredData())
                proxy.ReleaseData();
        }

        /// <summary>
        /// Adds an IApplicationConstructor to the collection of registered
        /// applications known by the ApplicationManager.
        /// </summary>
        /// <param name="appType">The application type</param>
        /// <param name="constructor">Constructor that will build the application.</param>
        public void RegisterApplication(string appType, IApplicationConstructor constructor)
        {
            // Dictionary.Add throws on a duplicate type name, so each type can be registered only
            // once.
            _appDictionary.Add(appType, constructor);
        }

        /// <summary>
        /// Terminates all known applications.
        /// </summary>
        /// <param name="saveFirst">Indicates whether or not to save state
        /// before exiting the applications.</param>
        public void TerminateAll(bool saveFirst = false)
        {
            // The loop runs over a copy because termination may return proxies and remove them
            // from the active list while it is being iterated.
            List<IApplicationProxy> appsList = new List<IApplicationProxy>(_activeApps);
            if (appsList.Count > 0)
            {
                foreach (IApplicationProxy app in appsList)
                {
                    Console.WriteLine("Terminating " + app.Name + "...");
                    if (saveFirst)
                        app.SaveAndTerminate();
                    else
                        app.Terminate();
                }

                Console.WriteLine("Done terminating active applications.");
            }

            // Terminating does not itself remove proxies; any proxy that was not returned during
            // termination stays on the list and is reported here.
            if (_activeApps.Count != 0)
                Console.WriteLine("CFX AppManager Warning: " + _activeApps.Count + " applications still on active list!");
        }

        #region private members

        private Dictionary<string, IApplicationConstructor> _appDictionary = new Dictionary<string, IApplicationConstructor>();
        private List<IApplicationProxy> _activeApps = new List<IApplicationProxy>();

        #endregion
    } // end class ApplicationManager
}
