// Stand-in of the native engine's log of a model's runs (see Engine.cs): where 017 names a log file to a model
// (ID_LogFileName, a genetic aggregation response surface's: 017 makes it empty, the engine writes it), a run appends
// plain text of what it did, and the model tells the log written (ID_LogFileEdited, which 017 reads before it shows
// the file as the response surface's LogFile; 018's log view and 017's report read the file).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Melmedex.DesignXplorer.MetaModelManager;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    public partial class MetaModel
    {
        /// <summary>A response surface's fit in its log: its points, then each output's polynomial (see Polynomial).</summary>
        private void LogFit()
        {
            string file = get_Setting("ID_LogFileName") as string;
            if (string.IsNullOrEmpty(file) || Nature != enumMetaModelNature.eNatureFitting) return;
            var culture = CultureInfo.InvariantCulture;
            var log = new System.Text.StringBuilder();
            log.AppendLine(string.Format(culture, "{0:u} Response surface {1}: fitted on {2} design points ({3} refinement points), fitting type {4} asked",
                DateTime.UtcNow, ID, FitPoints(false).Count, get_Setting("ID_NumRefinementPoints"), Convert.ToInt32(get_Setting("ID_MetaModelType"))));
            log.AppendLine(string.Format(culture, "  Each output: a full second order polynomial of {0} inputs, least squares ({1} terms).",
                Inputs().Count, Polynomial.Terms(Inputs().Count)));
            foreach (var fit in _fits)
                log.AppendLine("  Output " + fit.Key + ": " + string.Join(" ", fit.Value.Coefficients.Select(c => c.ToString("G6", culture))));
            File.AppendAllText(file, log.ToString());
            _settings["ID_LogFileEdited"] = true;
        }
    }
}
