/*
 * Opens a ROM project from a folder and prints its input parameters and output fields. It then
 * sets two parameters and evaluates every component of every field at those values, printing each
 * component's values. Each Result copies the parameter values from the project, so the values are
 * set before any result is built.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.DesignXplorer.RomApi.DataModel;

namespace Example019
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Without an argument, the folder is resolved relative to the executable's directory,
            // not the working directory.
            string folder = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../rom");
            using (var project = new Project(folder))
            {
                foreach (var parameter in project.Parameters)
                    Console.WriteLine($"Parameter {parameter.Id}: {parameter.Caption} ({parameter.Quantity}, {parameter.Unit}) in [{parameter.Min}, {parameter.Max}]");
                foreach (var field in project.Fields)
                    Console.WriteLine($"Field {field.Id}: {field.Caption} ({field.Quantity}, {field.Unit}), {field.Dimension} component(s) [{string.Join(", ", field.ComponentCaptions)}] on {field.MeshSupportSize} entities");

                project.GetParameterById("length").Value = 15;
                project.GetParameterById("load").Value = 150;
                foreach (var field in project.Fields)
                {
                    for (int component = 0; component < field.Dimension; component++)
                    {
                        // Builds one Result per field component and disposes it after printing.
                        using (var result = new Result("", field, component))
                        {
                            // Copies length 15 and load 150, set above, into the result before
                            // Evaluate runs.
                            result.SetParametersValueFromProject();
                            result.Evaluate();
                            Console.WriteLine($"{field.Id}[{component}] at length=15, load=150: {string.Join(" ", result.Values.Select(v => v.ToString("G4")))}");
                        }
                    }
                }
            }
            return 0;
        }
    }
}
