// Stand-in of the host program's start (see README): creates the session, loads the add-ins of the
// parts built next to it and runs a journal.
//
// Journal format, one line a step ('#' starts a comment line, blank lines are skipped):
//
//   Autodyn.CreateSetup Name=Setup -> setup
//       runs the command registered under that name (Namespace.Name, bare name or deprecated
//       alias) with named arguments, prints its outputs and keeps them under the name after "->".
//   Autodyn.GetSetupStatus Container=$setup DefaultState={State: State.UpToDate}
//       $setup is the kept line's main output (its return value, or its only output);
//       $setup.CreatedContainer is one named output of it; $tables[0] the first item of a kept list or set.
//   gui "Import Model..." select=$setup file=/path/model.ad answer=No
//       runs a GUI add-in's operation by its menu text (or class name) the way the host's menus
//       do: select= sets the view's selection (repeatable), and each file= or answer= is the
//       answer of the next dialog the operation opens (a file picker's file, or a message box's
//       Yes/No/OK/Cancel), in order.
//   gui "Delete File" select=$setup view=Data select=$mesh answer=OK
//       view= runs the operation in that view of the workspace (Data, Property) instead of the
//       schematic; the select= that follow it select in that view (in a view showing a tree, a
//       quoted text selects the node of that text, in a table the object of the cell of that text and the cell,
//       in the toolbox the entry of that text, in a diagram the block's cell of that text, which the click selects in
//       its block).
//   select view=Property select="Density"
//       a click in a view: sets its selection the same way, and the add-ins hear of the change.
//   select view=Charts select=$chart point=0
//       point= clicks that point (from 0) of the chart the view shows, on what select= names there: its controller hears it.
//   edit view=TabularDataView row=* column=1 value=7850
//       text typed into a table view's cell (row: the row's label, or its first cell's text where it has no label;
//       column: its number from 0): the view hands it to its table model.
//   drag select=$setup view=Data select="second" onto="first"
//   drag view=Toolbox select="Density" to=Data onto="Structural Steel"
//       a drag with the mouse: select= and view= as in a gui line give what is dragged, to= the view dropped on (else
//       the same) and onto= its node or row (its text or a kept value). The view calls its model's OnDragEnter and
//       OnDragMove, then OnDragDrop where the model set a drop effect (else the line fails: the drop is refused).
//
// Values: $name / $name.Output, "quoted text", {Key: Value, ...} for dictionaries, [Value,...] for lists, and for a
// parameter of type object an enum member as EnumType.Member, a number, true/false or text; for a container, its name
// as printed (Container=Analysis#1: the project's container of that name, as a later start's journal finds it).
// Other values are converted to the parameter's type (numbers, booleans, enum members by name); the Value of
// SetEntityProperty Entity=$x PropertyName=Name Value=... to the type of that entity's property, as the host's
// scripting converts what a script assigns.
// An error is printed with its line number and line; the run goes on, and the exit code is the
// number of failed lines.
using System;
using System.IO;

namespace Melmedex.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Host.exe <journal>");
                return 2;
            }
            JournalRunner runner = new JournalRunner(Console.Out);
            runner.LoadAddins(Path.GetDirectoryName(typeof(Program).Assembly.Location));
            int failed = runner.Run(File.ReadAllLines(args[0]));
            runner.Exit();
            runner.UnloadAddins();
            return failed;
        }
    }
}
