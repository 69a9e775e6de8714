/*
 * Shows a UI container's panel inside a centred toolkit dialog that hosts a BrowserQt control.
 * Caption, width and height are routed to the dialog, and closing the dialog hides and disposes
 * the container.
 */
using System;

using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;


namespace Melmedex.ACT.SGRenderer
{
  public class DialogContainer : UIContainer
  {
    protected Dialog _dialog;

    public DialogContainer( string name, UIRenderer renderer )
      : base( name, renderer )
    {
      _dialog = new Dialog( );
      _dialog.StartLocation = Dialog.DialogStartLocation.Center;
      // _browser is the inherited field; Dispose later casts it back to BrowserQt.
      _browser = new BrowserQt( );
      _dialog.SetControl( _browser as BrowserQt );

      _dialog.Closed += DialogOnClosed;
    }

    ~DialogContainer()
    {
      Dispose();
    }

    /// <summary>
    /// Runs when the dialog closes, so a user closing it also releases the browser, the dialog and
    /// the base container.
    /// </summary>
    private void DialogOnClosed( object sender, System.EventArgs args )
    {
      base.Hide( );
      Dispose( );
    }

    public override string Caption
    {
      get
      {
        return base.Caption;
      }
      set
      {
        base.Caption = value;
        _dialog.Text = value;
      }
    }

    public override int Height
    {
      get
      {
        // Height and Width read and write the dialog itself rather than the base container.
        return _dialog.Height;
      }
      set
      {
        _dialog.Height = value;
      }
    }

    public override int Width
    {
      get
      {
        return _dialog.Width;
      }
      set
      {
        _dialog.Width = value;
      }
    }

    public override void ShowPanel( IPanel panel )
    {
      base.ShowPanel( panel );
      _dialog.Show();
    }

    public override void Hide( )
    {
      base.Hide( );
      _dialog.Close();
    }

    public override void LocalToGlobal(int x, int y, out int xOut, out int yOut)
    {
      Melmedex.UI.Toolkit.Drawing.Point ptGlobal = _dialog.PointToGlobal( new Melmedex.UI.Toolkit.Drawing.Point( x, y ) );
      xOut = ptGlobal.X;
      yOut = ptGlobal.Y;
    }

    public override void Dispose()
    {
      // Once the inherited _isDisposed flag is set, later calls, including the one from the
      // finalizer, return here.
      if (_isDisposed)
        return;

      if (_browser != null)
        (_browser as BrowserQt).Dispose();

      if (_dialog != null)
        _dialog.Dispose();

      base.Dispose();
    }
  }
}
