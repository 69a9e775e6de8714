/*
 * Menu handlers for writing the analysis input file, showing an about box with a build date
 * derived from the assembly version, and loading LS-DYNA results. The result loader creates a
 * reader for the chosen d3plot folder and writes a descriptor listing the reader and step values.
 * It then sets the solver's readresults attribute, reads that descriptor through
 * SimulationDataAccess, and finally writes a second descriptor into the working directory.
 */
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.UI.Toolkit;
using MechanicalTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace LSDynaSolverExtension
{
    public static class MenuUtils
    {

        public static void OnClickWriteInputFile(IMechanicalExtAPI api, IAnalysis analysis)
        {

            var mainWindow = api.UserInterface.MainWindow as Melmedex.UI.Toolkit.Window;
            var DialogFilter = "LS-DYNA files (*.k)|*.k|All files (*.*)|*.*";
            string FileName;

            // Only an OK result writes anything, and a failure of WriteInputFile is shown in a
            // message box rather than rethrown.
            DialogResult res = FileDialog.ShowSaveDialog(mainWindow, "c:\\", DialogFilter, FileDialogInteractionMode.OverwritePrompt, out FileName, "", "input.k", true);

            if (res == DialogResult.OK)
            {
                try
                {
                    analysis.WriteInputFile(FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not write the input file: " + ex.Message);
                }

            }
        }

        public static void OnClickAbout(IAnalysis analysis)
        {

            Version controllerVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            DateTime startOfDotNet = new DateTime(2000, 1, 1);
            // Build is treated as whole days after the base date and revision as two-second units,
            // so Build 10 with Revision 1800 gives 10 days plus 3600 seconds, one hour into the
            // eleventh day.
            TimeSpan spanSinceBuild = new TimeSpan((long)(TimeSpan.TicksPerDay * controllerVersion.Build + TimeSpan.TicksPerSecond * 2 * controllerVersion.Revision));
            
            DateTime dayOfBuild = startOfDotNet.Add(spanSinceBuild);
            
            // The version line puts a literal 0 between major and minor, so an assembly version of
            // 18.2.x.x shows as 18.0.2.
            String msg = "MELMEDEX Worbench LS-DYNA" + "\n\n"
                +"©2013-2017 Northwind Labs. All rights reserved. Unauthorized use, distribution or duplication is prohibited." + "\n"
                +"This product is subject to U.S. laws governing export and re-export. For full Legal Notice, see documentation." + "\n"
                + "\n\n"
                + "Software build date: " + dayOfBuild + "\n"
                + "Version:  " + controllerVersion.Major+ ".0."+controllerVersion.Minor;

             
            MessageBox.Show(msg);


        }


        public static void OnReadResultFile(IMechanicalExtAPI api, IAnalysis analysis)
        {

            String WarningMessage = LSDynaSolverExtension.ID_WarningOnReadResultFile;
            WarningMessage +=  LSDynaSolverExtension.ID_DoYouContinue;
            String msgBoxTitle = LSDynaSolverExtension.ID_ReadResults;

            // Only Abort cancels; Retry and Ignore both go on to the file dialog.
            DialogResult
            msgBoxRes = MessageBox.Show(null, WarningMessage, msgBoxTitle, Melmedex.UI.Toolkit.MessageBoxType.Warning, MessageBoxButtons.AbortRetryIgnore);

            if (msgBoxRes == DialogResult.Abort)
                return;

            var mainWindow = api.UserInterface.MainWindow as Melmedex.UI.Toolkit.Window;
            var DialogFilter = "LS-DYNA files |d3plot";
            string FileName;

            DialogResult res = FileDialog.ShowOpenDialog(mainWindow, "c:\\", DialogFilter, FileDialogInteractionMode.None, out FileName);


            if (res == DialogResult.OK)
            {
                var extension = analysis.Solver.Extension as Melmedex.ACT.Core.Extension;

                if (extension != null)
                {
                    string fileDirectory = Path.GetDirectoryName(FileName);

                    var reader = extension.GetReader(SolverController.ReaderName, fileDirectory);


                    // A single step value of 1 is the fallback when the reader reports no steps;
                    // otherwise the reader's own step values replace it.
                    List<double> stepValues = new List<double> { 1 };

                    var stepVals = reader.GetStepValues().ToList();
                    if (stepVals.Any())
                    {
                        stepValues.Clear();
                        stepValues.AddRange(stepVals);
                    }

                    List<string> readerInfos = new List<string> { SolverController.ReaderName, fileDirectory };
                    List<string> readerInfosWorkDir = new List<string> { SolverController.ReaderName, analysis.WorkingDir };

                    // Path.GetDirectoryName returns null for a root path, and in that case no
                    // descriptor is written and nothing is read.
                    if (fileDirectory != null)
                    {
                        // write project file to out directory
                        var filePath = Path.Combine(fileDirectory, "file.actres");
                        // The descriptor is overwritten each time. It holds VERSION 2, EXTENSION
                        // with the serialized identifier, READER, and one READERINFO per remaining
                        // list entry (here the result folder), followed by one step value per
                        // line.
                        using (StreamWriter filestream = new StreamWriter(filePath, false))
                        {
                            filestream.WriteLine("VERSION {0}", 2);
                            filestream.WriteLine("EXTENSION {0}", extension.Identifier.Serialize());
                            filestream.WriteLine("READER {0}", readerInfos.First());

                            foreach (var it in readerInfos.Skip(1))
                                filestream.WriteLine("READERINFO {0}", it);

                            // Step values use the invariant culture, so 0.5 is written as 0.5 even
                            // where the system culture uses a decimal comma.
                            foreach (var val in stepValues)
                                filestream.WriteLine(val.ToString(CultureInfo.InvariantCulture));
                        }

                        SimulationDataAccess simstuff = new SimulationDataAccess(api, analysis);

                        // get solver
                        var usersolver = analysis.Solver as Melmedex.ACT.Core.UserObject.UserSolver;
                        // The attribute is set only when the solver is a UserSolver; otherwise
                        // this step is skipped and reading still goes ahead.
                        if (usersolver != null)
                            usersolver.Attributes.SetValue("readresults", "yes");

                        SolverController.WriteCAERepOut(1, 1, analysis.WorkingDir);

                        // Reading uses the descriptor in the result folder, which the using block
                        // above has already closed.
                        simstuff.DoReadResultFile(filePath);

                        // write project file to working directory
                        var filePath2 = Path.Combine(analysis.WorkingDir, "file.actres");
                        // This copy is written only after reading, with the same steps, but its
                        // READERINFO names analysis.WorkingDir instead of the result folder.
                        using (StreamWriter filestream = new StreamWriter(filePath2, false))
                        {
                            filestream.WriteLine("VERSION {0}", 2);
                            filestream.WriteLine("EXTENSION {0}", extension.Identifier.Serialize());
                            filestream.WriteLine("READER {0}", readerInfosWorkDir.First());

                            foreach (var it in readerInfosWorkDir.Skip(1))
                                filestream.WriteLine("READERINFO {0}", it);

                            foreach (var val in stepValues)
                                filestream.WriteLine(val.ToString(CultureInfo.InvariantCulture));
                        }
                    }

                }
            }
        }





    }

}
