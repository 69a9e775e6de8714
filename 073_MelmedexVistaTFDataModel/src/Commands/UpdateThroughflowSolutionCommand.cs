using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Diagnostics;

using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Utilities;
using Melmedex.VistaTF.DataModel.Data;
using Melmedex.Core.Messaging;
using Melmedex.ProjectSchematic;

namespace Melmedex.VistaTF.DataModel.Commands
{
    /// <summary>
    /// Updates the Vista TF Solution data by running the Vista TF solver.
    /// </summary>    
    [Command("UpdateThroughflowSolution", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal, Namespace = "Turbo")]
    [DataContainerMethodForJournaling("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution", "Update")]
    public class UpdateThroughflowSolutionCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container; // Container representing the Solution cell to be updated

        #region ICommand Members        

        public void Execute(IFullContext context)
        {
            DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(Container, DataModelAddin.ContainerKey);
            SolutionOptionsDataEntity solverOptions = null;
            Solution solution = null;
            using (context.ContainerReadLock(Container))
            {
                // Both objects are read under a read lock so the container cannot change between
                // the two lookups.
                solution = container.GetDataObjectsByType<Solution>().First();
                solverOptions = container.GetDataObjectsByType<SolutionOptionsDataEntity>().TryFirst();                
            }

            // If the system ID expression prefix is undefined set it to be <system_id>'s options: it will be the same on initial run but could change on directory move
            if (solverOptions != null && solution != null && solverOptions.ExpressionPrefix == String.Empty)
            {
                solverOptions.ExpressionPrefix = solution.GetSystemID(context);
            }
            
            if (solution != null)
            {
                bool currentlySolving;
                using (context.ContainerReadLock(Container))
                {
                    // The Solving flag guards against overlapping runs on the same Solution cell.
                    currentlySolving = (bool)context.Project.GetProperty(solution.GetDataReference(), "Solving");
                }

                if (!currentlySolving)
                {
                    using (context.ContainerWriteLock(Container))
                    {
                        context.Project.SetProperty(solution.GetDataReference(), "Solving", true);   // Set currently solving to true to prevent any other run from occuring
                        context.Project.SignalRefreshed(Container);
                    }                    

                    Process solverProcess = null;
                    string outputPath;
                    try
                    {
                    // Write solution file
                    string sourceFileName = solution.WriteVistaTFFile(context);
                    sourceFileName = Path.GetFileName(sourceFileName);
                    sourceFileName.Replace(' ', '_');

                    // Set up solver run and execute
                    string scnFile = Path.ChangeExtension(sourceFileName, ".scn");

                    // The solver runs with this directory as its working directory. The log path
                    // is built from the same directory and the .scn name, so this is where the log
                    // is read afterwards.
                    string testDir = context.Project.FileManager.GetActiveAddinDirectoryPath(solution.GetSystemID(context), "VTF");
                    outputPath = Path.Combine(testDir, scnFile);

                    try
                    {
                        // Any old log is removed so a previous run's results cannot be read as
                        // this run's. File.Delete does nothing for a missing file, so only a
                        // locked or protected file reaches the catch.
                        File.Delete(outputPath);
                    }
                    catch (Exception)
                    {
                        throw new UserReadableFailureException(Message.Format("Failed to remove the solver output file {0}", outputPath)).SetDataContainerReference(Container);
                    }
                    // Prepare the ACLE to released the ACLE thread while the solve is running
                    // The release request is published and awaited before the solver starts, not
                    // fire-and-forget.
                    Melmedex.Core.Events.EventManager.FrameworkInstance.PublishAndWait(new Melmedex.Core.Events.RequestAcleReleaseEvent("VistaTF")); 
                        ProcessStartInfo info = new ProcessStartInfo();
                        info.FileName = DataModelAddin.SolverPath;
                        // Both names are quoted so that paths with spaces survive. They are
                        // relative names that resolve against WorkingDirectory.
                        info.Arguments = "\"" + sourceFileName + "\" -silent \"" + scnFile + "\"";
                        info.ErrorDialog = false;
                        info.WindowStyle = ProcessWindowStyle.Minimized;
                        // UseShellExecute must be false for CreateNoWindow to take effect.
                        info.UseShellExecute = false;
                        info.RedirectStandardInput = false;
                        info.RedirectStandardOutput = false;
                        info.CreateNoWindow = true;
                        info.WorkingDirectory = testDir;

                        solverProcess = Process.Start(info);
                        // The limit is 30 * 1000 = 30000 ms. WaitForExit returns at the limit even
                        // if the solver is still running, so HasExited is checked next.
                        solverProcess.WaitForExit(30 * 1000);       // Only wait 30 seconds
                        if (!solverProcess.HasExited)
                        {
                            // Attempt to kill the process
                            solverProcess.Kill();
                            solverProcess.Dispose();
                            throw (new UserReadableFailureException(Message.Format("Update aborted: The Vista TF solver has timed out."))).SetDataContainerReference(Container);
                        }
                    }
                    finally
                    {
                        // Runs on every path, including a failed start and the timeout throw, so
                        // the cell is never left stuck in Solving.
                        using (context.ContainerWriteLock(Container))
                        {
                            context.Project.SetProperty(solution.GetDataReference(), "Solving", false);   // Set currently solving to false so that runs can occur
                            context.Project.SignalModified(Container);
                        }
                    }

                    using (solverProcess)
                    if (solverProcess != null)
                    {                        
                        // Scan through the log file and report only the warnings and errors
                        StringBuilder failureMessage = new StringBuilder();
                        // Outcome flags filled from the log. Each line sets at most one of them.
                        bool hasConverged = false;
                        bool hasNotConverged = false;
                        bool hasInvalids = false;
                        bool hasErrors = false;

                        // Check for licence error on integretiy server
                        if (File.Exists(outputPath))
                        {
                            using (StreamReader sr = new StreamReader(outputPath, Encoding.ASCII))
                            {
                                string line;
                                while ((line = sr.ReadLine()) != null)
                                {
                                    // After the first "ERROR TYPE" line, no further classification
                                    // happens. Every later line is copied verbatim into the
                                    // failure message.
                                    if (!hasErrors)
                                    {
                                        // Check for errors at the start of the process with respect to sending
                                        // an inforamtion messages if the solution is not converged
                                        if (line.IndexOf("ERROR TYPE") >= 0)
                                        {
                                            hasErrors = true;

                                            failureMessage.AppendLine("Vista TF solver error:");
                                            failureMessage.AppendLine(line);
                                        }
                                        else if (line.IndexOf("not converged") >= 0)
                                        {
                                            hasNotConverged = true;
                                        }
                                        else if (line.IndexOf("converged", StringComparison.InvariantCultureIgnoreCase) >= 0)
                                        {
                                            // "converged" matches case-insensitively, so it would
                                            // also match "not converged". The case-sensitive "not
                                            // converged" test must stay ahead of it.
                                            hasConverged = true;
                                        }
                                        else if (line.IndexOf(" NaN") >= 0)
                                        {
                                            // A " NaN" is only noticed on lines that carry none of
                                            // the earlier markers.
                                            hasInvalids = true;
                                        }
                                    }
                                    else
                                    {
                                        failureMessage.AppendLine(line);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A missing log is reported as a licence failure. Setting
                            // hasNotConverged also keeps the unknown-error check below from firing
                            // first.
                            hasErrors = true;
                            hasNotConverged = true;
                            failureMessage.AppendFormat(Message.Format("The solver could not obtain a license."));
                        }

                        // Check output
                        if (!hasConverged && !hasNotConverged)
                        {
                            // A log with neither convergence marker is treated as an abnormal
                            // abort. This check runs before the error-line and exit-code checks.
                            throw (new UserReadableFailureException(Message.Format("The Vista TF solver aborted because of an unknown error.  View Solver Output for more details."))).SetDataContainerReference(Container);
                        }

                        // Check for license issues or syntax issues which will be specified as a failure
                        if (solverProcess.ExitCode<0 || hasErrors)
                        {
                            // Negative exit codes and "ERROR TYPE" lines both throw. The return
                            // code is added to the message only when it is negative.
                            if (solverProcess.ExitCode < 0)
                            {
                                failureMessage.AppendFormat(Message.Format("Vista TF solver run failed with return code {0}", solverProcess.ExitCode));
                            }
                            // This return code represents a failure in the Vista TF solver because of configuration issue for example:
                            // Note this does not include the not converged error code which is separate and is defined below
                            throw (new UserReadableFailureException(Message.Format("The Vista TF solver stopped because of an error.")+"\n"+failureMessage.ToString())).SetDataContainerReference(Container);
                        }

                        // Exit code 1 or a "not converged" line gives a message only. The run
                        // still goes on to the NaN check and, if that passes, to registration.
                        if (solverProcess.ExitCode == 1 || hasNotConverged)
                        {
                            // This is an alert to the user that they could be provided with garbage results since the solver
                            // simulation managed to complete but there was a convergence issue. It is therfore important not
                            // to set a failure flag or raise an exception which would lead the user to think the entire solution setup
                            // was wrong - really this is a warning which describes the simulation is not converged.
                            ErrorMessage.showMessage(context, MessageType.Error, "UpdateThroughFlowSolution", Message.Format("The solution is not converged."), null/* Data Reference*/);
                        }

                        // Invalid numbers block the results even when the run reported
                        // convergence.
                        if (hasInvalids)
                        {
                            throw (new UserReadableFailureException(Message.Format("The solution contains invalid numbers.  Please check the input data."))).SetDataContainerReference(Container);
                        }
                        
                        // The restart file is registered and the state set to Clean only after
                        // every check has passed. These happen under one write lock, with the
                        // outputs signal.
                        using (context.ContainerWriteLock(Container))
                        {
                            solution.RegisterRestartFile(context);
                            solution.State = State.Clean;
                            container.SignalOutputsGenerated();
                        }
                    }
                }
                else
                {
                    // A second update that arrives while a run is active is refused with a
                    // message, not an exception.
                    ErrorMessage.showMessage(context, MessageType.Error, "UpdateThroughFlowSolution", Message.Format("Solution cell is already being solved."), null/* Data Reference*/);
                }
            }
        }

        #endregion
    }
}
