/*
 * Exports a user load's tabulated values to a file the user picks. After a save dialog, it writes
 * a tab-separated header of time and the load property with its unit. It then writes one row per
 * time value, pairing each time with the value at the same index, and passes the finished file to
 * Process.Start.
 */
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.UI.Toolkit;
using System;
using System.IO;
using System.Diagnostics;


namespace LSDynaSolverExtension
{
    public static class LoadUtils
    {


        public static void OnExportFile(IMechanicalExtAPI api, IMechanicalUserLoad load, ISimProperty loadproperty, IAscii ascii)
        {

            var mainWindow = api.UserInterface.MainWindow as Melmedex.UI.Toolkit.Window;
            var DialogFilter = "Excel files (*.xls)|*.xls|Text files (*.txt)|*.txt|All files (*.*)|*.*";
            string FileName;

            // The dialog opens at c:\ and suggests export.xls, but the content is always
            // tab-separated text whatever extension is chosen.
            DialogResult res = FileDialog.ShowSaveDialog(mainWindow, "c:\\", DialogFilter, FileDialogInteractionMode.OverwritePrompt, out FileName,"","export.xls",true);


            if (res == DialogResult.OK)
            {
                StreamWriter sw = null;
                try
                {
                    sw = new StreamWriter(FileName, false);
                    var n = ascii.GetTimeValues().Count;

                    if (n >= 0)
                    {
                        var unitstring = ascii.GetUnitString(load, loadproperty);
                        var valueString = loadproperty.ValueString + " [" + unitstring + "]";

                        String header = string.Format("{0}\t{1}", "Time[s]", valueString);
                        sw.WriteLine(header);
                        for (int i = 0; i < n; i++)
                        {
                            var t = ascii.GetTimeValues()[i];
                            // The value list is indexed with the time list's index, so it must
                            // have at least as many entries; a shorter one throws, and the catch
                            // below closes the writer and rethrows.
                            var value = ascii.GetValues(load, loadproperty)[i];
                            String tabulardata = string.Format("{0}\t{1}", t, value);
                            sw.WriteLine(tabulardata);
                        }
                    }

                    sw.Close();
                    // The writer is closed first so the file handed to Process.Start is complete.
                    Process.Start(FileName);
                }
                catch (Exception)
                {
                    // sw stays null when the StreamWriter constructor itself fails, so only an
                    // opened writer is closed before the exception is rethrown.
                    if (sw != null)
                        sw.Close();
                    // The error is passed on so that the failure is reported.
                    throw;
                }


            }
        }

    }

}
