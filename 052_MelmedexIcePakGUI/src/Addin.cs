/*
 * Adds the Icepak add-in's user interface to the host. Load registers the solution applicability
 * evaluator under the solution container type key, loads translations and subscribes two event
 * observers. Unload detaches the view-refresh observer again. The GUI definition step registers
 * every GUI item in this assembly and the add-in's image folder under the install root.
 * GetSystemCoordAndDisplayText is a shared helper: the edit, import and update operations call it
 * to find a system's schematic coordinate and display text, and it gets both from
 * ViewRefreshedObserver.
 */
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.IceUtils;
using Melmedex.IcePak.Commands;
using Melmedex.IcePak.Core;
using Melmedex.Icepak.GUI;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Standard;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using System;
using System.IO;
using System.Text;
using Melmedex.Core.Commands;

namespace Melmedex.IcePak.GUI
{
    /// <summary>
    /// Icepak Workbench add-in (user interface part).
    /// </summary>
    public class Addin : AddinBase, IDefineGui
    {
        /// <summary>
        /// Created at most once per Load. It is subscribed to the UI event manager only when the UI
        /// runs interactively, and Unload sets it back to null so that a later Load creates and
        /// subscribes a new one.
        /// </summary>
        private ViewRefreshedObserver _viewRefreshedObserver;
        /// <summary>
        /// Subscribed to the framework-level event manager rather than the UI one, so it gets data
        /// events whether or not the UI is interactive.
        /// </summary>
        private EntityModifiedObserver _entityModifiedObserver;

        /// <summary>
        /// This method loads the addin.
        /// </summary>
        /// <param name="context">The add-in load context.</param>
        public override void Load(AddinLoadContext context)
        {
            // This runs before the try block, so an exception here reaches the caller without the
            // console logging below. The key string is the same container type that
            // SolutionApplicabilityFilterEvaluator queries for its entities.
            Factory<IApplicabilityEvaluator>.RegisterType(typeof(SolutionApplicabilityFilterEvaluator), "Melmedex.IcePak.Core.Addin:SolutionContainer");
            try
            {
                System.Console.WriteLine("Melmedex.IcePak.GUI: Load Started");
                Melmedex.Core.Locale.TranslationFile.LoadTranslation("Addins/Icepak");
                // The null checks mean that calling Load again while the observers exist adds no
                // second subscription.
                if (_viewRefreshedObserver == null)
                {
                    _viewRefreshedObserver = new ViewRefreshedObserver();
                    // The observer object is created even in a non-interactive session, but it is
                    // only subscribed when UI events exist.
                    if (UIManager.IsRunningInteractively)
                    {
                        UIManager.Instance.EventManager.Subscribe(_viewRefreshedObserver, _viewRefreshedObserver);
                    }
                }
                if (_entityModifiedObserver == null)
                {
                    _entityModifiedObserver = new EntityModifiedObserver();
                    Melmedex.Core.Events.EventManager.FrameworkInstance.Subscribe(_entityModifiedObserver, _entityModifiedObserver);
                }

                System.Console.WriteLine("Melmedex.IcePak.GUI: Load Finished");
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
                // The exception is rethrown after logging, so the host still sees the failed load.
                throw;
            }
        }

        /// <summary>
        /// Unload add-in.
        /// </summary>
        /// <param name="context">The add-in unload context.</param>
        public override void Unload(AddinUnloadContext context)
        {
            try
            {
                System.Console.WriteLine("Melmedex.IcePak.GUI: Unload Started");
                // Unsubscribes under the same conditions Load used to subscribe, and also needs
                // the UI event manager to still be present.
                if (_viewRefreshedObserver != null && UIManager.IsRunningInteractively && (UIManager.Instance.EventManager != null))
                    UIManager.Instance.EventManager.Unsubscribe(_viewRefreshedObserver);

                // The field is cleared even when no unsubscribe happened, so the next Load creates
                // and subscribes a new observer.
                _viewRefreshedObserver = null;
                System.Console.WriteLine("Melmedex.IcePak.GUI: Unload Finished");
            }
            catch (Exception ex)
            {
                // Unlike Load, errors here are only logged and not rethrown, so unloading always
                // returns normally.
                System.Console.WriteLine(ex.ToString());
            }
        }

        void IDefineGui.Load(GuiDefineContext context)
        {
            context.RegisterAllFromExecutingAssembly();

            // For example, an install root of "/opt/wb" on a platform whose separator is '/' gives
            // "/opt/wb/Addins/Images".
            StringBuilder imagePath = new StringBuilder(ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath);
            imagePath.AppendFormat("{0}{1}{2}{3}", Path.DirectorySeparatorChar, "Addins", Path.DirectorySeparatorChar, "Images");
            string imageDir = imagePath.ToString();
            context.RegisterImageDirectory(imageDir);
        }

        /// <summary>
        /// Get container position by coordinate in project schematic.
        /// </summary>
        /// <param name="context">GuiOperationContext that tracks the changes made to the View since the last Undo was executed.</param>
        /// <param name="containerRef">DataContainerReference.</param>
        /// <param name="coord">The coord.</param>
        /// <param name="displayText">The display text.</param>
        public static void GetSystemCoordAndDisplayText(Melmedex.UI.GuiOperationContext context, DataContainerReference containerRef, out string coord, out string displayText)
        {
            ProjectSchematicView psView;

            // context.View will normally store the currently selected cell in Icepak Schematic,
            // if it doesn't (return "ProjectSchematic"), then get the ProjectSchematicView manually
            if (context.View.Name == "ProjectSchematic")
                psView = context.View as ProjectSchematicView;
            else
                psView = context.View.Workspace.GetView("ProjectSchematic") as ProjectSchematicView;

            // Both out values come from ViewRefreshedObserver, and psView is the schematic view
            // resolved above.
            coord = ViewRefreshedObserver.GetCoordForContainer(psView, containerRef);
            displayText = ViewRefreshedObserver.GetDisplayText(context.CommandContext, containerRef);
        }

    }
}
