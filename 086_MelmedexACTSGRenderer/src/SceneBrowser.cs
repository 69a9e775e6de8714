/*
 * Wraps a scene window so a container can host it. The window itself is the control to add, and
 * its browser is exposed separately. Each CreateViewport call creates a viewport with its own
 * camera, wrapped together with the scene's root node. Dispose releases the window once.
 */
using System;

using Melviren.SceneGraph.Nodes;

using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using ApplicationAPI = Melmedex.ACT.Core.Application.ApplicationAPI;

namespace Melmedex.ACT.SGRenderer
{
  public class SceneBrowser : IDisposable, ISGPanelContainer
  {
    private SceneWindow _scene;

    public IBrowser Browser { get; private set; }
    public Control MainControl { get; private set; }

    internal SceneWindow SceneWindow { get { return _scene; } }

    public SceneBrowser( ApplicationAPI application, String name )
    {
      _scene = new SceneWindow( application, name );
      Browser = _scene.Browser;
      MainControl = _scene;
    }

    public SGViewport CreateViewport(string name)
    {
      Camera cam;
      Viewport n = _scene.CreateViewport(name, out cam);

      return new SGViewport(name, _scene, n, cam, _scene.RootNode);
    }

    public void Dispose()
    {
      // Nulling _scene makes a second Dispose do nothing.
      if (_scene != null)
      {
        _scene.Dispose();
        _scene = null;
      }
    }
  }
}
