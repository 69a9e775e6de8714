/*
 * Shows a UI container's panel in a toolkit window that holds a scene-graph view and makes that
 * window the renderer's main window. The constructor optionally initializes the scene engine, then
 * builds the window and a SceneBrowser whose browser becomes the container's browser. Dispose
 * tears these down and uninitializes the engine only if this instance initialized it. Closing the
 * window first asks Closing observers, any of which may veto it. Otherwise the current application
 * exits and the toolkit application quits. Close, Hide and the background colour setter go through
 * the renderer's UI-call delegate.
 */
using System;

using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

using Melviren.SceneGraph.Nodes;

namespace Melmedex.ACT.SGRenderer
{
  public class PanelContainer : UIContainer, ISGPanelContainer, IWindow, ICloseAttachable
  {
    protected Window _win;
    protected SceneBrowser _scene;
    private readonly bool _ownsEngine;

    public event System.EventHandler<CloseEventArgs> Closing;

    public PanelContainer( string name, UIRenderer renderer, bool createEngine = true )
      : base( name, renderer )
    {
      // createEngine false skips SceneWindow.Initialize, and Dispose then skips Uninitialize too.
      _ownsEngine = createEngine;
      if (createEngine)
        SceneWindow.Initialize();

      _win = new Window();
      _win.StatusBar.Visible = false;
      _win.BeforeClose += new WindowCloseEventDelegate( WinOnBeforeClose );
      _win.Location = new Melmedex.UI.Toolkit.Drawing.Point( 50, 50 );

      _scene = new SceneBrowser( renderer.ApplicationContext.ApplicationAPI, name );
      _browser = _scene.Browser;
      // The renderer must be a Renderer: the next cast uses as, so any other type gives null and
      // the MainWindow assignment throws.
      _win.Add( _scene.MainControl );

      (renderer as Renderer).MainWindow = _win;
    }

    public void Close()
    {
      _renderer.UICallDelegate( new Action( _win.Close ) );
    }

    /// <summary>
    /// Observers start from the window's current InterruptClose value, and any of them may change
    /// it. The final value is copied back to the window's args before the decision below.
    /// </summary>
    private void WinOnBeforeClose( object sender, WindowCloseEventArgs args )
    {
      if( Closing != null )
      {
        var e = new CloseEventArgs( ) { InteruptClose = args.InterruptClose };
        Closing( sender, e ); // invoke all observers
        args.InterruptClose = e.InteruptClose;

        // if some observer cancels close, abort here
        if( args.InterruptClose )
        {
          return;
        }
      }

      // safe to close and dispose the application
      var app = _renderer.ApplicationContext.ApplicationsManager.CurrentApplication;
      // With no current application, only the toolkit application is quit.
      if( app != null )
      {
        app.Exit( );
      }

      Melmedex.UI.Toolkit.Application.Quit( );
    }

    ~PanelContainer( )
    {
      Dispose( );
    }


    public Window Window
    {
      get { return _win; }
    }

    public override string BackgroundColor
    {
      // The getter reads Background directly, while the setter queues work on the UI thread that
      // sets both Background and Background2 to the same colour.
      get { return ColorHelper.ColorToString( MainViewport.Background ); }
      set
      {
        ( Renderer as UIRenderer ).UICallDelegate( ( ) =>
        {
          this.MainViewport.Background = ColorHelper.StringToColor( value );
          this.MainViewport.Background2 = ColorHelper.StringToColor( value );
        }
        );
      }
    }


    private Viewport MainViewport
    {
      get { return _scene.SceneWindow.Viewport; }
    }

    public SGViewport CreateViewport(string name)
    {
      return _scene.CreateViewport(name);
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
        _win.Text = value;
      }
    }

    public override int Height
    {
      get
      {
        return _win.Height;
      }
      set
      {
        _win.Height = value;
      }
    }

    public override int Width
    {
      get
      {
        return _win.Width;
      }
      set
      {
        _win.Width = value;
      }
    }

    public override void Hide( )
    {
      base.Hide( );
      _renderer.UICallDelegate( new Action( _win.Close ) );
    }

    public override void LocalToGlobal(int x, int y, out int xOut, out int yOut)
    {
      Melmedex.UI.Toolkit.Drawing.Point ptGlobal = _win.PointToGlobal( new Melmedex.UI.Toolkit.Drawing.Point( x, y ) );
      xOut = ptGlobal.X;
      yOut = ptGlobal.Y;
    }

    public override void Dispose()
    {
      if (_isDisposed)
        return;

      // The scene is released first, then the engine it ran on, then the browser taken from it and
      // the window holding its control. Nulling _scene makes a second pass skip this block.
      if (_scene != null)
      {
        _scene.Dispose();
        _scene = null;
        if (_ownsEngine)
          SceneWindow.Uninitialize();
      }

      if (_browser != null)
        (_browser as BrowserQt).Dispose();

      if (_win != null)
        _win.Dispose();

      base.Dispose();
    }

    public Melmedex.ACT.Core.UI.WindowState WindowState
    {
      get
      {
        // Any toolkit state other than the three listed reads as Normal.
        switch( _win.WindowState )
        {
          case Melmedex.UI.Toolkit.WindowState.Maximized: return Melmedex.ACT.Core.UI.WindowState.Maximized;
          case Melmedex.UI.Toolkit.WindowState.Minimized: return Melmedex.ACT.Core.UI.WindowState.Minimized;
          case Melmedex.UI.Toolkit.WindowState.Normal: return Melmedex.ACT.Core.UI.WindowState.Normal;
          default: return Melmedex.ACT.Core.UI.WindowState.Normal;
        }
      }
      set
      {
        // A value outside the three cases leaves the window state unchanged.
        switch( value )
        {
          case Melmedex.ACT.Core.UI.WindowState.Maximized: _win.WindowState = Melmedex.UI.Toolkit.WindowState.Maximized; break;
          case Melmedex.ACT.Core.UI.WindowState.Minimized: _win.WindowState = Melmedex.UI.Toolkit.WindowState.Minimized; break;
          case Melmedex.ACT.Core.UI.WindowState.Normal: _win.WindowState = Melmedex.UI.Toolkit.WindowState.Normal; break;
        }
      }
    }

    public void GetSize( out int w, out int h )
    {
      w = _win.Size.Width;
      h = _win.Size.Height;
    }

    public void SetSize( int w, int h )
    {
      _win.Size = new Size( w, h );
    }

    public void GetLocation( out int x, out int y )
    {
      x = _win.Location.X;
      y = _win.Location.Y;
    }

    public void SetLocation( int x, int y )
    {
      _win.Location = new Melmedex.UI.Toolkit.Drawing.Point( x, y );
    }

  }
}
