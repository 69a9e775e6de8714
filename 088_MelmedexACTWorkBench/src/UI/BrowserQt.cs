using Melmedex.ACT.Core.UI;
using Melmedex.UI.Toolkit;
using System;
using Drawing = Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Toolkit.WebBrowser;

namespace Melmedex.ACT.WorkBench.UI
{
  /// <summary>
  /// BrowserQt instantiate an embedded web browser using QtWebKit
  /// </summary>
  internal class BrowserQt : WebBrowser, IBrowser
  {
    public BrowserQt()
    {
      Location = new Drawing.Point( 0, 0 );
    }

    #region IBrowser Implementation

    /// <summary>
    /// Query arguments are not added to the URI. Instead they are split on '&amp;' and '=' and
    /// passed as a "Params" data object. For example, "a=1&amp;b" gives a property a with value 1
    /// and a property b with an empty value. Any text after a second '=' is dropped.
    /// </summary>
    public void NavigateToPage( string page, string args )
    {
      UriBuilder finalUri = new UriBuilder (page);

      if (!String.IsNullOrWhiteSpace (args))
      {
        // As it seems it is sinlge endind '/', a page containing only 'host/?' is cleaned up to 'host' hence no args will be passed
        var dataObj = new DataObject ("Params");
        foreach (string arg in args.Split ('&'))
        {
          string[] splitarg = arg.Split ('=');
          string value = splitarg.Length > 1 ? splitarg[1] : string.Empty;
          var prop = new Melmedex.UI.Toolkit.WebBrowser.Property (splitarg[0], value);
          dataObj.Properties.Add (prop);
        }
        this.DataObjects.Add (dataObj);
      }

      Url = finalUri.Uri;
      // Navigation is allowed only for this programmatic call and is blocked again right
      // afterwards.
      PreventNavigation = false;
      Navigate (finalUri.Uri);
      PreventNavigation = true;
    }

    #endregion
  }
}
