/*
 * Refreshes or updates a meshing container from its upstream containers. Execute sets a solver
 * flag from the container's transfer data and reads the mesh reference and its Connections map
 * under a write lock. It then walks each upstream container across five upstream data types and
 * retrieves data for every reference that has a connection key, passing the result to
 * UpdateProject. UpdateProject uses an open connection on the stored port when one is found. It
 * starts a process instead when the port is zero, is reset by its checks, or the connection
 * returns an empty reply. With the solver flag it ends with a file transfer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ParameterManager;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Message = Melmedex.Core.Locale.Message;
using Process = System.Diagnostics.Process;

namespace Melmedex.ICEMCFD
{
  [Command("Refresh")]
  public class RefreshCommand:
    ICommand
  {
    [Parameter]
    public DataContainerReference Container;

    [Parameter(IsOptional = true, Default = false)]
    public bool Update;

    /// <summary>
    /// When null, Execute overwrites it with the modified upstream containers of Container.
    /// </summary>
    [Parameter(IsOptional = true, Default = null)]
    public IEnumerable<DataContainerReference> UpstreamList;


    public void Execute(IFullContext context)
    {
      // solver becomes true only when Update is set and the transfer object holds at least one
      // Guid; any exception during the lookup leaves it false.
      bool solver = false;
      if (Update)
      {
        DataObjectContainer cont;
        using (context.ContainerReadLock(Container))
          cont = context.Project.GetContainerObject(Container, Addin.ContainerKey) as
            DataObjectContainer;
        try
        {
          var transfer = cont.GetDataObject<TransferData>(Constants.MeshingTransferType);
          if (transfer.Guids.Count > 0)
            solver = true;
        }
        catch
        {
        }
      }

      DataReference myMesh = null;
      Dictionary<DataReference, Guid> con = null;
      using (context.ContainerWriteLock(Container))
      {
        // Takes the first reference of the meshing transfer type; its Connections property maps
        // upstream data references to the Guid keys passed to RetrieveData.
        myMesh =
          ListOperations.First(context.Project.GetDataReferencesByType(Container, Constants.MeshingTransferType));
        con =
          (Dictionary<DataReference, Guid>)context.Project.GetProperty(myMesh, "Connections");
      }

      if (UpstreamList == null)
        UpstreamList =
          GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container, null);
      // iType grows by five for each upstream container, so it stays zero only when UpstreamList
      // is empty.
      var iType = 0;
      foreach (var container in UpstreamList)
      {
        foreach (var dataType in new[]
        {
          Constants.UpstreamGeometryType,
          Constants.UpstreamModelerType,
          Constants.UpstreamMeshType,
          Constants.UpstreamMechType,
          Constants.UpstreamFluentType
        })
        {
          iType++;
          IEnumerable<DataReference> upstreams;
          using (context.ContainerReadLock(container))
            upstreams = context.Project.GetDataReferencesByType(container, dataType);
          foreach (DataReference fileRef in upstreams)
            if (con.ContainsKey(fileRef))
            {
              ArgumentDictionary arguments = new ArgumentDictionary();
              arguments.Add("Entity", fileRef);
              arguments.Add("ConnectionKey", con[fileRef]);
              // The Output is filled by the RetrieveData invocation and read back with Get for
              // UpdateProject.
              Output<DataReference> data = new Output<DataReference>();
              arguments.Add("Data", data);
              context.InvokeMethodAndWait(fileRef, "RetrieveData", arguments);
              UpdateProject(context, myMesh, data.Get(), Update, solver);
            }
        }
      }

      // With no upstream containers the container is signalled refreshed directly, and with Update
      // the project update still runs with a null file reference.
      if (iType == 0)
      {
        var cont = context.Project.GetContainerObject(Container, Addin.ContainerKey) as
          DataObjectContainer;
        using (context.ContainerWriteLock(Container))
        {
          cont.SignalRefreshed();
        }

        if (Update)
          UpdateProject(context, myMesh, null, Update, solver);
      }
    }

    /// <summary>
    /// Uses the open connection only while port stays above zero; the process check or the design
    /// point check resetting port to 0 forces the process path below.
    /// </summary>
    private void UpdateProject(IFullContext context, DataReference meshData, DataReference fileRef,
      bool update, bool solver)
    {
      int port = 0;
      bool subsets = false;
      IC ic = new IC();
      using (context.ContainerReadLock(meshData.Container))
      {
        port = (int)context.Project.GetProperty(meshData, "Port");
        if (!ic.ProcessIsRunning((int)context.Project.GetProperty(meshData, "PID"), port))
          port = 0;
        subsets = (bool)context.Project.GetProperty(meshData, "Subsets");
        if (port > 0)
          if (!ic.IsCurrentDesignPoint(context))
            port = 0;
      }

      string script = "";
      string commands = "";
      string parameters = RetrieveParameterCommand.InvokeAndWait(context, Container,
        "", 1);
      bool isPlaneMesh = false;
      double scale = 1.0;
      List<string> guids = null;
      // guids is non-null only when solver is set; it feeds the connection command, Run and
      // TransferFile.
      if (solver)
      {
        var cont = context.Project.GetContainerObject(Container, Addin.ContainerKey) as
          DataObjectContainer;
        var transfer = cont.GetDataObject<TransferData>(Constants.MeshingTransferType);
        guids = new List<string>(transfer.Guids.Values);
      }

      DateTime start = DateTime.MinValue;
      if (fileRef != null)
      {
        // script and commands are filled only when a file reference is given, and the subset flag
        // is appended only to non-empty commands.
        script = ic.Upstream(context, fileRef, port > 0, ref commands,
          ref isPlaneMesh);

        if (!string.IsNullOrEmpty(commands))
          commands +=
            " GeometryImportCreateSubset " + (subsets ? "True" : "False");
      }

      if (port > 0 && Addin.ConnectionList.TryGetValue(port, out var connection))
      {
        if (!string.IsNullOrEmpty(parameters))
          connection.SendCommand("ic_wb2_update_global_properties " + parameters);

        // A file reference without a script skips the update and sends an error message over the
        // connection instead.
        if (!string.IsNullOrEmpty(script) || fileRef == null)
        {
          string result = "";
          // result is the properties reply when commands were sent for a file, "11" for commands
          // without a file, "12" when there are none; only a leading 1 lets the refresh be
          // signalled.
          if (!string.IsNullOrEmpty(commands))
          {
            if (fileRef != null)
              result = connection.SendCommand("ic_wb2_update_properties " + commands);
            else
              result = "11";
          }
          else
            result = "12";

          string exec = update ? "ic_wb2_update" : "ic_wb2";
          if (fileRef != null)
            exec += string.Format(" \"{0}\"", ic.Regularize(script));

          if (solver)
          {
            var gl = ic.Solver(guids);
            if (gl.Count > 0)
            {
              // With no file, an empty quoted script argument precedes the solver list.
              if (fileRef == null)
                exec += " \"\"";

              exec += " " + ic.ListToString(gl);
            }
          }

          start = DateTime.Now;
          string refresh = connection.SendCommand(exec);
          bool refreshed = false;
          if (result.StartsWith("1"))
          {
            // Accepted replies: a leading 1 without update; a leading 3, 6 or 7 with update.
            // Update signals Updated after output parameters, refresh signals Refreshed then
            // Modified.
            if ((!update && refresh.StartsWith("1")) ||
                (update && (refresh.StartsWith("3") || refresh.StartsWith("6") ||
                            refresh.StartsWith("7"))))
            {
              if (update)
                ic.OutputParameters(context, Container);
              var cont = context.Project.GetContainerObject(Container, Addin.ContainerKey) as
                DataObjectContainer;
              using (context.ContainerWriteLock(Container))
              {
                if (update)
                  cont.SignalUpdated();
                else
                {
                  cont.SignalRefreshed();
                  cont.SignalModified();
                }
              }

              refreshed = true;
            }
          }

          // A non-empty but unaccepted reply keeps port and does not start a process.
          if (!refreshed && refresh == "")
          {
            // something wrong with the connection, need to start process
            port = 0;
          }
        }
        else
          connection.SendCommand("ic_mess \"Can't get upstream data.\\n\" red");
      }

      // Reached only when port was zero or zeroed above; a port with no entry in ConnectionList
      // skips both paths.
      if (port == 0)
      {
        // The process is disposed after its parameters are output and its exit code is signalled;
        // a file reference without a script throws a user exception.
        if (!string.IsNullOrEmpty(script) || fileRef == null)
        {
          Process proc;
          using (context.ContainerReadLock(meshData.Container))
            proc = ic.Run(context, Container, 0, script, commands, parameters, update, guids);
          using (proc)
          {
            ic.OutputParameters(context, Container);
            ic.Signal(context, Container, proc.ExitCode);
          }
        }
        else
          throw new Melmedex.Addins.Infrastructure.Exceptions.AddinUserException(Message.Format(
            "Can't get upstream data."));
      }

      // The plane flag is read from the container only when no file was retrieved; start stays
      // DateTime.MinValue unless a command was sent over the connection.
      if (solver)
      {
        if (fileRef == null)
          isPlaneMesh = ic.Plane(context, Container);
        scale = ic.Scale(context, Container);
        ic.TransferFile(context, meshData, isPlaneMesh, scale, guids, start);
      }
    }
  }
}
