/*
 * Builds up to three LSDYNA result readers by class name through reflection, each from a
 * constructor that takes one string[] holding the result folder. Every reader reports its steps
 * and is moved to the time three quarters of the way through them. A Collector then gathers the
 * values of a few results for one id. With no folder given, a sample is written to a temporary
 * folder and the ids 108, 11 and 206 are used. The contact reader is skipped when the folder has
 * no input.intfor.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACTLSDYNA.Interfaces;

// Usage: 095_LSDYNAReader [result folder node-id element-id contact-node-id]
// Without a folder a small sample (d3plot family, input.intfor, file.actunits) is written first.
// Each reader class is created the way the extension host creates the class an extension names:
// looked up by name in the extension's assemblies and built with the argument list {folder}.
class Program
{
    static int Main(string[] args)
    {
        var folder = args.Length > 0 ? args[0] : null;
        // Every argument after the folder must parse as an int, or int.Parse throws. A given
        // folder needs three ids after it: a node for "U", an element for "S", and a contact node.
        var ids = args.Skip(1).Select(int.Parse).ToArray();
        if (folder == null)
        {
            folder = Path.Combine(Path.GetTempPath(), "lsdyna-sample");
            Melmedex.Tests.P095.D3plotWriter.WriteD3plot(folder, 4, "SOLV_MPA");
            Melmedex.Tests.P095.D3plotWriter.WriteIntfor(folder, 4, "SOLV_MPA");
            ids = new[] { 108, 11, 206 };
        }
        // Each class name is looked up in both assemblies, and First throws if neither defines it.
        var assemblies = new[] { typeof(LSDYNAReader.ResultReader).Assembly, typeof(ACTLSDynaReader.DynaReaderWrapperClass).Assembly };
        foreach (var className in new[] { "LSDYNAReader.ResultReader", "ACTLSDynaReader.DynaReaderWrapperClass", "LSDYNAReader.InterfaceResultReader" })
        {
            var contact = className.EndsWith("InterfaceResultReader");
            if (contact && !File.Exists(Path.Combine(folder, "input.intfor")))
                continue;
            var type = assemblies.Select(a => a.GetType(className)).First(t => t != null);
            // Only a constructor with exactly one string[] parameter fits. The folder array is
            // wrapped in an object[] so that it is passed as that one argument.
            var ctor = type.GetConstructors().First(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType == typeof(string[]));
            var reader = (ICustomResultReader)ctor.Invoke(new object[] { new[] { folder } });

            var steps = reader.GetStepValues().ToArray();
            Console.WriteLine(className + ": steps " + string.Join(" ", steps));
            if (!contact)
                Console.WriteLine("  results: " + string.Join(", ", reader.GetResultNames()));
            // With steps running from 0 to 1, the time asked for is 0 + 0.75 × (1 − 0) = 0.75.
            var time = steps.First() + 0.75 * (steps.Last() - steps.First());
            Console.WriteLine("  step requested by time " + time + " (set -1)");
            // Set −1 with DefineBy Time asks for the step by its time and not by a set number.
            reader.SetCurrentStep(new Step { Set = -1, Time = time, DefineBy = StepDefineByEnum.Time });
            if (contact)
            {
                ((ICustomContactResultReader)reader).SetContact(5);
                Print(reader, "Normal Pressure", ids[2]);
                Print(reader, "Contact Force", ids[2]);
            }
            else
            {
                Print(reader, "U", ids[0]);
                Print(reader, "S", ids[1]);
            }
        }
        return 0;
    }

    static void Print(ICustomResultReader reader, string name, int id)
    {
        // The collector is built for the one id. After GetValues, the first six values are printed
        // with four significant digits, after the component names and the unit (asked with a null
        // second argument).
        var collector = new Collector(id);
        reader.GetValues(name, collector);
        Console.WriteLine("  " + name + " [" + string.Join(" ", reader.GetComponentNames(name)) + "] " + reader.GetComponentUnit(name, null)
            + " of " + id + ": " + string.Join(" ", collector.Values.Take(6).Select(v => v.ToString("G4"))));
    }
}

class Step : IStepInfo
{
    public int Set { get; set; }
    public double Time { get; set; }
    public StepDefineByEnum DefineBy { get; set; }
}

// The host's collector of the values for the requested ids.
class Collector : IResultCollector
{
    /// <summary>
    /// Every SetValues and SetAllValues overload replaces Values whatever the id, so only the last
    /// write remains. Imaginary values are dropped.
    /// </summary>
    public Collector(params int[] ids) { Ids = ids; }
    public int[] Ids { get; }
    public double[] Values { get; private set; } = new double[0];
    /// <summary>
    /// Indices is a new all-zero array, one entry per id, and Lengths has a single entry: the count
    /// of values held.
    /// </summary>
    public int[] Indices => new int[Ids.Length];
    public int[] Lengths => new[] { Values.Length };
    public bool HasImaginary => false;
    public int ComponentCount => Values.Length;
    public bool ContainsId(int id) => Ids.Contains(id);
    public int FieldCountForId(int id) => 1;
    public void SetAllValues(System.Collections.Generic.IEnumerable<double> values) => Values = values.ToArray();
    public void SetAllValues(double[] values) => Values = values;
    public void SetValues(int id, System.Collections.Generic.IEnumerable<double> values) => Values = values.ToArray();
    public void SetValues(int id, double[] values) => Values = values;
    public void SetImaginaryValues(int id, System.Collections.Generic.IEnumerable<double> values) { }
    public void SetImaginaryValues(int id, double[] values) { }
    public void Reset() => Values = new double[0];
}
