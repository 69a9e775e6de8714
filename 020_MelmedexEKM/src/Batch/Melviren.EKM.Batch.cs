/*
 * Registers the EKM add-in with the host. A static constructor hooks assembly resolution so that
 * dependencies load from the connector's platform-specific bin folder, which is built as the
 * configured root plus EKM/EKM-Connector/bin/platform. Load sets up translations, commands,
 * preferences, an event observer and the portal connection provider, but only if that folder
 * exists. Unload shuts down all factory connections unless an environment variable asks to keep
 * them open.
 */
using System;
using System.IO;
using System.Reflection;
using Melmedex.Core.Addins;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.EKM.Commands;
using Melmedex.EKM.Models;
using Melmedex.JobManager;
using Melmedex.Utilities;
using com.melmedex.ingress.client.api;

namespace Melmedex.EKM.Batch
{
    public class Addin : AddinBase
    {
        /// <summary>
        /// A static constructor runs before any use of the type, so the resolver is in place before
        /// Load registers commands from this assembly.
        /// </summary>
        static Addin()
        {
            AppDomain.CurrentDomain.AssemblyResolve += PluginDepResolve;
        }

        private static Assembly PluginDepResolve(object sender, ResolveEventArgs args)
        {
            string name = args.Name.Split(',')[0] + ".dll";
            string path = Path.Combine(GetInstallationDirectory(), name);
            // Returns null when the file is absent, which leaves the load to other resolvers or
            // lets it fail.
            return File.Exists(path) ? Assembly.LoadFile(path) : null;
        }

        private static string GetInstallationDirectory()
        {
            string awpRoot = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
            string platform = ApplicationConfiguration.DefaultConfiguration.Platform;
            string directoryPath = Path.Combine(awpRoot, "EKM");
            directoryPath = Path.Combine(directoryPath, "EKM-Connector");
            directoryPath = Path.Combine(directoryPath, "bin");
            directoryPath = Path.Combine(directoryPath, platform);

            return directoryPath;
        }

        public override void Load(AddinLoadContext context)
        {
            // When the connector is not installed, the add-in registers nothing at all.
            if (!Directory.Exists(GetInstallationDirectory())) return;

            TranslationFile.LoadTranslation("Addins/EKM");

            context.CommandManager.RegisterAllFromAssembly(Assembly.GetAssembly(typeof(Addin)));
            context.CommandManager.RegisterSessionInitializationCommand("EKM.RunServerScript");

            RepositoryPreferenceSystem.LoadPreferences(context);
            new BatchEventObserver();

            PortalAccessRegistry.SetPortalConnectionProvider(new PortalConnectionProvider());
        }

        public override void Unload(AddinUnloadContext context)
        {
            //Prevent Closing connection after clicking SMTB Exit button
            string value = Environment.GetEnvironmentVariable("EKM_KEEP_CONNECTION_OPEN");

            // Only the exact value "1" skips shutdown; an unset variable, an empty value or any
            // other value closes the connections.
            if (!string.IsNullOrEmpty(value) && value.Equals("1")) return;

            ConnectionFactory.Shutdown();
        }
    }

    public class PortalConnectionProvider : PortalConnectionProviderBase
    {
        /// <summary>
        /// Connection names come straight from ConnectionFactory.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<string> GetConnectionNames()
        {
            return ConnectionFactory.GetConnectionNames();
        }
    }
}
