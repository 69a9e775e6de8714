/*
 * Holds the file-dialog filter strings and an extension list for the GUI operations;
 * ActivateSetupFileLoading passes sc_SelectionFilter to its open dialog. Each filter is made of
 * description and pattern pairs separated by '|'.
 */
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.AQWA.Commands;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;


namespace Melmedex.AQWA.GUI
{
    class StaticGuiStrings
    {
        public StaticGuiStrings()
        {
        }
        internal static string sc_SelectionFilter = "AQWAWB Project Files (*.aqdb)|*.aqdb|All Files (*)|*";
        internal static List<string> sc_SelectionFilters = new List<string> { ".aqdb" };
        
        internal static string sc_ExecutableFilter = "Executables (*.exe)|*.exe";
    }
}
