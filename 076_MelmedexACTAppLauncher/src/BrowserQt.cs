/*
 * Browser control anchored at the origin that navigates to a page after attaching its arguments as
 * a data object named "Params".
 */
using System;
using Melmedex.UI.Toolkit.WebBrowser;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.ACT.AppLauncher
{
    class BrowserQt : Melmedex.UI.Toolkit.WebBrowser.WebBrowser, Melmedex.ACT.Core.UI.IBrowser
    {
        public BrowserQt() : base()
        {
            this.Location = new Point(0, 0);

        }
        public void NavigateToPage(string page, string args)
        {
            UriBuilder builder = new UriBuilder(page);

            if (!string.IsNullOrWhiteSpace(args))
            {
                Melmedex.UI.Toolkit.WebBrowser.DataObject Do =
                new Melmedex.UI.Toolkit.WebBrowser.DataObject("Params");
                // Arguments use query syntax, and each pair needs an '=': "a=1&b=2" yields
                // properties a="1" and b="2".
                string[] argss = args.Split('&');
                foreach (var arg in argss)
                {
                    string[] map = arg.Split('=');
                    Melmedex.UI.Toolkit.WebBrowser.Property prop =
                        new Melmedex.UI.Toolkit.WebBrowser.Property(map[0], map[1]);
                    Do.Properties.Add(prop);
                }
                this.DataObjects.Add(Do);
            }
            Url = builder.Uri;
            // PreventNavigation is lifted only for this Navigate call and left true afterwards,
            // whatever it was before.
            this.PreventNavigation = false;
            Navigate(builder.Uri);
            this.PreventNavigation = true;
        }
    }
}
