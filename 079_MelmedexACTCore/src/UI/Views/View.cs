/*
 * Base for views placed in a panel. It keeps the view name from the XML definition along with the
 * application and panel, and leaves Initialize for subclasses to build their content.
 */
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.Utilities;

namespace Melmedex.ACT.Core.UI.Views
{
    public abstract class View
    {
        public string Name { get; private set; }

        protected ApplicationAPI _application;
        protected PanelComponentRenderer _panel;

        public abstract void Initialize();

        protected View(ApplicationAPI application, XmlDataModel.Application.View xmlView, PanelComponentRenderer panel)
        {
            Name = xmlView.Name;
            _application = application;
            _panel = panel;
        }
    }
}
