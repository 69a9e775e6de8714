/*
 * Holds file-dialog filter strings for mesh import. Each string pairs a display label with
 * semicolon-separated wildcard patterns, and '|' separates the parts, as .NET FileDialog.Filter
 * expects.
 */
using Melmedex.Core.Commands;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;

namespace Melmedex.Meshing.GUI
{
    class StaticGUIStrings
    {
        internal static string sc_SelectionFilterImportMeshFiles = "CFX Mesh Files(*.gtm;*.cfx)|*.gtm;*.cfx|ICEM CFD Output Files(*.cfx5)|*.cfx5|FLUENT Files(*.cas;*.msh;*.cas.gz;*.msh.gz)|*.cas;*.msh;*.cas.gz;*.msh.gz|POLYFLOW Files(*.msh;*.poly;*.neu)|*.msh;*.poly;*.neu";
        /// <summary>
        /// Unlike the general filter, this one drops the gzip Fluent patterns and the POLYFLOW
        /// entry.
        /// </summary>
        internal static string sc_SelectionFilterImportCFXMeshFiles = "CFX Mesh Files(*.gtm;*.cfx)|*.gtm;*.cfx|ICEM CFD Output Files(*.cfx5)|*.cfx5|FLUENT Files(*.cas;*.msh)|*.cas;*.msh";
        internal static string sc_SelectionFilterImportFluentMeshFiles = "FLUENT Files(*.cas;*.msh;*.cas.gz;*.msh.gz)|*.cas;*.msh;*.cas.gz;*.msh.gz";
        internal static string sc_SelectionFilterImportPolyflowMeshFiles = "POLYFLOW Files(*.msh;*.poly;*.neu)|*.msh;*.poly;*.neu";
    }
}
