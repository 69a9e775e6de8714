/*
 * Reads a real gas property file and copies its gas constant, critical point data, acentric
 * factor, cp temperature limits and cp polynomial coefficients onto the VistaTF Setup in the
 * command's container. Execute first finds the setup reference under a read lock. It then scans
 * the file line by line for section headers and parses the line two below each header with
 * DataItems. Only after the whole file is parsed does it take a write lock and set the properties,
 * so any parse error ends the command with a UserReadableFailureException before anything is
 * written.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using System.Collections.Generic;
using System.Globalization;

using Melmedex.VistaTF.DataModel;
using Melmedex.ProjectSchematic;

namespace Melmedex.VistaTF.DataModel.Commands
{
    /// <summary>
    /// 
    ///  Imports custom real gas data into the Vista TF Setup from a real gas file (.rgp)
    ///  
    /// </summary>
    [Command("ImportCustomRealGas", Namespace = "Turbo", Exposure = ExposureLevel.NotExposed)]
    [DataContainerMethodForJournaling("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup", "ImportCustomRealGas")]
    public partial class ImportCustomRealGasCommand : ICommand
    {
        /// <summary>
        /// Command argument containing the Project Item Container that the project item will be added to.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Path of the file to be imported.
        /// </summary>
        [Parameter]
        public string FilePath;

        #region Implementation
        public void Execute(IFullContext context)
        {
            // Declared outside the read lock so the reference is still available for the write
            // step after the lock is released.
            DataReference vtfProductDataRef = null;
            using (context.ContainerReadLock(Container))
            {
                // Only the first VistaTFSetup reference in the container is used; the else branch
                // at the end handles a null result.
                vtfProductDataRef = ListOperations.First(context.Project.GetDataReferencesByType(Container, "VistaTFSetup"));
            }

            // These zero defaults remain, and are still written to the setup, for any section the
            // file does not contain. When a section appears more than once, the last occurrence
            // wins for these scalar values.
            float MW_load = 0.00F; float R_load = 0.00F;
            float criticalP_load = 0.00F; float criticalT_load = 0.00F; float criticalV_load = 0.00F; float acentricFactor_load = 0.00F;
            float Tmin_load = 0.00F; float Tmax_load = 0.00F; int poly_order_load = 0;

            // Every Coefficients section appends to this list rather than replacing it.
            var cp_poly_load = new List<double>();

            
            if (vtfProductDataRef != null)
            {                
                FileStream fstream = null;
                StreamReader sr = null;
                try
                {
                    // Open the file
                    fstream = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                    
                    // Read the data
                    sr = new StreamReader(fstream);
                    // A fixed en-US culture makes parsing expect a period as the decimal separator
                    // regardless of the user's locale, so "1.5e5" reads the same on every machine.
                    IFormatProvider ic_en_US = new System.Globalization.CultureInfo("en-US");
                    String s = "";
                    var data_read = new List<string>();

                    // Start at the beginning
                    sr.BaseStream.Seek(0, SeekOrigin.Begin);

                    // Headers are recognised by a substring match anywhere in the line, so a
                    // header may carry other text around it.
                    while ((s = sr.ReadLine()) != null)
                    {

                        if (s.Contains("Molecular mass"))
                        {
                            // The line after the header holds labels. It is kept in s because the
                            // single-value case below inspects it to decide whether the number is
                            // a molecular mass or a gas constant; the data itself is on the line
                            // after that.
                            s = sr.ReadLine();
                            data_read = DataItems(sr.ReadLine());
                            if (data_read.Count < 1)
                            {
                                throw new UserReadableFailureException
                                                    ("No data found for molecular mass and/or gas constant in the specified real gas file"); 

                            }
                            else if (data_read.Count > 1)
                            {
                                // With two or more items, the first is taken as molecular mass and
                                // the second as gas constant; any further items are ignored.
                                if (!(float.TryParse(data_read[0], NumberStyles.Float, ic_en_US, out MW_load)))
                                {
                                    throw new UserReadableFailureException
                                                ("Error reading molecular weight in the specified real gas file");
                                }

                                if (!(float.TryParse(data_read[1], NumberStyles.Float, ic_en_US, out R_load)))
                                {
                                    throw new UserReadableFailureException
                                                ("Error reading specific gas constant in the specified real gas file");
                                }
                            }
                            else       // data_read.Count == 1
                            {
                                // This is a case-insensitive prefix test, so a label line
                                // beginning "mw" or "Mw" also selects the molecular mass reading.
                                if (s.StartsWith("MW", true, new System.Globalization.CultureInfo("en-US")))  // read as  MW
                                {
                                    if (!(float.TryParse(data_read[0], NumberStyles.Float, ic_en_US, out MW_load)))
                                    {
                                        throw new UserReadableFailureException
                                            ("Error reading molecular weight in the specified real gas file");
                                    }

                                    // Derives the specific gas constant from the molecular mass,
                                    // using 8315 as the universal constant per kmol. For example,
                                    // MW 28.97 gives 8315 / 28.97, about 287.0 J/(kg K).
                                    R_load = 8315 / MW_load;
                                }
                                else
                                {
                                    // Otherwise the single value is read directly as the gas
                                    // constant. MW_load stays at zero, which does not matter
                                    // because molecular mass is never written to the setup.
                                    if (!(float.TryParse(data_read[0], NumberStyles.Float, ic_en_US, out R_load)))
                                    {
                                        throw new UserReadableFailureException
                                                    ("Error reading specific gas constant in the specified real gas file");
                                    }

                                }

                            }

                        }
                        else if (s.Contains("Critical point parameters"))
                        {
                            // The label line is skipped; the values are read from the following
                            // line.
                            s = sr.ReadLine();
                            data_read = DataItems(sr.ReadLine());

                            // At least four values are required, in the order pressure,
                            // temperature, volume, acentric factor. Extra values are ignored.
                            if (data_read.Count < 4)
                            {
                                throw new UserReadableFailureException
                                                ("Error reading critical point parameters and acentric factor " +
                                                "in the specified real gas file");
                            }
                            else
                            {
                                if (!(float.TryParse(data_read[0], NumberStyles.Float, ic_en_US, out criticalP_load)))
                                {
                                    throw new UserReadableFailureException
                                                ("Error reading critical pressure in the specified real gas file");
                                }

                                if (!(float.TryParse(data_read[1], NumberStyles.Float, ic_en_US, out criticalT_load)))
                                {
                                    throw new UserReadableFailureException
                                                ("Error reading critical temperature in the specified real gas file");
                                }

                                if (!(float.TryParse(data_read[2], NumberStyles.Float, ic_en_US, out criticalV_load)))
                                {
                                    throw new UserReadableFailureException
                                                ("Error reading critical volume in the specified real gas file");
                                }

                                if (!(float.TryParse(data_read[3], NumberStyles.Float, ic_en_US, out acentricFactor_load)))
                                {
                                    throw new UserReadableFailureException
                                                ("Error reading acentric factor in the specified real gas file");
                                }

                            }
                            

                        }
                        else if (s.Contains("Temperature limits"))
                        {
                            s = sr.ReadLine();
                            data_read = DataItems(sr.ReadLine());
                            // Three values are expected, in the order lower limit, upper limit,
                            // polynomial order.
                            if (data_read.Count < 3)
                            {
                                throw new UserReadableFailureException("Error reading temperature limits of piecewise specific " +
                                                               "heat curves in the specified real gas file");
                            }
                            
                            if (!(float.TryParse(data_read[0], NumberStyles.Float, ic_en_US, out Tmin_load)))
                            {
                               throw new UserReadableFailureException
                                        ("Error reading cp lower temperature limit in the specified real gas file");
                            }

                            if (!(float.TryParse(data_read[1], NumberStyles.Float, ic_en_US, out Tmax_load)))
                            {
                                throw new UserReadableFailureException
                                            ("Error reading cp upper temperature limit in the specified real gas file");
                            }

                            // The integer order read here is later compared against the number of
                            // coefficients.
                            if (!(int.TryParse(data_read[2], NumberStyles.Integer, ic_en_US, out poly_order_load)))
                            {
                                throw new UserReadableFailureException
                                            ("Error reading cp polynomial order in the specified real gas file");
                            }

                        }
                        else if (s.Contains("Coefficients"))
                        {
                            s = sr.ReadLine();
                            // The count check below relies on poly_order_load from the Temperature
                            // limits section. If that section comes later in the file, or is
                            // absent, the expected order is still zero.
                            data_read = DataItems(sr.ReadLine());

                            //test coefficient count = poly_order
                            if (data_read.Count != poly_order_load)
                            {
                                throw new UserReadableFailureException("Number of cp polynomial coefficients does not match the specified order_T_poly");
                            }

                            foreach (string cp_poly in data_read)
                            {
                                
                                double cp_poly_val = 0.00;
                                // NumberStyles.Any is broader than the Float style used elsewhere:
                                // it also accepts thousands separators, currency symbols and
                                // parentheses.
                                if (!(double.TryParse(cp_poly, NumberStyles.Any, ic_en_US, out cp_poly_val)))
                                {
                                    throw new UserReadableFailureException("Error reading the cp polynomial coefficients in the specified real gas file");
                                }

                                cp_poly_load.Add(cp_poly_val);
                            }

                            // fill the remainder of the vector with 0's
                            for (int i = 0; i < (8 - (data_read.Count)); i++)
                            {
                                // Pads the list to eight entries; for example, order 5 yields five
                                // parsed values followed by three zeros. With eight or more
                                // coefficients the padding loop does not run.
                                cp_poly_load.Add(0.00);
                            }

                        }

                    }

                    // Reached only on success. When an exception is thrown, the finally block below
                    // closes the reader and stream.
                    sr.Close();
                    fstream.Close();

                }
                catch (System.Exception ex)
                {
                    // Every failure, including the parse errors thrown above, is rewrapped as a
                    // UserReadableFailureException that keeps the original message and carries the
                    // original as its inner exception.
                    throw new UserReadableFailureException(ex.Message.ToString(), ex);
                }
                finally
                {
                    // Close may be called again after the normal close on success without harm, so
                    // this block covers both the success and the exception paths.
                    if (sr != null) sr.Close();
                    if (fstream != null) fstream.Close();
                }

                

                // The write lock is taken only after the file has been fully parsed, so a bad file
                // never leaves the setup partially updated.
                using (context.ContainerWriteLock(Container))
                {
                    // The gas constant and critical values are stored as Quantity objects with SI
                    // units, whereas the acentric factor and cp limits below are stored as plain
                    // numbers.
                    context.Project.SetProperty(vtfProductDataRef, "RGas", new Quantity(R_load, "J kg^-1 K^-1"));
                    context.Project.SetProperty(vtfProductDataRef, "CriticalPressure", new Quantity(criticalP_load, "Pa"));
                    context.Project.SetProperty(vtfProductDataRef, "CriticalTemp", new Quantity(criticalT_load, "K"));
                    context.Project.SetProperty(vtfProductDataRef, "CriticalVol", new Quantity(criticalV_load, "m^3 kg^-1"));
                    context.Project.SetProperty(vtfProductDataRef, "Acentric", acentricFactor_load);
                    context.Project.SetProperty(vtfProductDataRef, "CpMin", Tmin_load);
                    context.Project.SetProperty(vtfProductDataRef, "CpMax", Tmax_load);
                    // The list holds the parsed coefficients plus zero padding, or stays empty if
                    // the file had no Coefficients section.
                    context.Project.SetProperty(vtfProductDataRef, "CpCoeff", cp_poly_load);
                }           
                
            }
            else
            {
                // The exception is tied to the container so the failure can be associated with
                // that container.
                var exceptionObject = new UserReadableFailureException(Message.Format("Could not find Setup object for Cell!"));
                exceptionObject.SetDataContainerReference(Container);
                throw exceptionObject;
            }
        }

        List<string> DataItems(string dataline)
        {
            var itemlist = new List<string>();
            // Split with no arguments splits on whitespace. Runs of blanks produce empty strings,
            // which are dropped below; for example, "  28.97   287.0" yields the two items "28.97"
            // and "287.0".
            string[] substrings = dataline.Split();
            foreach (var substring in substrings)
            {
                if (substring.Length > 0)
                {
                    itemlist.Add(substring);
                }

            }

            return itemlist;
        }

        #endregion
    }
}
