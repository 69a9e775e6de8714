/*
 * Holds file-dialog filter strings in "label|pattern" form: all files for external loads, XML for
 * assessment definitions.
 */
namespace Melmedex.Simulation.GUI
{
    internal class StaticGUIStrings
    {
        internal static string sc_SelectionFilterImportExternalLoadFiles = "All files (*.*)|*.*";

        internal static string sc_SelectionFilterDesignAssessmentDefinitionFiles = "Definition Files (*.xml)|*.xml";

    }
}
