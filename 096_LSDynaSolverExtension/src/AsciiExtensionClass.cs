/*
 * Reads the first line of file.actunits in a given directory and maps it to a unit-system
 * identifier. It returns DS_SOLV_NMM when the directory is null or empty, when the file or
 * directory is missing, or when the line is unrecognized. The extension overload ignores its
 * IAscii receiver and forwards to the static one.
 */
using System;
using System.IO;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// This class contains extension functions reading the solver unit system.
    /// </summary>
    public static class AsciiExtensionClass
    {
        public static string GetSolverUnits(this IAscii ascii, string solverFilesDirectory)
        {
            return GetSolverUnits(solverFilesDirectory);
        }

        public static string GetSolverUnits(string solverFilesDirectory)
        {
            // A null or empty directory returns the fallback without touching the file system.
            if (string.IsNullOrEmpty(solverFilesDirectory))
                return "DS_SOLV_NMM";

            string satispDSId = "DS_SOLV_NMM";

            try
            {
                string solverUnitFilePath = Path.Combine(solverFilesDirectory, "file.actunits");

                StreamReader reader = new StreamReader(solverUnitFilePath);

                // Only the first line is used; an empty file yields null, which matches no case
                // and keeps the fallback.
                string unitProperties = reader.ReadLine();

                switch (unitProperties)
                {
                    // SOLV_MPA maps to the same value as the fallback, so it gives the same result
                    // as an unknown line.
                    case "SOLV_MPA":
                        satispDSId = "DS_SOLV_NMM";
                        break;
                    case "SOLV_UMKS":
                        satispDSId = "DS_SOLV_UMKS";
                        break;
                    case "SOLV_BFT":
                        satispDSId = "DS_SOLV_BFT";
                        break;
                    case "SOLV_BIN":
                        satispDSId = "DS_SOLV_BIN";
                        break;
                    case "SOLV_CGS":
                        satispDSId = "DS_SOLV_CGS";
                        break;
                    case "SOLV_MKS":
                        satispDSId = "DS_SOLV_MKS";
                        break;
                    default:
                        break;
                }

                reader.Close();
    
            }
            catch (FileNotFoundException e)
            {
                // Only not-found errors are printed and swallowed here; other I/O exceptions reach
                // the caller.
                Console.WriteLine(e.Message);
            }
            catch (DirectoryNotFoundException e)
            {
                Console.WriteLine(e.Message);
            }

            return satispDSId;
        }
    }
}
