/*
 * Hosts SpaceClaim in this process by loading its API assembly through reflection and starting a
 * hidden session without a splash screen. Start then waits for the session to connect back through
 * the remoting services and hand over its ExtAPI, which ExecuteCommand and SaveProjectAs use to
 * run script commands. Stop ends the session that Start opened.
 */
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Core.Remoting;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Principal;
using System.Reflection;
using System.IO;
using System.Threading;
using Melmedex.Utilities;
using Melmedex.ACT.Core.Application;

namespace Melmedex.ACT.Core.Products
{
    public class SpaceClaimProduct : CommandLineProduct, IProvideExtAPI
    {
        public SpaceClaimProduct() : base("SpaceClaim")
        {
            IsBatch = false;
            var services = Services.CreateServices(null, "Remote", false);
            services.ClientConnected += ServerOnClientConnected;
            string awpRoot = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
            _exe = Path.Combine(awpRoot, "scdm", "SpaceClaim.Api.V15", "SpaceClaim.Api.V15.dll");
        }

        private string _exe;
        public Guid Id { get; private set; }
        public IExtAPI ExtAPI { get; private set; }
        /// <summary>
        /// Handle service connections
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="clientConnectedEventArgs"></param>
        private void ServerOnClientConnected(object sender, ClientConnectedEventArgs clientConnectedEventArgs)
        {
            if (clientConnectedEventArgs.Name.EndsWith("_SpaceClaim") && clientConnectedEventArgs.ServiceType == typeof(IExtAPI))
            {
                // The id is the leading GUID text: a default GUID string is 36 characters, so for
                // a name like "<guid>_SpaceClaim" the first 36 characters are parsed.
                Id = Guid.Parse(clientConnectedEventArgs.Name.Substring(0, Guid.NewGuid().ToString().Length));
                ExtAPI = clientConnectedEventArgs.Service as IExtAPI;
            }
        }

        public override void Start()
        {
            Assembly asm = Assembly.LoadFile(_exe);
            Type startupOptions = asm.GetType("SpaceClaim.Api.V15.StartupOptions");
            object options = Activator.CreateInstance(startupOptions, new object[] { -1 });
            startupOptions.GetProperty("ShowApplication").SetValue(options, false);
            startupOptions.GetProperty("ShowSplashScreen").SetValue(options, false);

            _type = asm.GetType("SpaceClaim.Api.V15.Session");
            _session = _type.GetMethod("Start", new Type[] { startupOptions }).Invoke(null, new object[] { options });

            Stopwatch sw = new Stopwatch();
            sw.Start();
            // ExtAPI is set by ServerOnClientConnected when the session connects; polling every
            // 100 ms, the wait gives up after 60000 ms (one minute), stopping the session before
            // throwing.
            while(ExtAPI == null)
            {
                Thread.Sleep(100);
                if(sw.ElapsedMilliseconds > 60000)
                {
                    Stop();
                    throw new Exception("Can't start SpaceClaim.");
                }
            }
            sw.Stop();
            State = ApplicationState.Started;
        }

        public void SaveProjectAs(string filename)
        {
            // The filename goes in as a named argument, so the command text refers to it as
            // filename instead of embedding the path.
            ExecuteCommand("Window.ActiveWindow.Document.SaveAs(filename)", new Dictionary<string, object>() { { "filename", filename } });
        }

        public override void Stop()
        {
            // Needs Start to have run, as _type and _session are set there.
            _type.GetMethod("Stop").Invoke(_session, new object[] { });
        }

        Type _type;
        object _session;
        object _lockKey = new object();
        public Dictionary<string, object> ExecuteCommand(string cmd, Dictionary<string, object> args = null, string vars = null)
        {
            Dictionary<string, object> cmdResult = null;
            // Requires a connected ExtAPI; before Start completes it is null.
            cmdResult = ExtAPI.ExecuteCommand(cmd, args, vars);
            return cmdResult;
        }
    }
}
