/*
 * Builds a named view whose content is an IBrowser, created in one of three ways. When useExe is
 * false, a BrowserQt serves as both the browser and the view's control. When useExe is true and
 * the "ACT.SGRenderer" feature is enabled, the renderer assembly is loaded by name and its
 * SceneBrowser supplies the control and browser by reflection. Otherwise a UserControl hosts a
 * BrowserConnector bound to its window handle. The two useExe paths dereference renderer, so it
 * must be non-null when useExe is true.
 */
using System;
using System.Reflection;

using Melmedex.ACT.Core.UI;
using Melmedex.UI.Views;
using Melmedex.ACT.WorkBench.UI;

using Melmedex.Utilities;


namespace Melmedex.ACT.WorkBench.Project
{
    public class ProjectCustomView : View
    {
        protected IBrowser _browser;

        public ProjectCustomView(string name, UIRenderer renderer = null, bool useExe = false)
            : base(name)
        {

            if(!useExe)
            {
                _browser = _browser = new BrowserQt();
                Control = _browser as BrowserQt;
              
            }
            else if (Features.Current.GetFeatureState("ACT.SGRenderer").IsEnabled)
            {
                Core.Messages.Log.WriteMessage("DEV FEATURE ACTIVATED: SGRenderer");
                // The assembly and type names are resolved at run time, so a missing assembly or
                // type only fails when this branch runs.
                Assembly sgRendererAssembly = System.Reflection.Assembly.Load("Melmedex.ACT.SGRenderer");
                Type sgRendererType = sgRendererAssembly.GetType("Melmedex.ACT.SGRenderer.Renderer");
                // Constructed for its side effect of preparing the SG browser. The renderer
                // instance is not kept.
                Object renderSg = System.Activator.CreateInstance(sgRendererType, renderer.ApplicationContext, false);//This will init the SG browser
                sgRendererType = sgRendererAssembly.GetType("Melmedex.ACT.SGRenderer.SceneBrowser");
                // Only this branch sets Scene. In the other two branches it stays null.
                Scene = System.Activator.CreateInstance(sgRendererType, renderer.ApplicationContext.ApplicationAPI, name);
                Control = sgRendererType.GetProperty("MainControl").GetValue(Scene) as Melmedex.UI.Toolkit.Control;
                _browser = sgRendererType.GetProperty("Browser").GetValue(Scene) as IBrowser;
            }
            else
            {
                Control = new Melmedex.UI.Toolkit.UserControl();
                // The connector is bound to the control's native handle, which is read once here.
                _browser = new BrowserConnector(renderer.ApplicationContext.ApplicationAPI, name, Control.Handle.ToInt64());
                // Only this branch subscribes to SizeChanged, which is why the handler can cast
                // _browser to BrowserConnector.
                Control.SizeChanged += new Melmedex.UI.Toolkit.SizeChangedEventDelegate(Control_SizeChanged);
            }


        }
        void Control_SizeChanged(object sender, Melmedex.UI.Toolkit.SizeChangedEventArgs args)
        {
            (_browser as BrowserConnector).ResizeContainer();
        }
        public IBrowser Browser
        {
            get { return _browser; }
        }
        /// <summary>
        /// Only set when the SG renderer feature is used
        /// </summary>
        public Object Scene
        {
            get; private set;
        }


      

    }
}
