/*
 * Fills a toolbar with New, Open, Save and Exit buttons and wires each one to a project operation
 * of the custom application. The toolbar is found by a slash-separated component path taken from
 * the definition. Open and Save show their file dialogs through UICallDelegate and act only when a
 * non-blank file name comes back. Open also requires that the file exists.
 */
using System;
using System.IO;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.HTMLRenderer.Toolbar;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.Core.UI.Views
{
    public class FileToolbarView : View
    {
        protected XmlDataModel.Application.FileToolbarView _definition = null;
        protected CustomApplication.Application _customApplication = null;

        public FileToolbarView(CustomApplication.Application application, XmlDataModel.Application.FileToolbarView xmlDataModel, PanelComponentRenderer panel) :
            base(application, xmlDataModel, panel)
        {
            _definition = xmlDataModel;
            _customApplication = application;
        }

        public override void Initialize()
        {
            // The path string is split on '/' into component names. The as-cast yields null when
            // the found component is not a toolbar, and the AddButton calls below then throw.
            ToolbarComponentRenderer toolbarRenderer = _panel.GetComponent(_definition.ButtonsComponent.Split('/')) as ToolbarComponentRenderer;

            // New
            IToolButton buttonNew = toolbarRenderer.AddButton("buttonNew");
            buttonNew.Icon = "images/new.png";
            buttonNew.ToolTip = Message.Format("New project");
            buttonNew.OnClick += (sender, args) =>
            {
                _customApplication.StartNewProject();
            };

            // Open
            IToolButton buttonOpen = toolbarRenderer.AddButton("buttonOpen");
            buttonOpen.Icon = "images/open.png";
            buttonOpen.ToolTip = Message.Format("Open project");
            buttonOpen.OnClick += (sender, args) =>
            {
                string filename = null;
                // The dialog runs inside UICallDelegate, and its result is carried out through the
                // captured local. Cancelling leaves the name null or blank.
                _application.UICallDelegate(delegate
                {
                    filename = _application.UIRenderer.ShowFileOpenDialog(_customApplication.GetProjectFileFilter());
                });
                // The existence check means a name that points to a missing file opens nothing.
                if (!String.IsNullOrWhiteSpace(filename) && File.Exists(filename))
                    _customApplication.OpenProject(filename);
            };

            // Save
            IToolButton buttonSave = toolbarRenderer.AddButton("buttonSave");
            buttonSave.Icon = "images/save.png";
            buttonSave.ToolTip = Message.Format("Save project");
            // AddSeparator is set only on Save and Exit, which splits the buttons into groups.
            buttonSave.AddSeparator = true;

            buttonSave.OnClick += (renderer, args) =>
            {
                string filename = null;
                _application.UICallDelegate(delegate
                {
                    filename = _application.UIRenderer.ShowSaveDialog(_customApplication.GetProjectFileFilter());
                });
                // Save skips the existence check because the chosen file may not exist yet.
                if (!String.IsNullOrWhiteSpace(filename))
                    _customApplication.SaveProject(filename);
            };

            // Exit
            IToolButton buttonExit = toolbarRenderer.AddButton("buttonExit");
            buttonExit.Icon = "images/exit.png";
            buttonExit.ToolTip = Message.Format("Exit the application");
            buttonExit.AddSeparator = true;

            buttonExit.OnClick += (sender, args) =>
            {
                _customApplication.Exit();
            };
        }
    }
}
