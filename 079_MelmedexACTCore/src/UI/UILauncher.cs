using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.ConnectionServices;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI.UIPanels.Console;
using Melmedex.ACT.Core.UI.UIPanels.Debugger;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// Static class used to regroup function used to open known container.
    /// Console, Applauncher and Debugger.
    /// </summary>
    public static class UILauncher
    {
        private static Dictionary<string, UIContainer> _containers = new Dictionary<string, UIContainer>();

        /// <summary>
        /// Generic function used to create a content.
        /// </summary>
        /// <param name="name">Name of the container</param>
        /// <param name="renderer">Renderer to use</param>
        /// <returns></returns>
        public static UIContainer CreateContainer(string name, IRenderer renderer)
        {
            // A window with this name is already open, so null is returned and the callers do
            // nothing.
            if (_containers.ContainsKey(name))
            {
                return null;
            }

            // A position of -1,-1 with a 600x600 size; the cast requires the renderer to return a
            // UIContainer.
            UIContainer container = (UIContainer)renderer.CreateDialogContainer(name, -1, -1, 600, 600);
            container.Initialize();
            container.Caption = name;
            // Removal on hide lets the same named window be opened again later.
            container.Hiding += (s, e) => _containers.Remove(name);
            _containers.Add(name, container);

            return container;
        }

        /// <summary>
        /// Function used to open a Log
        /// </summary>
        /// <param name="renderer">Renderer to use</param>
        public static void OpenLog(IRenderer renderer)
        {
            UIContainer container = CreateContainer("Log", renderer);
            if (container == null)
            {
                return;
            }

            var layout = container.CreatePanelComponentRenderer("DefaultLogLayout");
            container.Caption = Message.Format("Extensions Log File");
            container.ShowPanel(layout);
        }

        /// <summary>
        /// Method used to open Console
        /// </summary>
        /// <param name="renderer">Renderer to use</param>
        /// <param name="context">Associated product context</param>
        /// <param name="extension">Associated extension</param>
        public static void OpenConsole(IRenderer renderer, ApplicationContext context, Extension extension = null)
        {
            UIContainer container = CreateContainer("ACTConsole", renderer);
            if (container == null)
            {
                return;
            }

            string name = context.Name;
            // Maps context names to display names for the caption; other names are shown as they
            // are.
            if (name == "Study")
            {
                name = "AIM";
            }
            else if (name == "Project")
            {
                name = "Workbench";
            }

            // The name is concatenated before Format, so the whole caption is treated as the
            // message text.
            container.Caption = Message.Format("ACT Console - " + name);
            var layout = container.CreatePanelComponentRenderer<ConsoleUIPanel>("DefaultConsoleLayout", true) as ConsoleUIPanel;
            layout.SetContext(context, extension);
            if (extension == null)
            {
                // Without an extension, the console falls back to its default scope.
                layout.SetDefaultScope();
            }

            container.ShowPanel(layout);
        }

        /// <summary>
        /// Method used to open App Launcher
        /// </summary>
        /// <param name="context">Associated product context</param>
        public static void OpenAppBuilder(ApplicationContext context)
        {
            Type type = typeof(Tag);
            string workingDir = Path.GetDirectoryName(type.Assembly.Location);
            string exeName = Path.Combine(workingDir, "Melmedex.ACT.AppLauncher.exe");
            AppBuilderClientService appBuilder = context.GetOrCreateClientService();
            // Blocks until the app builder server connects, so the URI is valid.
            appBuilder.WaitConnectionFromServer();
            System.Uri uri = appBuilder.GetUri();
            string argument = "-ide -uri " + uri.ToString();

            // On Unix the executable runs through mono, with its path as the first argument.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                argument = "\"" + exeName + "\" " + argument;
                exeName = "mono";
            }

            Process.Start(exeName, argument);
        }

        /// <summary>
        /// Method used to open Debugger
        /// </summary>
        /// <param name="renderer">Renderer to use</param>
        /// <param name="context">Associated product context</param>
        /// <param name="extension">Associated extension</param>
        public static DebuggerUIPanel OpenDebugger(IRenderer renderer, ApplicationContext context, Extension extension = null)
        {
            UIContainer container = CreateContainer("ACTDebugger", renderer);
            if (container == null)
            {
                return null;
            }

            // The debugger overrides the default 600x600 size.
            container.Width = 800;
            container.Height = 800;
            container.Caption = Message.Format("ACT Debugger - " + context.Name);
            var layout = container.CreatePanelComponentRenderer<DebuggerUIPanel>("DebuggerLayout", true) as DebuggerUIPanel;
            layout.SetContext(context, extension);
            container.ShowPanel(layout);

            // Returns null when the debugger is already open, so callers must check.
            return layout;
        }
    }
}
