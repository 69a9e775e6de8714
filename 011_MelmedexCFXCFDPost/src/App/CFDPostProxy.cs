/*
 * Drives the CFD-Post process by sending it CCL command text. The load methods build a command,
 * start Post only when there is something to send, send it, and pass any failure to
 * HandleErrorCondition with its own message. Project properties are read under container read
 * locks to get file locations and VistaTF machine settings. LoadVistaTFResultsCCL turns those
 * settings into a script that reads a session file and calls a report macro. Incoming SAVD
 * messages are caught to report saved .cst state files to the results data source, and every other
 * message goes to the base class.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Reflection;

using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Preference;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Utils;
using static Melmedex.CFX.Foundation.Utils.AppData;
using Melmedex.CFX.Foundation.CUEProtocol;

using Melmedex.ProjectSchematic;

using Melmedex.CFX.CFDPost.Data;
using Melmedex.CFX.CFDPost.Commands;

namespace Melmedex.CFX.CFDPost.App
{
  internal class CFDPostProxy : CUEApplicationProxy
  {
    /// <summary>
    /// Defines CFD-Post construction code base
    /// </summary>
    internal class CFDPostConstructor : IApplicationConstructor
    {
      /// <summary>
      /// The constructor is private, so instances come from this factory, which is registered with
      /// the application manager.
      /// </summary>
      IApplicationProxy IApplicationConstructor.GetApplication()
      {
        return new CFDPostProxy();
      }
    }

    /// <summary>
    /// Built once for each proxy and reused by every LoadResults call.
    /// </summary>
    private string _loadResultsErrorString = Message.Format("Error loading results data.");

    /// <summary>
    /// private constructor
    /// </summary>
    private CFDPostProxy() : base() { }

    /// <summary>
    /// Puts the application into a state where it is ready to recieve client Ccl commands.
    /// </summary>
    private void Start()
    {
      base.Start(true);
    }

    public override void LoadApplication()
    {
      if (!Running)
      {
        Start();
      }
    }

    internal void OpenStateFile(IFullContext context, DataReference PostStateFile)
    {
      if (!Running)
      {
        Start();
      }
      StringBuilder ccl = new StringBuilder();

      string stateLoc;
      // Location is read under the state file container's read lock, and the lock is released
      // before the CCL is sent.
      using (context.ContainerReadLock(PostStateFile.Container))
        stateLoc = (string)(context.Project.GetProperty(PostStateFile, "Location"));

      // mode=overwrite replaces the current Post state. The path goes through ParseCCLFileName
      // before it is put into the command.
      ccl.AppendFormat(@">readstate filename={0}, mode=overwrite, load=false, loadnoworkbench=true, keepexpressions=true", ParseCCLFileName(stateLoc));

      HandleErrorCondition(this.SendCCL(ccl.ToString(), false), Message.Format("Error loading Results state."));
    }

    internal void UnloadResults(IFullContext context, List<int> deletedResults)
    {
      // An empty list or a stopped application returns at once. Unlike the load methods, this one
      // never starts Post.
      if (deletedResults.Count == 0 || !Running) return;

      StringBuilder ccl = new StringBuilder();
      foreach (int deletedResult in deletedResults)
      {
        // Each id gets its own newline-terminated line, so the whole batch goes out in one SendCCL
        // call. For example, ids [2,5] give '>wbunload id=2' and '>wbunload id=5'.
        ccl.AppendFormat(">wbunload id={0}\n", deletedResult);
      }

      if (ccl.Length > 0)
      {
        HandleErrorCondition(SendCCL(ccl.ToString()), Message.Format("Error unloading results data."));
      }
    }

    internal void LoadResults(IFullContext context, string systemName, int ID, string fileName, List<string> options, bool forceReload)
    {
      StringBuilder ccl = new StringBuilder();
      // An empty file name leaves the builder empty, so nothing is sent and Post is not started.
      if (fileName.Length > 0)
      {
        fileName = ParseCCLFileName(fileName);

        string optionsCCL = "";
        if (options != null && options.Count > 0)
        {
          foreach (string option in options)
          {
            // Example: options [a,b], forceReload true, ID 3 and case S give '>wbload filename=f,
            // id=3, case=S, option=a, option=b, forceReload=true'.
            optionsCCL = optionsCCL + ", option=" + option;
          }
        }
        if (forceReload) optionsCCL += ", forceReload=true";
        ccl.AppendFormat(">wbload filename={0}, id={1}, case={2}{3}\n", fileName, ID, systemName, optionsCCL);
      }

      if (ccl.Length > 0)
      {
        // Post is started only when there is a command to send.
        if (!this.Running)
        {
          Start();
        }
        HandleErrorCondition(SendCCL(ccl.ToString()), _loadResultsErrorString);
      }
    }

    internal void LoadVistaTFResults(IFullContext context, System.Collections.Generic.IEnumerable<DataReference> vistaTFResults)
    {
      StringBuilder ccl = new StringBuilder();
      // All the CCL is built before Post is started. An empty result, from no results or from the
      // loop stopping at its first item, sends nothing.
      ccl.Append(LoadVistaTFResultsCCL(context, new DataReferenceSet(vistaTFResults)));

      if (ccl.Length > 0)
      {
        if (!this.Running)
        {
          Start();
        }
        HandleErrorCondition(SendCCL(ccl.ToString()), Message.Format("Error loading VistaTF results"));
      }
    }

    internal string LoadVistaTFResultsCCL(IFullContext context, DataReferenceSet VistaTFResults)
    {
      StringBuilder ccl = new StringBuilder();

      string productName = String.Empty;

      // Each result adds one readsession block and one CreateVistaTFReport call. Read locks are
      // taken per container and released between reads.
      foreach (DataReference vistaTFResult in VistaTFResults)
      {
        DataReference resFile = null;
        using (context.ContainerReadLock(vistaTFResult.Container))
        {
          resFile = (DataReference)context.Project.GetProperty(vistaTFResult, "ResultsFile");
          // break leaves the whole loop, so this result and every later one are skipped. Only the
          // blocks already appended are returned.
          if (resFile == null)
          {
            // results were never all loaded into Post - so just forget it
            break;
          }
        }

        string loc;
        using (context.ContainerReadLock(resFile.Container))
        {
          bool exists = (bool)context.Project.GetProperty(resFile, "Exists");
          // A missing results file likewise stops processing of all remaining results.
          if (exists == false)
          {
            // results are better all present to be reloaded into Post - so just forget it
            break;
          }
          loc = (string)context.Project.GetProperty(resFile, "Location");
        }

        // The file's base name and directory become the fourth and fifth macro arguments.
        String baseName = System.IO.Path.GetFileNameWithoutExtension(loc);

        String dirName = System.IO.Path.GetDirectoryName(loc);
        if (dirName.StartsWith(@"\\")) // dirName for UNC paths is missing the double backslash
        {
          dirName = @"\\" + dirName;
        }

        // machineName is created now so that it does not get stored in the file because it can change between sessions
        string machineName = FoundationAddin.GetSystemDisplayName(context, vistaTFResult.Container).Replace('_', ' ');

        var machineType = VistaTF.MachineType.Unknown;
        int bladeRows = 1;

        // Fetched before the read lock below, and used later to find the VistaTFSetup container.
        SourceContainerDictionary sourceContainers = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, vistaTFResult.Container);

        using (context.ContainerReadLock(vistaTFResult.Container))
        {
          string expressionPrefix = String.Empty;
          // Only the first VistaTFSolution reference is used. If there is none, productName keeps
          // the previous iteration's value, or stays empty on the first pass.
          DataReference solutionDataReference = ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(vistaTFResult.Container, "VistaTFSolution"));
          if (solutionDataReference != null)
          {
            DataContainerReference solutionDataContainer = solutionDataReference.Container;
            DataReference solutionOptionsDataReference = null;
            solutionOptionsDataReference = ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(solutionDataContainer, "SolutionOptionsDataEntity"));
            if (solutionOptionsDataReference != null)
            {
              expressionPrefix = (string)context.Project.GetProperty(solutionOptionsDataReference, "ExpressionPrefix");
            }

            // The Expression prefix get converted to a ccl variable $IQvs so replace underscores with spaces.
            // Also replace dash with space as it would cause a error in the ccl variable
            productName = expressionPrefix.Replace('_', ' ');
            // Example: the prefix 'Rotor_37-A' becomes 'Rotor 37 A'.
            productName = productName.Replace('-', ' ');
          }
        }

        // Without a VistaTFSetup source, machineType stays Unknown and bladeRows stays 1, which
        // selects the generic report with one blade row.
        if (sourceContainers.ContainsKey("VistaTFSetup"))
        {
          // Get the setup container and then read its properties to determine machine type and number of blade rows
          DataContainerReference machineDefinitionContainerReference = ListOperations.First<DataContainerReference>(sourceContainers["VistaTFSetup"]);
          DataReference setupDataReference = null;
          using (context.ContainerReadLock(machineDefinitionContainerReference))
            setupDataReference = ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(machineDefinitionContainerReference, "VistaTFSetup"));
          // A setup container with no setup reference throws, which abandons the whole CCL build
          // instead of skipping this result.
          if (setupDataReference != null)
          {
            using (context.ContainerReadLock(setupDataReference.Container))
            {
              machineType = (VistaTF.MachineType)context.Project.GetProperty(setupDataReference, "MachineTypeOption");
              bladeRows   = (int)context.Project.GetProperty(setupDataReference, "NumBladeRows");
            }
          }
          else
            throw new System.ApplicationException("Cannot find the Setup data to process the Vista TF results.");
        }

        // Determine the appropriate session file based on the machine type
        string sessionFileName = null;
        // Axial and rotary compressors share one session file. Unknown and any unlisted type fall
        // through to the generic report.
        switch (machineType)
        {
          case VistaTF.MachineType.AxialCompressor:
          case VistaTF.MachineType.RotaryCompressor:
            sessionFileName = "VistaTFAxialCompressorReport.cse";
            break;
          case VistaTF.MachineType.CentrifugalCompressor:
            sessionFileName = "VistaTFCentrifugalCompressorReport.cse";
            break;
          case VistaTF.MachineType.RadialTurbine:
            sessionFileName = "VistaTFRadialTurbineReport.cse";
            break;
          case VistaTF.MachineType.Pump:
            sessionFileName = "VistaTFPumpReport.cse";
            break;
          case VistaTF.MachineType.HydraulicTurbine:
            sessionFileName = "VistaTFHydraulicTurbineReport.cse";
            break;
          default:
            sessionFileName = "VistaTFGenericReport.cse";
            break;
        }
        // Doubled braces are String.Format escapes for literal CCL braces. The script reads the
        // session file from VISTA_TF_LOCAL_REPORT_DIR when that variable is defined, and otherwise
        // from PostReports under CUE_LOCAL_DATA_DIR. Arguments {1} to {4} are quoted strings,
        // while {5}, the blade row count, is a bare number.
        string ccl_map_file_string = "!if (defined $ENV{{VISTA_TF_LOCAL_REPORT_DIR}}) {{\n" +
                                        "> readsession filename=$ENV{{VISTA_TF_LOCAL_REPORT_DIR}}/{0}\n" +
                                        "!}}\n" +
                                        "!else {{\n" +
                                        "> readsession filename=$ENV{{CUE_LOCAL_DATA_DIR}}/PostReports/{0}\n" +
                                        "!}}\n" +
                                        "!CreateVistaTFReport( '{1}', '{2}', '{3}', '{4}', {5} );\n";

        ccl.AppendFormat(ccl_map_file_string, sessionFileName, productName, machineName, baseName, dirName, bladeRows);
        Console.WriteLine(ccl);
      }
      return ccl.ToString();
    }


    internal void SaveStateFile(IProtectedContext context, string fileName)
    {
      // Unlike the load methods, saving never starts Post; calling it while Post is stopped
      // throws.
      if (!Running)
      {
        throw new InvalidOperationException("Cannot save state file, not running!");
      }

      StringBuilder ccl = new StringBuilder();
      ccl.AppendFormat("> savestate filename={0}, mode=overwrite", ParseCCLFileName(fileName));
      HandleErrorCondition(SendCCLNoACLE(ccl.ToString()), Message.Format("Error saving Results state."));
    }

    protected override bool ProcessMsg(CUEProtocol.Message msg)
    {
      // SAVD data has the form 'path,type'.
      if (msg.Code == "SAVD")
      {
        string msgData = String.Format("{0}: Save message received: {1}", Name, msg.Data);
        DebugComms(msgData);

        // The data is split at the last comma so that a path containing commas stays whole. For
        // example, 'C:\a,b\run.cst,cst' gives the path 'C:\a,b\run.cst' and the type 'cst'.
        string filename = msg.Data.Substring(0, msg.Data.LastIndexOf(','));
        string fileType = msg.Data.Substring(msg.Data.LastIndexOf(',') + 1);

        FileInfo fileInfo = FileNameUtils.GetFileInfo(filename);
        // An unresolvable path is logged and still returns true, whereas a non-cst type returns
        // false.
        if (fileInfo == null)
        {
          Debug.WriteLine("Invalid path,type info provided from CFX-Post: " + msg.Data);
          return true;
        }

        if (fileType != "cst")
        {
          string ignoringMsg = String.Format("{0}: Ignoring non-cst FILE message from Post for  {1}", Name, filename);
          DebugComms(ignoringMsg);
          return false;
        }
        // The acquired data must be a CFDResultsSource or this cast throws. It receives the saved
        // file together with the proxy's context.
        CFDResultsSource postSource = (CFDResultsSource)AcquiredData;
        postSource.StateFileSaved(Context, fileInfo);

        return true;
      }
      else
        return base.ProcessMsg(msg);
    }

    protected override ICUEAppRunInfo GetAppInfo(string workingDirectory)
    {
      // The application's work directory comes from the ProjectPermanentFilesFolder preference.
      String projDir = (String)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(Context, "ProjectPermanentFilesFolder");

      return new CFDPostAppInfo(projDir);
    }

    public override string Name { get { return "CFD-Post"; } }
  }
}
