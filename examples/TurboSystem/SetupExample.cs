// Example: the host's part for the turbomachinery setup. Usage:
//   mono TurboSystem.exe setup [ControlName=text | ButtonName | map=file ...]
// opens the setup form on a new setup component with one fluid-flow system downstream, and takes each step
// in turn: types the text into the named box and leaves it, presses the named button, or, for map=, runs
// the fluid-flow system on the design points written so far (its solver's answers: lines of
// "speed% mass-flow P0-ratio efficiency time-steps"; a point with no line stays unsolved).
// Then it reads the results, shows all systems, prints the results table and saves PerformanceMap.csv.
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Framework;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.Host;
using Melmedex.TurboSystem.TurboSetupGUI;

namespace Melmedex.TurboSystem.Example
{
    public static class SetupExample
    {
        public static int Run(Session session, string[] args)
        {
            Project project = session.Project;
            IFullContext context = session.CommandManager.RootContext;
            TurboSetup setup = new TurboSetup(project, "Turbo Setup");
            FluidFlowSystem system = new FluidFlowSystem(project, "Turbo Fluid Flow", setup);
            SetupForm form = new SetupForm(setup, context);
            form.Show();
            Application.DoEvents();
            FormDriver.Activate(form);
            for (int i = 1; i < args.Length; i++)
            {
                string[] pair = args[i].Split(new[] { '=' }, 2);
                if (pair[0] == "map")
                    Solve(context, setup, system, File.ReadAllLines(pair[1]));
                else if (pair.Length == 2)
                    FormDriver.Type(form, pair[0], pair[1]);
                else
                    FormDriver.Click(form, pair[0]);
            }
            for (int s = 0; s < setup.MaxSpeedlines; s++)
                for (int m = 0; m < setup.MaxFlowrates; m++)
                    if (setup.OperatingPts[s][m] != null)
                        Console.WriteLine("DP" + setup.OperatingPts[s][m].Name + ": speed " + setup.Speeds[s] + " %, mass flow " + project.GetProperty(setup.GetDataReference(), "Speed" + (s + 1) + "MassFlow" + (m + 1)));

            FormDriver.Click(form, "btnReadResults");
            ListBox systems = (ListBox)FormDriver.Find(form, "tffSystemsList");
            for (int i = 0; i < systems.Items.Count; i++)
                systems.SetSelected(i, true);
            Application.DoEvents();
            string error = FormDriver.Find(form, "lblErrorMsg").Text;
            if (error.Length > 0)
                Console.WriteLine("error: " + error);
            Console.WriteLine(FormDriver.Find(form, "rtbResultsTable").Text);

            string csv = Path.Combine(project.FileManager.GetUserFilesDirectoryPath(), "PerformanceMap.csv");
            FormDriver.ClickSaving(form, "graphToolStrip", "btnSave");
            if (File.Exists(csv))
                Console.Write(csv + ":\n" + File.ReadAllText(csv));
            form.Close();
            return 0;
        }

        /// <summary>The fluid-flow system's solve of each design point of the map: the answer on the map's line for its speed and mass flow.</summary>
        private static void Solve(IFullContext context, TurboSetup setup, FluidFlowSystem system, string[] map)
        {
            Solve(context, system, setup.BaseDutyPoint, 100, setup.MassFlow, map);
            for (int s = 0; s < setup.MaxSpeedlines; s++)
                for (int m = 0; m < setup.MaxFlowrates; m++)
                    if (setup.OperatingPts[s][m] != null)
                        Solve(context, system, setup.OperatingPts[s][m], setup.Speeds[s], (Quantity)context.Project.GetProperty(setup.GetDataReference(), "Speed" + (s + 1) + "MassFlow" + (m + 1)), map);
        }

        private static void Solve(IFullContext context, FluidFlowSystem system, DataReference point, int speed, Quantity flow, string[] map)
        {
            foreach (string line in map)
            {
                string[] v = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (v.Length == 5 && int.Parse(v[0]) == speed && Math.Abs(double.Parse(v[1], CultureInfo.InvariantCulture) - flow.GetConvertedValue("kg s^-1")) < 1e-6)
                    system.Solved(context, point, new Quantity(double.Parse(v[1], CultureInfo.InvariantCulture), "kg s^-1"),
                        double.Parse(v[2], CultureInfo.InvariantCulture), double.Parse(v[3], CultureInfo.InvariantCulture), int.Parse(v[4]));
            }
        }
    }
}
