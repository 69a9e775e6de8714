// Example: the host's part for a turbomachinery design tool. Usage:
//   mono TurboSystem.exe rtd|ccd [ControlName=text ...]   or   mono TurboSystem.exe afd [Property=value ...]
// opens the tool's form on a new design entity, types each text into the named control (a check box or
// radio button takes true/false, a list its item index), presses Calculate and prints the result labels.
// The axial fan tool has no form: its inputs are set as properties of its design entity.
// The turbomachinery setup: mono TurboSystem.exe setup ... (see SetupExample.cs).
using System;
using System.Windows.Forms;
using Melmedex.Core.Commands;
using Melmedex.Core.Framework;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.Host;

namespace Melmedex.TurboSystem.Example
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Session session = new Session();
            Project project = session.Project;
            IFullContext context = session.CommandManager.RootContext;
            Form form;
            string prefix;
            switch (args.Length > 0 ? args[0] : "")
            {
                case "rtd":
                    RTDBladeDesign design = new RTDBladeDesign(project, "RTD");
                    form = new Melmedex.TurboSystem.RTDGUI.GUIForm(design, context);
                    prefix = "lbl";
                    break;
                case "ccd":
                    CCDBladeDesign compressor = new CCDBladeDesign(project, "CCD");
                    form = new Melmedex.TurboSystem.CCDGUI.GUIForm(compressor, context);
                    prefix = "lbl";
                    break;
                case "afd":
                    // No form: the inputs are set on the design entity and its update is run, as the host does.
                    AFDFanDesign fan = new AFDFanDesign(project, "AFD");
                    for (int i = 1; i < args.Length; i++)
                    {
                        string[] pair = args[i].Split(new[] { '=' }, 2);
                        fan.SetProperty(context, pair[0], pair[1]);
                    }
                    fan.UpdateBladeDesign(context, fan.GetDataReference().Container);
                    foreach (string result in new[] { "Power", "Torque", "PressureRatio", "EtaTT", "EtaTS", "EtaTSPipe", "FlowCoefficient", "Loading" })
                        Console.WriteLine(result + " = " + project.GetProperty(fan.GetDataReference(), result));
                    return 0;
                case "setup":
                    return SetupExample.Run(session, args);
                default:
                    Console.Error.WriteLine("usage: TurboSystem.exe rtd|ccd [Control=text ...] | afd [Property=value ...] | setup [Control=text | Button | map=file ...]");
                    return 2;
            }
            form.Show();
            Application.DoEvents();
            FormDriver.Activate(form);
            for (int i = 1; i < args.Length; i++)
            {
                string[] pair = args[i].Split(new[] { '=' }, 2);
                FormDriver.Enter(form, pair[0], pair[1]);
            }
            FormDriver.Click(form, "btnCalculate");
            string error = FormDriver.Find(form, "lblErrorMsg").Text;
            if (error.Length > 0)
                Console.WriteLine("error: " + error);
            FormDriver.PrintLabels(form, prefix, Console.Out);
            form.Close();
            return 0;
        }
    }
}
