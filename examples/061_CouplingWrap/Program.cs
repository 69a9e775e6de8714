// Example of part 061, run from this folder: `dotnet build && mono bin/Debug/061_CouplingWrap.exe`.
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Core.Framework;
using Melmedex.MultiphysicsCoupling.Wrappers;

internal static class Program
{
    private static void Main(string[] args)
    {
        // The folder must hold both coupling.scr and external.axdt.xml, and defaults to the
        // working directory.
        string folder = args.Length > 0 ? args[0] : ".";

        // Convergence chart: the chartable's values per coupling step, then per iteration of each step.
        using (var resultFile = new SCResultFile())
        {
            resultFile.Path = Path.GetFullPath(Path.Combine(folder, "coupling.scr"));
            string quantity = resultFile.GetChartableDataNames()[0];
            string[] levels = resultFile.GetLevelNamesByChartableData(quantity);
            // The last name is taken as the base level and the first as the refinement level, so
            // the order that GetLevelNamesByChartableData returns decides which is which.
            string baseLevel = levels.Last(), refinementLevel = levels.First();
            Console.WriteLine(quantity + " on " + string.Join(", ", levels) + "; " + refinementLevel + " lies in " + string.Join(", ", resultFile.Parents(refinementLevel)));

            uint steps = resultFile.GetEndIndexByLevel(baseLevel);
            // Charts base-level indices 0 through steps-1. With steps equal to 0, the uint
            // subtraction wraps to uint.MaxValue.
            uint count = resultFile.SetChartInfo(quantity, baseLevel, 0, steps - 1);
            var indices = new uint[count];
            // The buffers are sized from the count returned by SetChartInfo and filled for that
            // chart setting, so these calls must follow it.
            resultFile.GetLevelIndices(indices);
            var values = new double[count];
            resultFile.GetChartableData(values);
            string timeName = resultFile.GetLevelDataNamesByLevel(baseLevel)[0];
            var times = new double[steps];
            // times is later indexed by level index, so it covers indices 0 to steps-1.
            resultFile.GetLevelData(timeName, baseLevel, times, 0, steps - 1);
            for (int i = 0; i < count; i++)
            {
                // Re-targets the chart to the refinement-level iterations within one base-level
                // index and returns their count. The step values were read before this loop
                // changed the chart.
                uint n = resultFile.SetChartInfoForRefinement(quantity, baseLevel, indices[i], refinementLevel);
                var iterations = new double[n];
                resultFile.GetChartableData(iterations);
                Console.WriteLine(baseLevel + " " + indices[i] + " (" + timeName + " " + times[indices[i]] + "): " + values[i] + " after " + string.Join(", ", iterations));
            }
            Console.WriteLine("Result step " + resultFile.GetResultStep() + ", time " + resultFile.GetResultTime());
        }

        // External Data participant from the AXDT file held by the upstream system's container.
        var upstream = new DataObjectContainer("ExternalDataSetup");
        // The container is added to the project before the file reference is created against it.
        Session.Current.Project.AddContainer(upstream, "Setup", "example");
        var file = new FileReference(Path.GetFullPath(Path.Combine(folder, "external.axdt.xml")), upstream).GetDataReference();
        // The same data reference both builds the mapper and is passed to BuildExtDataParticipant.
        var participant = new MapperInterface(file).BuildExtDataParticipant(file);
        foreach (var region in participant.Regions)
            Console.WriteLine("Region " + region.InternalName + " (" + region.DisplayText + "): " + string.Join(", ", region.OutputVariableNames));
        foreach (var variable in participant.Variables)
            Console.WriteLine("Variable " + variable.InternalName + " (" + variable.DisplayText + "): " + variable.PhysicalType);
    }
}
