/*
 * Starts a Workbench server on a port taken from a range held in an environment variable, and
 * saves the returned connection string to connection.txt. Execute reads the range and passes it to
 * InvokeStartWorkbenchServerCommand, which splits it on '-' and runs StartServerCommand with
 * minimum and maximum port bounds, waiting for its result. A second static helper finds
 * workbench_server_utils.py under the AWP root and runs it through the scripting engine;
 * RunServerScriptCommand reaches the script only through this helper.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Scripting;
using Melmedex.Utilities;
using Melmedex.WorkbenchServer.Commands;

namespace Melmedex.EKM.Commands
{
    [CommandAttribute("InitWorkbenchServer")]
    [UIHiddenAttribute(true)]
    public class InitWorkbenchServerCommand : ICommand
	{
        /// <summary>
        /// Starts Workbench server and writes connection string in working
        /// directory. This connection string is used to set up socket 
        /// connection with Workbench and control it from EKM.
        /// </summary>
        /// <param name="context">The context for invoking commands.</param>
		public void Execute(IFullContext context)
		{
            string workbenchServerPortRange = Environment.GetEnvironmentVariable("workbenchServerPortRange");
            if (string.IsNullOrEmpty(workbenchServerPortRange))
            {
                throw new Exception(Message.Format("Blank Workbench server port range"));
            }

            string connection = InvokeStartWorkbenchServerCommand(context, workbenchServerPortRange);
            // An empty connection string is treated as a failed start, so no file is written in
            // that case.
            if (connection.Equals(""))
            {
                throw new Exception(Message.Format("Failed to start Workbench server"));
            }

            // The path is relative, so the file lands in the process's current working directory,
            // and StreamWriter replaces any earlier file there.
            using (StreamWriter sw = new StreamWriter("connection.txt"))
            {
                sw.Write(connection);
            }            
		}

		internal static string InvokeStartWorkbenchServerCommand(IFullContext context, string portRange)
		{
            try
			{
                // For "5000-5100" the split gives portMin 5000 and portMax 5100; a value with no
                // '-' or with non-numeric parts throws here.
                string[] portMinMax = portRange.Split(new Char [] {'-'});
                int portMin = Convert.ToInt32(portMinMax[0]);
                int portMax = Convert.ToInt32(portMinMax[1]);

                StartServerCommand startServer = new StartServerCommand();
                startServer.SetHost("__GetHostName");
                startServer.SetPort(0);
                startServer.SetPortMin(portMin);
                startServer.SetPortMax(portMax);
                return startServer.InvokeAndWait(context);
			}
			catch (Exception)
			{
                // The catch covers the whole try block, so an exception from InvokeAndWait is also
                // reported with this format message.
                throw new Exception(Message.Format("Incorrect format of Workbench server port range"));
			}
		}

		internal static void RunWorkbenchServerUtilsScript(IFullContext context)
		{
			string awpRoot = Environment.GetEnvironmentVariable(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName);
			if (awpRoot == null)
			{
				throw new Exception(Message.Format("Environment variable AWP_ROOT{0} not found", ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString));
			}
			// Builds the path AWP root, Addins, EKM, Scripts, workbench_server_utils.py one
			// segment at a time.
			string workbenchServerUtilsPyFile = Path.Combine(awpRoot, "Addins");
			workbenchServerUtilsPyFile = Path.Combine(workbenchServerUtilsPyFile, "EKM");
            workbenchServerUtilsPyFile = Path.Combine(workbenchServerUtilsPyFile, "Scripts");
			workbenchServerUtilsPyFile = Path.Combine(workbenchServerUtilsPyFile, "workbench_server_utils.py");
			if (!File.Exists(workbenchServerUtilsPyFile))
			{
				throw new Exception(Message.Format("Workbench server utils file not found"));
			}

			// Execute the PY server utils file.
			IScriptingEngine scriptingEngine = ScriptingEngineFactory.GetScriptingEngine();
			scriptingEngine.ExecuteFile(workbenchServerUtilsPyFile, context);
		}
	};
};
