using Melmedex.ACT.Core.Messages;
using Melmedex.Core.Locale;
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// Base class for UI renderer.
    /// </summary>
    public abstract class UIRenderer : IRenderer, IDisposable
    {
        /// <summary>
        /// Dictionary of all known container.
        /// </summary>
        private Dictionary<string, IContainer> _containers;

        /// <summary>
        /// Renderer Application context.
        /// </summary>
        protected ApplicationContext _applicationContext;

        /// <summary>
        /// Dispose state of the renderer.
        /// </summary>
        protected bool _disposed = false;

        /// <summary>
        /// Constructor of the base renderer
        /// </summary>
        /// <param name="applicationContext">Associated application context</param>
        protected UIRenderer(ApplicationContext applicationContext)
        {
            // The recorder is named after the application context, so the context must be non-null
            // here.
            _applicationContext = applicationContext;
            _containers = new Dictionary<string, IContainer>();
            UIRecorder = new UIRecorder(_applicationContext.Name);
        }

        /// <summary>
        /// Associated application context.
        /// </summary>
        public ApplicationContext ApplicationContext { get { return _applicationContext; } }

        /// <summary>
        /// See <see cref="IRenderer.AddContainer"/>
        /// </summary>
        public void AddContainer(IContainer container)
        {
            // Container names must be unique; adding a second container with the same name throws
            // from the dictionary.
            _containers.Add(container.Name, container);
        }

        /// <summary>
        /// See <see cref="IRenderer.RemoveContainer"/>
        /// </summary>
        public void RemoveContainer(IContainer container)
        {
            // Removal is by name, so removing a container also drops any other container
            // registered under that name; an unknown name is ignored.
            _containers.Remove(container.Name);
        }

        /// <summary>
        /// See <see cref="IRenderer.GetContainer"/>
        /// </summary>
        public IContainer GetContainer(string name)
        {
            // Throws KeyNotFoundException for an unknown name rather than returning null.
            return _containers[name];
        }

        /// <summary>
        /// See <see cref="IRenderer.CreatePanelContainer"/>
        /// </summary>
        public virtual IContainer CreatePanelContainer(string name, string panelPosition, int width, int height)
        {
            // Renderers without panel support keep this default; only overriding renderers can
            // create panels.
            throw new NotImplementedException(Message.Format("Panel not supported for the application: {0}", _applicationContext.Name));
        }

        /// <summary>
        /// See <see cref="IRenderer.CreateDialogContainer"/>
        /// </summary>
        public virtual IContainer CreateDialogContainer(string name, int x, int y, int width, int height)
        {
            throw new NotImplementedException(Message.Format("Dialog not supported for the application: {0}", _applicationContext.Name));
        }

        /// <summary>
        /// See <see cref="IRenderer.CreateVirtualContainer"/>
        /// </summary>
        public virtual IContainer CreateVirtualContainer(string name)
        {
            // A virtual container is built directly and is not added to the known containers.
            UIContainer container = new UIContainer(name, this);
            return container;
        }

        /// <summary>
        /// See <see cref="IRenderer.UICallDelegate"/>
        /// </summary>
        public virtual void UICallDelegate(Action action)
        {
            // Runs the action through the application API, so callers get whatever threading the
            // host applies.
            _applicationContext.ApplicationAPI.UICallDelegate(action);
        }

        /// <summary>
        /// Create a component controller of the requested type, that will render the Component Definition for the requested container, and sub component in a layout of a parent.
        /// </summary>
        /// <param name="container">container in which this controler can render (called AssociatedContainer in companion</param>
        /// <param name="parent">parent component controller in which this component is rendered</param>
        /// <param name="layoutDefinition">Layout definition that contains the data to construct the V1 and the V2 of the component controller</param>
        /// <param name="component">XMLDataModel instance for this component</param>
        /// <returns>Instance of the requested component controller</returns>
        public ComponentRenderer CreateComponentRenderer(IContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.Component component)
        {
            string errorMessage;
            ComponentDefinition componentDefinition = null;
            if (!string.IsNullOrEmpty(component.ComponentType))
            {
                // A named type takes priority; the full type is only consulted when the name is
                // empty or unknown.
                componentDefinition = UIFactories.GetComponentDefinitionByName(component.ComponentType);
            }

            if (componentDefinition == null && component.ComponentFullType != null)
            {
                componentDefinition = UIFactories.GetComponentDefinitionOf(component.ComponentFullType);
                if (componentDefinition != null)
                {
                    // Writes the resolved name back to the component, so later lookups go through
                    // the name path.
                    component.ComponentType = componentDefinition.Definition.Name;
                }
            }

            if (componentDefinition == null)
            {
                // When ComponentType is null, ComponentFullType may also be null at this point, as
                // when the component gives neither type.
                errorMessage = Message.Format("Can't find component type [{0}].", component.ComponentType ?? (component.ComponentFullType != null ? component.ComponentFullType.AssemblyQualifiedName : null));
                Log.WriteError(errorMessage);
                return null;
            }

            // The order of these arguments must match the constructor signature of every component
            // renderer class.
            object[] parameters = new object[] { container, parent, layoutDefinition, componentDefinition.Definition, component };
            // Type.GetType returns null for a class that is not loadable from here, which sends
            // the lookup to the owning extension.
            Type type = Type.GetType(componentDefinition.Definition.Class);

            ComponentRenderer instance = null;
            if (type != null)
            {
                instance = Activator.CreateInstance(type, parameters) as ComponentRenderer;
            }
            else if (componentDefinition.Extension != null)
            {
                string typeName = componentDefinition.Definition.Class;
                object obj = componentDefinition.Extension.CreateObjectController(typeName, parameters);
                if (obj != null)
                {
                    instance = obj as ComponentRenderer;
                    if (instance == null)
                    {
                        errorMessage = Message.Format("Component [{0}] : controller of type [{1}] is not a [ComponentRenderer]", component.Name, componentDefinition.Definition.Class);
                        Log.WriteError(errorMessage);
                    }
                }
            }

            // A null controller is logged but still passes on, so callers must handle a null
            // return.
            if (instance == null)
            {
                errorMessage = Message.Format("Can't find type [{0}] for component [{1}].", componentDefinition.Definition.Class, component.Name);
                Log.WriteError(errorMessage);
            }

            // If the component controller is a panel, change the layout to use to the internal (differed on) layout.
            // To render the panel, we need for the moment a specific use of PanelDefinition that can define the internal layout direclt in XML
            PanelComponent pc = component as PanelComponent;
            // Only panel renderers built from a PanelComponent get an internal layout; other
            // renderers keep the layout they were given.
            if (instance is PanelComponentRenderer && pc != null)
            {
                LayoutDefinition internalLayout;
                // A referenced layout takes priority over the inline one; an unknown reference
                // leaves the panel's layout unchanged.
                if (!string.IsNullOrEmpty(pc.RefLayout))
                {
                    internalLayout = UIFactories.GetLayoutDefinitionByName(pc.RefLayout);
                }
                else
                {
                    internalLayout = new LayoutDefinition();
                    internalLayout.Layout = pc.InternLayout;
                }

                if (internalLayout != null)
                {
                    ((PanelComponentRenderer)instance).SetLayout(internalLayout);
                }
            }

            return instance;
        }

        /// <summary>
        /// Reset to true after every dialog, so a suppressed dialog affects only the next call.
        /// </summary>
        private bool _showDialog = true;

        /// <summary>
        /// Return value for last execute dialog message
        /// </summary>
        private string _dialogReturn;

        /// <summary>
        /// See <see cref="IRenderer.DontShowNextDialog"/>
        /// </summary>
        public void DontShowNextDialog(string returnValue)
        {
            // The next dialog returns this value without showing anything, which supports
            // replaying recorded sessions.
            _showDialog = false;
            _dialogReturn = returnValue;
        }

        private delegate string ShowDialogDelegate();

        /// <summary>
        /// Shared path for all dialogs: the result, shown or substituted, is always recorded, and
        /// suppression is cleared afterwards.
        /// </summary>
        private string ShowDialog(ShowDialogDelegate showDialogDelegate)
        {
            string sReturn;
            if (!_showDialog)
            {
                sReturn = _dialogReturn;
            }
            else
            {
                sReturn = showDialogDelegate.Invoke();
            }

            // Every dialog result is recorded, including null for a cancelled dialog.
            UIRecorder.AddDialogEntry(sReturn);
            _showDialog = true;
            return sReturn;
        }

        /// <summary>
        /// See <see cref="IRenderer.ShowFileOpenDialog"/>
        /// </summary>
        public string ShowFileOpenDialog(string filter = "", string folder = "")
        {
            // The lambdas capture the arguments, so the dialog is only built when it is actually
            // shown.
            return ShowDialog(delegate() { return UIShowFileOpenDialog(filter, folder); });
        }

        /// <summary>
        /// See <see cref="IRenderer.ShowFolderOpenDialog"/>
        /// </summary>
        public string ShowFolderOpenDialog(string folder = "")
        {
            return ShowDialog(delegate() { return UIShowFolderOpenDialog(folder); });
        }

        /// <summary>
        /// See <see cref="IRenderer.ShowSaveDialog"/>
        /// </summary>
        public string ShowSaveDialog(string filter = "", string folder = "")
        {
            return ShowDialog(delegate() { return UIShowSaveDialog(filter, folder); });
        }

        /// <summary>
        /// See <see cref="IRenderer.CopyToClipboard"/>
        /// </summary>
        public virtual void CopyToClipboard(string text) { }

        /// <summary>
        /// Specialized method of a renderer for opening an open file dialog
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <param name="folder">Working folder</param>
        /// <returns>If dialog is valid, selected file, or null</returns>
        protected virtual string UIShowFileOpenDialog(string filter = "", string folder = "") { return null; }

        /// <summary>
        /// Specialized method of a renderer for opening an folder dialog
        /// </summary>
        /// <param name="folder">Working folder</param>
        /// <returns>If dialog is valid, selected file, or null</returns>
        protected virtual string UIShowFolderOpenDialog(string folder = "") { return null; }

        /// <summary>
        /// Specialized method of a renderer for opening a save dialog
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <param name="folder">Working folder</param>
        /// <returns>If dialog is valid, selected file, or null</returns>
        protected virtual string UIShowSaveDialog(string filter = "", string folder = "") { return null; }

        /// <summary>
        /// See <see cref="IRenderer.UIRecorder"/>
        /// </summary>
        public UIRecorder UIRecorder { get; set; }

        private bool _isDialogSupported = true;

        /// <summary>
        /// Defaults to true; only derived renderers can change it.
        /// </summary>
        public bool IsDialogSupported
        {
            get { return _isDialogSupported; }
            protected set { _isDialogSupported = value; }
        }

        /// <summary>
        /// See <see cref="IRenderer.SetMainTitle"/>
        /// </summary>
        public virtual void SetMainTitle(string title) { }

        /// <summary>
        /// Specialized method of a renderer for Dispose 
        /// </summary>
        protected virtual void DoDispose()
        {
        }

        /// <summary>
        /// See <see cref="IRenderer.Dispose"/>
        /// </summary>
        public void Dispose()
        {
            // The browser executable is stopped before the renderer-specific cleanup runs.
            BrowserConnector.StopBrowserExecutable();
            DoDispose();
            // This flag is set after cleanup but is not checked here, so calling Dispose twice
            // repeats the whole sequence.
            _disposed = true;
        }
    }
}
