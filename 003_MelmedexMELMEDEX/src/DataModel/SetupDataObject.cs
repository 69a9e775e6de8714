/*
 * Holds the Mechanical APDL run setup: memory sizes, processor count, job name, license, graphics
 * device, distributed/MPI and GPU options, executable path and hidden file lists, all exposed as
 * spec properties. It also answers solver-task callbacks. Reconnect after reopen checks for and
 * deletes the "verify_update.out" marker, reads "params.out" into parameters, and always removes
 * the connection. Abandon removes the connection, abort marks a background task's connection as
 * killed, and interrupt hands off to the task. The error-provider methods decide which nonzero
 * exit codes to ignore and which to report.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.Addins.Infrastructure.Solving.Updating;
using Melmedex.MELMEDEX.Commands;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Utilities;

namespace Melmedex.MELMEDEX.DataModel
{
    [DataEntity("MapdlSetup", Exposure=ExposureLevel.Internal)]
    public class SetupDataObject : DataObject, ISolvableDataObject, IDataModelObject, ISolverErrorProvider
    {
        /// <summary>
        /// "new" hides the inherited Type constant, giving this entity its own type string.
        /// </summary>
        internal new const string Type = "MapdlSetup";
        private const string IBMMPIStringName = "IBM MPI";
        private const string MSMPIStringName = "MS MPI";
        private const string INTELMPIStringName = "Intel MPI";

        /// <summary>
        /// OptionLabels is positional: "" labels Undefined (0), then IBM, MS and Intel MPI match
        /// values 1, 2 and 3.
        /// </summary>
        [SpecAttribute(OptionLabels = new string[] { "", IBMMPIStringName, MSMPIStringName, INTELMPIStringName })]
        public enum MPITypeEnum
        {
            Undefined=0,
            IBMMPI=1,
            MSMPI=2,
            IntelMPI=3
        }
        public enum GPUAcceleratorEnum
        {
            None,
            Amd,
            Intel,
            NVIDIA
        }
       #region Constants

       /// <summary>
       /// Memory defaults are in MB; the constructor picks the 32-bit or 64-bit pair by pointer
       /// size.
       /// </summary>
       private const int DefaultDatabaseMemory32bit = 256;
       private const int DefaultDatabaseMemory64bit = 512;
       private const int DefaultWorkspaceMemory32bit = 512;
       private const int DefaultWorkspaceMemory64bit = 1024;

       #endregion

        /// <summary>
        /// Backs ConnectionGuid; OnTaskAborted uses it to find an existing connection.
        /// </summary>
        private System.Guid guid;
        private List<DataReference> inputFiles;
        private List<DataReference> referenceFiles;
        private string setupHash;

        private string commandLineOptions;
        private int databaseMemory;
        private int workspaceMemory;
        private int processors;
        private string jobName;
        private string license;
        private string graphics;
        private bool distributed;
        private MPITypeEnum mpiType;
        private string machineList;
        private GPUAcceleratorEnum gpuAccelerator;
        private bool readStartMelviren;
        private string customExecutablePath;
        private bool downloadDistributedFiles;
        private int numberOfGpusPerMachine;

        public SetupDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            inputFiles = new List<DataReference>();
            referenceFiles = new List<DataReference>();
            // IntPtr.Size is 4 in a 32-bit process, giving 256 MB database and 512 MB workspace;
            // otherwise 512 and 1024.
            this.DatabaseMemory = IntPtr.Size == 4 ? DefaultDatabaseMemory32bit : DefaultDatabaseMemory64bit;
            this.WorkspaceMemory = IntPtr.Size == 4 ? DefaultWorkspaceMemory32bit : DefaultWorkspaceMemory64bit;
            // Each new object starts with a unique random hash string until SetupHash is assigned.
            setupHash = System.Guid.NewGuid().ToString();
        }

        #region Specifications

        [SpecAttribute(Label="Command Line Options", Default="")]
        public string CommandLineOptions
        {
            get { return commandLineOptions; }
            set { commandLineOptions = value; }
        }

        [SpecAttribute(Label="Database Memory (MB)", Usage=SpecUsage.Advanced)]
        public int DatabaseMemory
        {
            get { return databaseMemory; }
            set { databaseMemory = value; }
        }

        [SpecAttribute(Label = "Workspace Memory (MB)", Usage = SpecUsage.Advanced)]
        public int WorkspaceMemory
        {
            get { return workspaceMemory; }
            set { workspaceMemory = value; }
        }

        [SpecAttribute(Label="Processors", Group="Solution Process", Default=2, IsParameterizable=false, Usage=SpecUsage.Advanced)]
        public int Processors
        {
            get { return processors; }
            set { processors = value; }
        }
        
        [SpecAttribute(Label="Job Name", Default="file")]
        public string JobName
        {
            get { return jobName; }
            set { jobName = value; }
        }

        [SpecAttribute(Label="License", Default="", Usage=SpecUsage.Advanced)]
        public string License
        {
            get { return license; }
            set { license = value; }
        }

        [SpecAttribute(Label = "Graphics Device", Default = "None", Usage=SpecUsage.Advanced)]
        public string Graphics
        {
            get
            {
                return graphics;
            }
            set
            {
                // A "None" value is never stored through this setter: it becomes "X11" on Unix and
                // "WIN32" elsewhere, and any other value is kept as given.
                if (ApplicationConfiguration.DefaultConfiguration.IsUnix)
                {
                    value = (value == "None" ? "X11" : value);
                }
                else
                {
                    value = (value == "None" ? "WIN32" : value);
                }
                graphics = value;
            }
        }

        [SpecAttribute(Label="Distributed", Default=false, Usage=SpecUsage.Advanced)]
        public bool Distributed
        {
            get { return distributed; }
            set { distributed = value; }
        }

        [SpecAttribute(Label="MPI Type", Default=MPITypeEnum.Undefined, Usage=SpecUsage.Advanced)]
        public MPITypeEnum MPIType
        {
            get { return mpiType; }
            set { mpiType = value; }
        }


        [SpecAttribute(Label="Machine List", Default="", Usage=SpecUsage.Advanced)]
        public string MachineList
        {
            get { return machineList; }
            set { machineList = value; }
        }

        [SpecAttribute(Label="GPU Accelerator", Default=GPUAcceleratorEnum.None, Usage=SpecUsage.Advanced)]
        public GPUAcceleratorEnum GPUAccelerator
        {
            get { return gpuAccelerator; }
            set { gpuAccelerator  = value; }
        }

        /// <summary>
        /// Min=1 keeps the spec from accepting zero or negative GPU counts.
        /// </summary>
        [SpecAttribute(Label="Number of GPUs per Machine", Default=1, Min=1, Usage=SpecUsage.Advanced)]
        public int NumberOfGpusPerMachine
        {
            get { return numberOfGpusPerMachine; }
            set { numberOfGpusPerMachine = value; }
        }

        [SpecAttribute(Label="Read START.MELVIREN", Default=true)]
        public bool ReadStartMelviren
        {
            get { return readStartMelviren; }
            set { readStartMelviren = value; }
        }

        [SpecAttribute(Label="Custom Executable Path", Default="", SpecType=typeof(FilePathSpec))]
        public string CustomExecutablePath
        {
            get { return customExecutablePath; }
            set { customExecutablePath = value; }
        }

        
        [SpecAttribute(Label="Download Distributed Files", Default=true)]
        public bool DownloadDistributedFiles
        {
            get { return downloadDistributedFiles; }
            set { downloadDistributedFiles = value; }
        }

        #endregion


        #region Non-displayed properties

        /// <summary>
        /// Not a spec property, so it is not shown with the other settings.
        /// </summary>
        public System.Guid ConnectionGuid
        {
            get { return guid; }
            set { guid = value; }
        }

        [SpecAttribute(Exposure=ExposureLevel.Hidden)]
        public List<DataReference> InputFiles
        {
            get { return inputFiles; }
            set { inputFiles = value; }
        }

        [SpecAttribute(Exposure=ExposureLevel.Hidden)]
        public List<DataReference> ReferenceFiles
        {
            get { return referenceFiles; }
            set { referenceFiles = value; }
        }

        [SpecAttribute(Exposure=ExposureLevel.Hidden)]
        public string SetupHash
        {
            get { return setupHash; }
            // Assigning here replaces the random GUID string set in the constructor.
            set { setupHash=value;} 
        }

        #endregion



        /// <summary>
        /// Reconnects to the process launched during a project reopen task
        /// Implementation of the ISolvableDataObject interface
        /// This is only used for project reopen background tasks
        /// </summary>
        /// <param name="task"></param>
        /// <param name="interruptStatus"></param>
        /// <returns></returns>
        public ReconnectResults OnTaskReconnect(SolverTask task, CommandCancellationStatus interruptStatus)
        {
            // The connection is fetched before the cancellation test, so even a cancelled
            // reconnect reaches the finally block and removes it.
            Connection conn = ConnectionHelper.RetrieveConnection(CurrentContext.AsWriteContext, UIMode.Batch, ConnectionMode.Batch, true, this);

            try
            {
                // On cancellation the method reports failure without looking at any output files.
                if (interruptStatus == CommandCancellationStatus.Cancelled)
                {
                    return new ReconnectResults(false);
                }
                else
                {
                    // check if the output file exists.  This is a proxy for Finish so this will not work with user defined commands
                    if (!System.IO.File.Exists(System.IO.Path.Combine(conn.WorkingDir, "verify_update.out")))
                    {
                        // The finally block still removes the connection when this exception
                        // propagates.
                        throw new UserReadableUpdateFailureException(Message.Format("Mechanical APDL failed to run update to completion. Please view log files for more information."));
                    }

                    // delete the file
                    if (System.IO.File.Exists(System.IO.Path.Combine(conn.WorkingDir, "verify_update.out")))
                    {
                        // Deleting the marker means a later reconnect cannot mistake this run's
                        // file for a new completion.
                        System.IO.File.Delete(System.IO.Path.Combine(conn.WorkingDir, "verify_update.out"));
                    }

                    // attempt to retrieve the parameters
                    ParameterSupport.ReadParameterFile(System.IO.Path.Combine(conn.WorkingDir, "params.out"), CurrentContext.AsWriteContext, Container.ContainerReference);
                }
            }
            finally
            {
                // Runs on every path: cancelled, failed or successful.
                Connection.RemoveConnection(conn.Guid);
            }

            // Reached only when not cancelled, the marker existed and parameters were read without
            // error.
            return new ReconnectResults(true);
        }

        public void OnTaskAbandoned(IFullContext context, SolverTask task)
        {
            // close any existing connection
            Connection conn = ConnectionHelper.RetrieveConnection(context, UIMode.Batch, ConnectionMode.Batch, true, this);
            // Uses the same retrieval arguments as OnTaskReconnect, then drops the connection
            // immediately.
            Connection.RemoveConnection(conn.Guid);
        }

        public void OnTaskAborted(IProtectedContext context, SolverTask task, IOwnWorkingDirectory activeWorkingDirectory)
        {
            // only retrieve existing connections
            if (task is SolverBackgroundTask)
            {
                // Looks up an existing connection by the stored guid without creating one; null
                // means none is registered.
                Connection conn = Connection.GetConnection(this.guid);
                if (conn != null)
                {
                    conn.MarkAsKilled();
                }
            }
        }

        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        public void OnTaskInterrupted(IProtectedContext context, SolverTask task, IOwnWorkingDirectory activeWorkingDirectory)
        {
            // Interruption is left wholly to the task, which receives the active working
            // directory.
            task.InterruptSec(activeWorkingDirectory);
        }


        /// <summary>
        /// No progress handling is done for this object.
        /// </summary>
        public void OnTaskProgress(System.EventArgs eventArgs, SolverTask task)
        {
        }

        /// <summary>
        /// No extra work is done after a successful update.
        /// </summary>
        public void OnSuccessfulUpdate(SolverTask task, CommandCancellationStatus interruptStatus)
        {
        }

        #region ISolverErrorProvider Members

        /// <summary>
        /// Called if we are unable to reconnect.  We can't reconnect if the connection was no longer valid, the setup hash has changed, or if a download should happen, which can still lead
        /// to a cancelled task
        /// </summary>
        public void ThrowCannotReconnectException()
        {
            throw new UserReadableFailureException(Message.Format("The project is not in a valid state to perform a reconnect."));
        }

        /// <summary>
        /// Just throws a busy exception
        /// </summary>
        public void ThrowApplicationBusyException()
        {
            throw new ApplicationBusyException(Message.Format("Please close Mechanical APDL to continue."));
        }

        /// <summary>
        /// Determines if we should ignore the exit code
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ShouldIgnoreNonzeroExitCode(SolverErrorProviderShouldIgnoreData data)
        {
            // Both conditions must hold: exit code 1 with cancellation is ignored, but code 1
            // without cancellation, or code 2 with cancellation, is not.
            if (data.SolverExitCode == 1 &&
                data.CommandCancellationStatus == CommandCancellationStatus.Cancelled)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Throws a descriptive error solver for this exit code
        /// </summary>
        /// <param name="exitCode"></param>
        public void ThrowDescriptiveErrorForExitCode(int exitCode)
        {
            // Only code 7 raises the license-failure error; 0 and every other code return without
            // throwing here, so code 3 yields no exception.
            switch (exitCode)
            {
                case 0:
                    break;
                case 7:
                    throw new UserReadableUpdateFailureException(Message.Format("A license failure has occurred in Mechanical APDL. Please see log files for more details."));
                default:
                    break;
            }
        }

        #endregion

        #region  IDataModelObject Members

        /// <summary>
        /// Explicit interface implementation that forwards to the inherited GetDataReference; it is
        /// reachable only through an IDataModelObject reference.
        /// </summary>
        DataReference IDataModelObject.GetDataReference()
        {
            return GetDataReference();
        }

        #endregion
        
    }
}
