/*
 * Add-in entry point for the Excel GUI. When the GUI is defined, it registers every GUI item in
 * this assembly and the Addins/MSExcel/Images folder under the install root, then creates a
 * schematic selection observer. Unload disconnects that observer if it was created.
 */
using Melmedex.Core.Addins;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using System.IO;

namespace Melmedex.MSExcel.GUI
{
    public class Addin : AddinBase, IDefineGui
    {
        /// <summary>
        /// Workpage name shared with EditConfiguration, which creates and activates the workpage
        /// under this name.
        /// </summary>
        internal const string MSExcellWorkpage = "MSExcellWorkpage";

        private SchematicSelectionObserver _observer;

        public override void Load(AddinLoadContext context)
        {
        }

        public override void Unload(AddinUnloadContext context)
        {
            if (_observer != null)
            {
                _observer.Disconnect();
            }
        }

        public void Load(GuiDefineContext context)
        {
            context.RegisterAllFromExecutingAssembly();
            // Register the image directory
            string path = System.IO.Path.Combine(ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath, Path.Combine("Addins", Path.Combine("MSExcel", "Images")));

            context.RegisterImageDirectory(path);
            _observer = new SchematicSelectionObserver();
        }
    }
}
