/*
 * Hosts a toolkit web browser placed at (0, 0) and navigates it to a page, handing query-style
 * arguments to the page as a "Params" data object rather than in the URL.
 */
using System;

using Melmedex.ACT.Core.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.WebBrowser;

namespace Melmedex.ACT.SGRenderer
{
  public class BrowserQt : global::Melmedex.UI.Toolkit.WebBrowser.WebBrowser, IBrowser
  {
    public BrowserQt( ) : base( )
    {
      Location = new Melmedex.UI.Toolkit.Drawing.Point( 0, 0 );
    }

    public void NavigateToPage( string page, string args )
    {
      UriBuilder uri = new UriBuilder( page );

      // "x=1&y=2" adds properties x→1 and y→2 to one new "Params" object. Each pair needs an '='
      // for kv[1] to exist, and every call with arguments adds another object to DataObjects.
      if (!String.IsNullOrWhiteSpace(args))
      {
        DataObject dataObject = new DataObject("Params");
        foreach (var a in args.Split('&'))
        {
          var kv = a.Split('=');
          Property prop = new Property(kv[0], kv[1]);
          dataObject.Properties.Add(prop);
        }

        DataObjects.Add(dataObject);
      }

      Url = uri.Uri;
      // PreventNavigation is cleared only around this Navigate call and is set again right after
      // it.
      PreventNavigation = false;
      Navigate(uri.Uri);
      PreventNavigation = true;
    }
  }
}
