/*
 * Interprets one text message from the connected meshing program and acts on the container of the
 * data reference given at construction. The first token, split on spaces outside quotes, selects
 * the action. Parameter messages create, read or delete project parameters; refresh and update
 * messages drive IC.Refresh; wb_save saves the project and sends directories back. Replies go back
 * through IC.SendCommand, and every call uses Addin.commandContext. Addin.UpToDate is set true
 * only within wb_save and reset to false at the end of every message that passes the
 * empty-first-token check.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.ProjectSchematic.Queries;


namespace Melmedex.ICEMCFD
{
    internal class MeshEventHandler
    {
        /// <summary>
        /// Only its Container is used, so every message acts on that one container.
        /// </summary>
        private DataReference meshReference;

        public MeshEventHandler(DataReference dataref)
        {
            meshReference = dataref;
        }

        public void ProcessMessage(string message)
        {

            // Context we use to invoke the command which do not effect project status
            var context = Addin.commandContext;

            // For example, wb_parameter_input "P 1" 2.5 splits into wb_parameter_input, P 1 and
            // 2.5, because the space inside the quotes follows an odd number of quotes.
            string[] arguments = GetArguments(message);

            DataContainerReference container = meshReference.Container;

            var ic = new IC();

            // An empty message splits into one empty part and returns here, leaving Addin.UpToDate
            // unchanged.
            if (String.IsNullOrEmpty(arguments[0]))
                return;
            int length = arguments.Length;

            // wb_save passes this check and also the next one, so the signal is sent before the
            // save steps.
            if (arguments[0] == "wb_status" || arguments[0] == "wb_save")
            {
                // GetIntParameter reads the second plain space-separated token; a message with no
                // space throws IndexOutOfRangeException.
                ic.Signal(context, container, GetIntParameter(message));
            }

            if (arguments[0] == "wb_save")
            {
                // The program's working directory is switched to the regularized temp path before
                // the project save is started.
                string tryDirectory = ic.Regularize(Path.GetTempPath());

                if (!String.IsNullOrEmpty(tryDirectory))
                {
                    string command = String.Format("ic_chdir \"{0}\"", tryDirectory);
                    ic.SendCommand(context, container, command, false);
                }

                // Set just before the save operation is invoked; it is cleared again at the end of
                // this method.
                Addin.UpToDate = true;

                Melmedex.UI.UIManager.Instance.InvokeOperation(typeof(Melmedex.UI.Standard.SaveProjectOperation));

                string dir = null;
                using (context.ContainerReadLock(container))
                {
                    // The directory is read under the read lock, then sent back as the program's
                    // current directory.
                    dir = ic.ProjectDirectory(context, container);
                }

                if (!String.IsNullOrEmpty(dir))
                {
                    string command = String.Format("ic_wb2_cur_dir \"{0}\"", dir);
                    ic.SendCommand(context, container, command, false);
                }
            }
            else if (arguments[0] == "wb_parameter_input")
            {
                if (length == 3)
                {
                    // The value is parsed with the invariant culture, so 2.5 is accepted and 2,5
                    // is not; a non-numeric value throws FormatException. The last argument is
                    // false here and true in the wb_parameter_output branch.
                    CreateParameterCommand.InvokeAndWait(context, container, arguments[1], Convert.ToDouble(arguments[2], System.Globalization.CultureInfo.InvariantCulture), false);
                }
            }
            else if (arguments[0] == "wb_parameter_output")
            {
                if (length == 3)
                {
                    CreateParameterCommand.InvokeAndWait(context, container, arguments[1], Convert.ToDouble(arguments[2], System.Globalization.CultureInfo.InvariantCulture), true);
                }
            }
            else if (arguments[0] == "wb_parameter_delete")
            {
                if (length == 2)
                {
                    // Exactly one name is required; any other argument count does nothing.
                    RetrieveParameterCommand.InvokeAndWait(context, container, arguments[1], ParameterCommandMode.Delete);
                }
            }
            // Retrieve the list of parameters
            else if (arguments[0] == "wb_parameter_get")
            {
                // One argument reads all parameters, using an empty name; two read the named one.
                // Any other count, or an empty result, sends nothing back.
                if (length == 1 || length == 2)
                {
                    string result = RetrieveParameterCommand.InvokeAndWait(context, container, length == 1 ? "" : arguments[1], length == 1 ? ParameterCommandMode.ReadAll : ParameterCommandMode.Read);
                    if (!string.IsNullOrEmpty(result))
                    {
                        ic.SendCommand(context, container, "ic_wb2_update_global_properties " + result, false);
                    }
                }
            }
            else if (arguments[0] == "wb_refresh_get")
            {
                // true for a get; the wb_refresh_status branch passes false.
                ic.Refresh(context, container, true);
            }
            else if (arguments[0] == "wb_refresh_status")
            {
                // Used to update the UP status
                ic.Refresh(context, container, false);
            }
            else if (arguments[0] == "wb_update_status")
            {
                int status = 0;

                // The first component of the container decides the state: status is 1 only for
                // State.Saved and 0 otherwise.
                var comp = GetComponentsForContainerQuery.InvokeAndWait(context, container, false);

                var meshQuery = GetSystemComponentStateQuery.InvokeAndWait(context, comp[0]);

                if (meshQuery.State == Melmedex.ProjectSchematic.State.Saved)
                {
                    status = 1;
                }
                ic.SendCommand(context, container, "ic_wb2_set_update_data_status " + status, false);
            }
            // return status, "Refresh on update"
            else if (arguments[0] == "wb_update_get")
            {
                // Updating is perform in 2 stages first we tell WB we are updating and
                // get the time stamp for hex mesh.
                ic.Refresh(context, container, true);
                // After sending a message to WB and getting an answer the mesh WILL have been updated.
                string time = ic.SendCommand(context, container, "ic_wb2_update");
                // The reply text of ic_wb2_update is passed on as the signal value unchanged.
                ic.Signal(context, container, time);
            }
            // Needed when connection deleted and if geom in wb not classified.
            else if (arguments[0] == "wb_solver_status")
            {
                // The solver list is derived from the downstream list and sent back as one string.
                List<string> solversList = ic.Solver(ic.DownstreamList(context, container));
                ic.SendCommand(context, container, "ic_wb2_set_solver_status " + ic.ListToString(solversList), false);
            }
            else if (arguments[0] == "wb_exit")
            {
                ic.Exit(context, container);
            }

            // Reached by every non-empty message, including unrecognised commands and wb_save.
            Addin.UpToDate = false;

        }

        /// <summary>
        /// Trimming removes all leading and trailing quote characters of each part; quotes inside a
        /// part remain.
        /// </summary>
        private string[] GetArguments(string message)
        {
            // This unbelievable command splits the argument terms over space character but only if it is 
            // outside a quoted string.
            var pattern = "(?<=^(?:[^\"]*\"[^\"]*\")*[^\"]*) ";

            string[] parts = System.Text.RegularExpressions.Regex.Split(message, pattern);

            for (int i = 0; i < parts.Length; i++)
                parts[i] = parts[i].TrimStart('\"').TrimEnd('\"');
            return parts;
        }

        private int GetIntParameter(string message)
        {
            // A plain split, unlike GetArguments, so quotes are not respected here.
            string[] split = message.Split(' ');
            string qualifier = split[1].Trim();

            // An empty second token, as from two consecutive spaces, yields 0; a non-numeric token
            // throws FormatException.
            if (String.IsNullOrEmpty(qualifier))
                return 0;
            else
                return Convert.ToInt32(qualifier);
        }

        private void AddJournalCommand(string command)
        {
            var ic = new InvokeCommand();
            ic.Container = meshReference.Container;
            ic.Command = command;

            Addin.RootContext.PretendToInvoke(ic);
        }


    }
}
