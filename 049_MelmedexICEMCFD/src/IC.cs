using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ICEMCFD
{
    /// <summary>
    /// The ICEM CFD side of the cell: starts the mesher (interactive on a port, or in batch), finds the
    /// project files in the cell's directory, reads back what the mesher wrote (project settings,
    /// parameters, meshes) and turns the mesher's status codes into the cell's signals.
    /// </summary>
    public class IC
    {
        /// <summary>The port each interactive mesher was started on, by process id.</summary>
        private static readonly Dictionary<int, int> Listening = new Dictionary<int, int>();

        /// <summary>The mesher program: icemcfd.exe in the installation ICEM_ACN names.</summary>
        public string Program
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("ICEM_ACN") ?? string.Empty, "icemcfd.exe"); }
        }

        /// <summary>
        /// Starts the mesher on the cell's project. With a port it runs interactively and listens there
        /// for the add-in; without one it runs the upstream script (refresh, or update with the solvers'
        /// meshes) in batch and has exited when this returns.
        /// </summary>
        public Process Run(IQueryContext context, DataContainerReference container, int port, string script, string commands, string parameters, bool update, List<string> guids)
        {
            var arguments = new StringBuilder();
            arguments.AppendFormat("-dir \"{0}\" -project \"{1}\"", ProjectDirectory(context, container), ProjectName(context, container));
            if (port > 0) arguments.AppendFormat(" -port {0}", port);
            if (!string.IsNullOrEmpty(script)) arguments.AppendFormat(" -script \"{0}\"", Regularize(script));
            if (!string.IsNullOrEmpty(commands)) arguments.AppendFormat(" -properties \"{0}\"", commands);
            if (!string.IsNullOrEmpty(parameters)) arguments.AppendFormat(" -parameters \"{0}\"", parameters);
            if (update) arguments.Append(" -update");
            if (guids != null && guids.Count > 0) arguments.AppendFormat(" -solvers \"{0}\"", ListToString(Solver(guids)));
            Process process = Start(arguments.ToString(), false);
            if (port == 0) process.WaitForExit();
            else lock (Listening) Listening[process.Id] = port;
            return process;
        }

        /// <summary>Runs Tcl commands in a mesher without window and returns what they printed.</summary>
        public string Batch(IQueryContext context, DataContainerReference container, string command)
        {
            Process process = Start(string.Format("-dir \"{0}\" -project \"{1}\" -batch \"{2}\"", ProjectDirectory(context, container), ProjectName(context, container), command.Replace("\"", "\\\"")), true);
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            if (process.ExitCode < 0) throw new AddinUserException(Message.Format("ICEM CFD failed on \"{0}\".", command));
            return output.TrimEnd('\r', '\n');
        }

        private Process Start(string arguments, bool readOutput)
        {
            if (!System.IO.File.Exists(Program))
                throw new AddinUserException(Message.Format("ICEM CFD is not installed (no {0}).", Program));
            var start = new ProcessStartInfo(Program, arguments) { UseShellExecute = false, RedirectStandardOutput = readOutput };
            return Process.Start(start);
        }

        /// <summary>Sends a command to the mesher open for the container; "" when none is open.</summary>
        public string SendCommand(IQueryContext context, DataContainerReference container, string command, bool wait = true)
        {
            Connector connector = Addin.GetConnectionByContainer(context, container);
            return connector == null ? string.Empty : connector.SendCommand(command, wait);
        }

        /// <summary>Drops the connection of a mesher that is closing.</summary>
        public void Exit(IQueryContext context, DataContainerReference container)
        {
            Connector connector = Addin.GetConnectionByContainer(context, container);
            if (connector == null) return;
            lock (Addin.ConnectionList)
                foreach (int port in Addin.ConnectionList.Where(c => c.Value == connector).Select(c => c.Key).ToList())
                    Addin.ConnectionList.Remove(port);
            connector.CloseConnection();
        }

        /// <summary>Takes up the upstream data (when asked) and tells the mesher whether its upstream has changed since.</summary>
        public void Refresh(IFullContext context, DataContainerReference container, bool refresh)
        {
            if (refresh) RefreshInvoker.InvokeAndWait(context, container, false, null);
            int changed = GetModifiedUpstreamContainersQuery.InvokeAndWait(context, container, null).Count > 0 ? 1 : 0;
            SendCommand(context, container, "ic_wb2_set_refresh_status " + changed, false);
        }

        /// <summary>True while the mesher of the connection on the port runs and still listens on the port it was started on (it stops when it leaves).</summary>
        public bool ProcessIsRunning(int pid, int port)
        {
            int listening;
            if (pid <= 0 || port <= 0) return false;
            lock (Addin.ConnectionList)
                if (!Addin.ConnectionList.ContainsKey(port)) return false;
            lock (Listening)
                if (!Listening.TryGetValue(pid, out listening)) return false;
            try
            {
                return !Process.GetProcessById(pid).HasExited && IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections()
                    .Any(c => c.LocalEndPoint.Port == listening && c.State == TcpState.Listen);
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>True while the project works on the design point whose files the open mesher holds.</summary>
        public bool IsCurrentDesignPoint(IQueryContext context)
        {
            return context.Project.FileManager.DesignPointWorkDirectoryName == "dp0";
        }

        /// <summary>The cell's directory of ICEM CFD files.</summary>
        public string ProjectDirectory(IQueryContext context, DataContainerReference container)
        {
            string system = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
            return context.Project.FileManager.GetActiveAddinDirectoryPath(system, "ICEMCFD");
        }

        /// <summary>The name of the cell's project: that of its project file, else its system's directory name.</summary>
        public string ProjectName(IQueryContext context, DataContainerReference container)
        {
            foreach (DataReference file in GetFilesForContainerQuery.InvokeAndWait(context, container))
            {
                string location = ((FileReference)context.Project.GetDataObject(file)).Location;
                if (Path.GetExtension(location) == ".prj") return Path.GetFileNameWithoutExtension(location);
            }
            return GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
        }

        /// <summary>The project's file of that extension (it need not exist).</summary>
        public string File(IQueryContext context, DataContainerReference container, string extension)
        {
            return Path.Combine(ProjectDirectory(context, container), ProjectName(context, container) + "." + extension);
        }

        /// <summary>The project's files the cell keeps and hands on, by extension, with their file types.</summary>
        public Dictionary<string, string> TransferFiles()
        {
            return new Dictionary<string, string>
            {
                { "tin", "ICEMCFDGeometryFile" }, { "blk", "ICEMCFDBlockingFile" }, { "uns", "ICEMCFDMeshFile" },
                { "rpl", "ICEMCFDReplayFile" }, { "par", "ICEMCFDParameterFile" }, { "atr", "ICEMCFDAttributeFile" },
                { "fbc", "ICEMCFDBoundaryFile" }, { "msh", "FluentMeshFile" }, { "poly", "PolyflowMeshFile" }, { "inp", "MelmedexInputFile" }
            };
        }

        /// <summary>The file types a cell's registered file may have: its project file and the transferred files.</summary>
        public Dictionary<string, string> RegisteredFiles()
        {
            var files = new Dictionary<string, string>(TransferFiles());
            files["prj"] = Constants.ICEMCFDProjectFileType;
            return files;
        }

        /// <summary>Removes from the directory the copied files that are not the project's own; 1 when done, 0 when a file could not go.</summary>
        public int CleanUp(string directory, string projectName)
        {
            try
            {
                foreach (string file in Directory.GetFiles(directory))
                    if (Path.GetFileNameWithoutExtension(file) != projectName) System.IO.File.Delete(file);
                return 1;
            }
            catch (IOException)
            {
                return 0;
            }
        }

        /// <summary>Brings a legacy project (its .prj and the files of the same name) into the cell and registers them.</summary>
        public void Import(IFullContext context, DataContainerReference container, string projectFile)
        {
            if (!System.IO.File.Exists(projectFile)) throw new AddinUserException(Message.Format("The project file \"{0}\" does not exist.", projectFile));
            string directory = ProjectDirectory(context, container);
            string name = Path.GetFileNameWithoutExtension(projectFile);
            foreach (string extension in RegisteredFiles().Keys)
            {
                string source = Path.ChangeExtension(projectFile, extension);
                if (!System.IO.File.Exists(source)) continue;
                string target = Path.Combine(directory, name + "." + extension);
                System.IO.File.Copy(source, target, true);
                DataReference registered = RegisterFileCommand.InvokeAndWait(context, target, null, null);
                AssociateFileWithContainerCommand.InvokeAndWait(context, registered, container);
            }
            Signal(context, container, IcemcfdSignalFlag.Modified);
        }

        /// <summary>
        /// Turns the mesher's status (a number, its text, or a flag) into the cell's signal: 1 input
        /// modified, 2 refreshed, 3, 6 or 7 updated, 4 a replay file to run; other values signal nothing.
        /// </summary>
        public void Signal(IQueryContext context, DataContainerReference container, object status)
        {
            int code;
            string text = status as string;
            if (text != null) int.TryParse(text.Trim().Split(' ')[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out code);
            else code = Convert.ToInt32(status, CultureInfo.InvariantCulture);
            var cell = (DataObjectContainer)context.Project.GetContainerObject(container, Addin.ContainerKey);
            switch (code)
            {
                case 1:
                    cell.SignalModified();
                    break;
                case 2:
                    cell.SignalRefreshed();
                    break;
                case 3:
                case 6:
                case 7:
                    cell.SignalUpdated();
                    break;
                case 4:
                    cell.SignalModified();
                    SendCommand(context, container, string.Format("ic_wb2_replay \"{0}\"", Regularize(File(context, container, "rpl"))));
                    break;
            }
        }

        /// <summary>Takes the output parameters the mesher wrote (lines "output name value" of the .par file) into the cell's parameters.</summary>
        public void OutputParameters(IFullContext context, DataContainerReference container)
        {
            string file = File(context, container, "par");
            if (!System.IO.File.Exists(file)) return;
            foreach (string line in System.IO.File.ReadAllLines(file))
            {
                string[] p = GetArgumentsTCL(line);
                double value;
                if (p.Length == 3 && p[0] == "output" && double.TryParse(p[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    CreateParameterCommand.InvokeAndWait(context, container, p[1], value, true);
            }
        }

        /// <summary>True when every mesh the downstream cells take is there and no older than the project file.</summary>
        public bool Downstream(IQueryContext context, DataContainerReference container)
        {
            string project = File(context, container, "prj");
            foreach (string solver in Solver(DownstreamList(context, container)))
            {
                string mesh = File(context, container, MeshExtension(solver));
                if (!System.IO.File.Exists(mesh) || System.IO.File.GetLastWriteTimeUtc(mesh) < System.IO.File.GetLastWriteTimeUtc(project)) return false;
            }
            return true;
        }

        /// <summary>The mesh data types the downstream connections asked for.</summary>
        public List<string> DownstreamList(IQueryContext context, DataContainerReference container)
        {
            var cell = (DataObjectContainer)context.Project.GetContainerObject(container, Addin.ContainerKey);
            return new List<string>(cell.GetDataObject<TransferData>(Constants.MeshingTransferType).Guids.Values);
        }

        /// <summary>The solvers whose meshes the data types call for, each once.</summary>
        public List<string> Solver(IEnumerable<string> dataTypes)
        {
            var solvers = new List<string>();
            foreach (string type in dataTypes)
            {
                string solver;
                switch (type)
                {
                    case Constants.FLUENTMeshFileType:
                    case Constants.FLUENTMeshFileType2:
                    case Constants.CMDBMeshFileType:
                        solver = "fluent";
                        break;
                    case Constants.POLYFLOWMeshFileType:
                        solver = "polyflow";
                        break;
                    case Constants.MELMEDEXMeshFileType:
                    case Constants.MELMEDEXMeshFileType2:
                        solver = "melmedex";
                        break;
                    case Constants.FENSAPMeshFileType:
                        solver = "fensap";
                        break;
                    default:
                        solver = "icemcfd";
                        break;
                }
                if (!solvers.Contains(solver)) solvers.Add(solver);
            }
            return solvers;
        }

        private static string MeshExtension(string solver)
        {
            switch (solver)
            {
                case "fluent": return "msh";
                case "polyflow": return "poly";
                case "melmedex": return "inp";
                case "fensap": return "grd";
                default: return "uns";
            }
        }

        /// <summary>A Tcl list of the items.</summary>
        public string ListToString(IEnumerable<string> items)
        {
            return "{" + string.Join(" ", items) + "}";
        }

        /// <summary>The words of a Tcl command: split at blanks outside quotes, braces and brackets, quotes and outer braces removed.</summary>
        public string[] GetArgumentsTCL(string command)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            int depth = 0;
            bool quoted = false, started = false;
            foreach (char c in command.Trim())
            {
                if (c == '"' && depth == 0)
                {
                    quoted = !quoted;
                    started = true;
                    continue;
                }
                if (!quoted && (c == '{' || c == '['))
                {
                    if (depth++ == 0 && c == '{') { started = true; continue; }
                }
                else if (!quoted && (c == '}' || c == ']'))
                {
                    if (--depth == 0 && c == '}') continue;
                }
                if (char.IsWhiteSpace(c) && !quoted && depth == 0)
                {
                    if (started || word.Length > 0) words.Add(word.ToString());
                    word.Clear();
                    started = false;
                }
                else word.Append(c);
            }
            if (started || word.Length > 0) words.Add(word.ToString());
            return words.ToArray();
        }

        /// <summary>A path as Tcl takes it: forward slashes, no trailing slash.</summary>
        public string Regularize(string path)
        {
            return string.IsNullOrEmpty(path) ? path : path.Replace('\\', '/').TrimEnd('/');
        }

        /// <summary>True when the project is a plane (2D) mesh: "dimension 2" in its project file.</summary>
        public bool Plane(IQueryContext context, DataContainerReference container)
        {
            return ProjectSetting(context, container, "dimension") == "2";
        }

        /// <summary>The project's length scale ("scale" in its project file), 1 when it sets none.</summary>
        public double Scale(IQueryContext context, DataContainerReference container)
        {
            double scale;
            return double.TryParse(ProjectSetting(context, container, "scale"), NumberStyles.Float, CultureInfo.InvariantCulture, out scale) ? scale : 1.0;
        }

        private string ProjectSetting(IQueryContext context, DataContainerReference container, string key)
        {
            string file = File(context, container, "prj");
            if (!System.IO.File.Exists(file)) return null;
            return System.IO.File.ReadAllLines(file).Select(l => GetArgumentsTCL(l)).Where(p => p.Length == 2 && p[0] == key).Select(p => p[1]).FirstOrDefault();
        }

        /// <summary>
        /// Hands the mesh for the downstream data types on: the mesher's file for each type's solver,
        /// written since start, becomes the mesh's transfer file (the mesher wrote it plane or scaled as
        /// its project says). False when a mesh is missing or older.
        /// </summary>
        public bool TransferFile(IFullContext context, DataReference mesh, bool plane, double scale, List<string> dataTypes, DateTime start)
        {
            bool success = dataTypes != null && dataTypes.Count > 0;
            foreach (string solver in Solver(dataTypes ?? new List<string>()))
            {
                string file = File(context, mesh.Container, MeshExtension(solver));
                if (!System.IO.File.Exists(file) || System.IO.File.GetLastWriteTime(file) < start)
                {
                    success = false;
                    continue;
                }
                DataReference registered = RegisterFileCommand.InvokeAndWait(context, file, null, mesh);
                AssociateFileWithContainerCommand.InvokeAndWait(context, registered, mesh.Container);
                using (context.ContainerWriteLock(mesh.Container))
                    context.Project.SetProperty(mesh, "TransferFile", registered);
            }
            return success;
        }

        /// <summary>The upstream cell's file: the transfer file of its transfer data, or null while it has none.</summary>
        public string Upstream(IQueryContext context, DataReference upstream)
        {
            DataReference file;
            using (context.ContainerReadLock(upstream.Container))
            {
                if (!context.Project.GetTypeSpec(upstream).HasMember("TransferFile")) return null;
                file = context.Project.GetProperty(upstream, "TransferFile") as DataReference;
            }
            return file == null ? null : ((FileReference)context.Project.GetDataObject(file)).Location;
        }

        /// <summary>The upstream file the mesher reads on refresh; the upstream hands no property commands and no plane flag on here.</summary>
        public string Upstream(IQueryContext context, DataReference upstream, bool open, ref string commands, ref bool isPlaneMesh)
        {
            return Upstream(context, upstream);
        }
    }
}
