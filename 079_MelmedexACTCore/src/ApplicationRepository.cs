/*
 * Keeps two process-wide, thread-safe registries: application APIs keyed by context name and
 * remote extension APIs keyed by id. It also remembers the id of the remote API registered most
 * recently. All state is static, so every instance shares the same entries; an instance only
 * serves the interface lookup. Registration uses TryAdd, so a second entry with an existing key is
 * dropped silently and the first stays.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// Provides a repository for API instances
    /// </summary>
    public class ApplicationRepository : IApplicationRepository
    {
        /// <summary>
        /// Set on every remote registration, even one whose TryAdd was rejected as a duplicate. It
        /// is never cleared on unregister.
        /// </summary>
        private static string _lastRemote;

        private static readonly ConcurrentDictionary<string, ApplicationAPI> Applications = new ConcurrentDictionary<string, ApplicationAPI>();

        private static readonly ConcurrentDictionary<string, ExtensionAPI> RemoteApplications = new ConcurrentDictionary<string, ExtensionAPI>();

        public static void RegisterApplication(ApplicationAPI application)
        {
            Applications.TryAdd(application.ContextName, application);
        }

        public static void UnregisterApplication(ApplicationAPI application)
        {
            ApplicationAPI removed;
            // Removal goes by context name only, so it removes whatever entry holds that name.
            Applications.TryRemove(application.ContextName, out removed);
        }

        public static ApplicationAPI GetApplication(string contextName)
        {
            // A single TryGetValue lookup, so a concurrent unregister yields null rather than an exception.
            ApplicationAPI application;
            if (!Applications.TryGetValue(contextName, out application))
            {
                return null;
            }
            return application;
        }

        IApplicationInterop IApplicationRepository.GetApplication(string contextName)
        {
            return GetApplication(contextName);
        }

        public static void RegisterRemoteApplication(string id, ExtensionAPI api)
        {
            RemoteApplications.TryAdd(id, api);
            _lastRemote = id;
        }

        public static void UnregisterRemoteApplication(string id)
        {
            ExtensionAPI removed;
            RemoteApplications.TryRemove(id, out removed);
        }

        public static ExtensionAPI GetRemoteApplication(string id)
        {
            ExtensionAPI api;
            // The null check matters because ConcurrentDictionary throws on a null key, and
            // _lastRemote is null until a remote registration happens.
            if (id == null || !RemoteApplications.TryGetValue(id, out api))
            {
                return null;
            }
            return api;
        }

        public static ExtensionAPI GetLastRegisteredRemoteApplication()
        {
            // If "a" then "b" are registered and "b" is then unregistered, this returns null
            // rather than "a".
            return GetRemoteApplication(_lastRemote);
        }

        public static List<string> GetRemoteApplicationIds()
        {
            // ToList takes a snapshot, so later registrations do not change the returned list.
            return RemoteApplications.Keys.ToList();
        }

        public static List<ExtensionAPI> GetRemoteApplications()
        {
            return RemoteApplications.Values.ToList();
        }
    }
}
