// Example of part 083, the ACT add-in of the Fluent solver: it does the solver's part and no more. The solver's
// program (stubs/FluentSolverNative's libFluentSolver.so, loaded into the process's global scope, where the add-in's
// `__Internal` imports find it) starts the add-in as the solver does (FluentAddin.StartAddin, or StartAddinBatch with
// -batch), then runs a journal, a line a step:
//   press <toolbar> <button>   presses a button of the solver's toolbars (the helper library stand-in's); each
//         file=<path> after it answers the next file or folder dialog the press opens, in order;
//   gui                        prints the solver's window: toolbars, buttons, panels;
//   ; ...                      a comment;
//   anything else              a line typed at the solver's console (Scheme, or TUI through ti-menu-load-string).
// Run: dotnet build examples/083_ACTFluent/083_ACTFluent.csproj &&
//      MELMEDEX_USERDATA=$PWD/examples/083_ACTFluent mono examples/083_ACTFluent/bin/Debug/083_ACTFluent.exe examples/083_ACTFluent/solver.journal
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melmedex.ACT.Fluent;

internal static class Program
{
    [DllImport("libc", EntryPoint = "dlopen")]
    private static extern IntPtr LoadGlobal(string file, int flags);

    [DllImport("libc", EntryPoint = "dlerror")]
    private static extern IntPtr LoadError();

    /// <summary>The solver program's own console.</summary>
    [DllImport("__Internal")]
    private static extern void CX_Console(string line);

    [DllImport("Melmedex.ACT.FluentLib")]
    private static extern IntPtr describeGui();

    [DllImport("Melmedex.ACT.FluentLib")]
    private static extern int pressToolbarButton(string toolbar, string name);

    [DllImport("Melmedex.ACT.FluentLib")]
    private static extern void answerDialog([MarshalAs(UnmanagedType.LPWStr)] string path);

    private static int Main(string[] args)
    {
        string folder = AppDomain.CurrentDomain.BaseDirectory;
        // RTLD_NOW | RTLD_GLOBAL: the solver's entry points are the program's own.
        if (LoadGlobal(Path.Combine(folder, "libFluentSolver.so"), 2 | 0x100) == IntPtr.Zero)
        {
            Console.WriteLine(Marshal.PtrToStringAnsi(LoadError()));
            return 1;
        }
        return Run(args, folder);
    }

    /// <summary>The solver once its program is loaded: Mono binds a method's native imports when it compiles it.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static int Run(string[] args, string folder)
    {
        // The solver's installation (its Addins/ACT/act.scm) is the program's folder.
        Environment.SetEnvironmentVariable("AWP_ROOT182", folder);

        bool batch = args.Contains("-batch");
        int started = batch ? FluentAddin.StartAddinBatch("") : FluentAddin.StartAddin("");
        Console.WriteLine("ACT add-in started: {0}", started);
        if (started != 0)
            return started;

        string journal = args.FirstOrDefault(a => a != "-batch");
        foreach (string line in journal == null ? new string[0] : File.ReadAllLines(journal))
        {
            string text = line.Trim();
            if (text.Length == 0 || text.StartsWith(";"))
                continue;
            string[] words = text.Split(' ');
            if (words[0] == "gui")
                Console.Write(Marshal.PtrToStringAnsi(describeGui()));
            else if (words[0] == "press" && words.Length >= 3)
            {
                foreach (string file in words.Skip(3).Where(w => w.StartsWith("file=")))
                    answerDialog(file.Substring(5));
                Console.WriteLine("press {0}/{1}: {2}", words[1], words[2], pressToolbarButton(words[1], words[2]) == 1 ? "done" : "no such button");
            }
            else
                CX_Console(text);
        }
        return 0;
    }
}
