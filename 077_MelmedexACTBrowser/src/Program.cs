/*
 * Entry point of the browser helper process. It reads the host's port from -port, connects back to
 * the host's remoting endpoint on localhost, registers a Controller there and then runs the native
 * event loop on the main thread. A background thread watches the parent process and closes the
 * native library once that process has exited. Parent lookup uses a Toolhelp snapshot on Windows
 * and /proc on Unix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;

namespace Melmedex.ACT.Browser
{
  using Melmedex.ACT.Interfaces.System;

  internal static class Program
  {
    private static TcpChannel _ipcChannel;

    public static int Port { get; set; }
    public static string Name { get; set; }
    public static long ParentId { get; set; }
    public static Controller Controller { get; private set; }

    [STAThread]
    private static void Main(string[] args)
    {
      Port = 0;
      int n = args.Count();
      for (int i = 0; i < n; i++)
      {
        var arg = args[i];
        // Takes the value that follows -port; without a nonzero port, the process exits at once.
        if (arg == "-port")
        {
          i++;
          arg = args[i];
          Port = int.Parse(arg);
        }
      }
      if (Port == 0) return;
      // The Full filter level lets incoming calls carry object references, such as the containers
      // passed to CreateBrowser, which the default Low level refuses.
      var serverProvider = new BinaryServerFormatterSinkProvider
      {
        TypeFilterLevel = TypeFilterLevel.Full
      };
      var clientProvider = new BinaryClientFormatterSinkProvider();
      IDictionary props = new Hashtable();
      // Port 0 lets the system pick a free port for this side's channel, and rejectRemoteRequests
      // accepts calls only from the local machine.
      props["port"] = 0;
      props["name"] = "ACTBrowser";
      props["rejectRemoteRequests"] = true;
      _ipcChannel = new TcpChannel(props, clientProvider, serverProvider);
      ChannelServices.RegisterChannel(_ipcChannel, false);

      var url = $"tcp://localhost:{Port}/ACTBrowserContainer.rem";
      var uri = new Uri(url);

      var container = RemotingServices.Connect(typeof(IACTBrowserHost), uri.ToString()) as IACTBrowserHost;
      Controller = new Controller(container);

      // Registration hands the host a proxy to the Controller. Start blocks afterwards, so the
      // exit watcher has to be started before it.
      container.RegisterController(Controller);
      Thread thread = new Thread(WaitForExitProcess);
      thread.Start();
      Controller.Start();
    }

    private static void WaitForExitProcess()
    {
      Process parent = GetParentProcess(Process.GetCurrentProcess());
      // Polls the parent once a second. A null parent, which results when the lookup found none,
      // skips the loop and closes immediately.
      while (parent != null && !parent.WaitForExit(1000))
      {
        if (parent.HasExited)
          break;
        // Mono returns from WaitForExit at once for a process that is not its child.
        Thread.Sleep(1000);
      }
      Controller.Close();
    }

    private static Process GetParentProcess(Process p)
    {
      Process parentProcess;
      if (Environment.OSVersion.Platform == PlatformID.Unix)
      {
        parentProcess = GetParentProcessLinux(p);
      }
      else
      {
        parentProcess = GetParentProcessWindows(p);
      }
      return parentProcess;
    }

    /// <summary>
    /// Windows parent lookup: walks a process snapshot until it finds the entry for the given
    /// process id, then opens that entry's parent id.
    /// </summary>
    private static class WindowsProcessHelper
    {
      [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
      private struct PROCESSENTRY32
      {
        const Int32 MAX_PATH = 260;
        internal UInt32 dwSize;
        readonly UInt32 cntUsage;
        internal readonly UInt32 th32ProcessID; // this process
        readonly IntPtr th32DefaultHeapID;
        readonly UInt32 th32ModuleID;
        readonly UInt32 cntThreads;
        internal readonly UInt32 th32ParentProcessID; // Parent process ID
        readonly Int32 pcPriClassBase;
        readonly UInt32 dwFlags;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
        readonly String szExeFile;
      };

      [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
      static extern IntPtr CreateToolhelp32Snapshot(UInt32 dwFlags, UInt32 th32ProcessID);

      [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
      static extern Boolean Process32First(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);

      [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
      static extern Boolean Process32Next(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);

      [DllImport("kernel32", SetLastError = true)]
      static extern Boolean CloseHandle(IntPtr hObject);

      internal static Process GetParentProcess(Process proc)
      {
        Process parentProcess = null;
        // Take a snapshot of all running processes
        var pe32 = new PROCESSENTRY32();
        // dwSize must be set to the struct size before Process32First is called, or the walk
        // fails.
        pe32.dwSize = (UInt32)Marshal.SizeOf(typeof(PROCESSENTRY32));
        // CreateToolhelp32Snapshot(2) : TH32CS_SNAPPROCESS 0x00000002
        IntPtr hSnapshot = CreateToolhelp32Snapshot(2, (UInt32)proc.Id);
        // Get the first process
        if (Process32First(hSnapshot, ref pe32))
        {
          // Walk through all processes
          do
          {
            // Find the current process parent
            Process curProcess = null;
            try
            {
              curProcess = Process.GetProcessById((int)pe32.th32ProcessID);
            }
            catch (ArgumentException)
            {
              // A process that has exited since the snapshot makes GetProcessById throw. Inside a
              // do-while, continue jumps to the Process32Next condition, so the walk carries on.
              continue;
            }
            if (curProcess != null)
            {
              if (curProcess.Id == proc.Id)
              {
                // Retrieve process' parent process
                try
                {
                  parentProcess = Process.GetProcessById((int)pe32.th32ParentProcessID);
                }
                catch (ArgumentException)
                {
                  // If the parent has already exited, the walk continues past this entry and
                  // parentProcess stays null.
                  continue;
                }
                break;
              }
            }
          } while (Process32Next(hSnapshot, ref pe32));
        }
        CloseHandle(hSnapshot);
        return parentProcess;
      }
    }
    private static Process GetParentProcessWindows(Process process)
    {
      Process parentProcess = WindowsProcessHelper.GetParentProcess(process);
      return parentProcess;
    }

    private static Process GetParentProcessLinux(Process process)
    {
      Process parentProcess = null;
      using (StreamReader fileReader = new StreamReader(string.Format("/proc/{0}/status", process.Id)))
      {
      String line = "";
      while ((line = fileReader.ReadLine()) != null)
      {
        if (line.StartsWith("PPid:"))
        {
          // The status line has the form "PPid:\t1234". Split() with no arguments splits on
          // whitespace, so element 1 is "1234".
          parentProcess = Process.GetProcessById(Convert.ToInt32(line.Split().ToArray()[1].Trim()));
          break;
        }
      }
      }
      return parentProcess;
    }

    private static object _lock = new object();
  }
}
