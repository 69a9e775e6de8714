/*
 * Provides the scene-graph version of the UI renderer. On construction it registers the
 * "sceneGraphComponent" web component, binding its CSS, HTML and JS files to
 * SceneGraphComponentRenderer and SceneGraphWebObject. It creates dialog and panel containers at
 * the requested size. File and folder dialogs run through UICallDelegate and return a path only
 * when the user confirms. Each PanelContainer sets MainWindow, and SetMainTitle writes to it once
 * it is set.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

using Melviren.SceneGraph.Nodes;

namespace Melmedex.ACT.SGRenderer
{
  public class Renderer : UIRenderer
  {
    public Renderer(ApplicationContext applicationContext, bool createEngine = true)
      : base(applicationContext)
    {
      // Passed to every PanelContainer; false means the containers neither initialize nor
      // uninitialize the scene engine.
      _createEngine = createEngine;

      var def = new ComponentDefinition()
      {
        Extension = null
      };

      def.Definition = new Melmedex.ACT.Core.XmlDataModel.UI.ComponentDefinition()
      {
        Name = "sceneGraphComponent",
        CSSFile = "mod/sceneGraphComponent.css",
        HTMLFile = "mod/sceneGraphComponent.html",
        JSFile = "mod/sceneGraphComponent.js",
        Class = typeof(SceneGraphComponentRenderer).AssemblyQualifiedName,
        DataModelClass = typeof(SceneGraphWebObject).AssemblyQualifiedName
      };

      UIFactories.RegisterComponentDefinition(def);
    }

    private bool _createEngine = true;

    /// <summary>
    /// x and y are not used; the dialog is centred by DialogContainer.
    /// </summary>
    public override IContainer CreateDialogContainer(string name, int x, int y, int width, int height)
    {
      return new DialogContainer(name, this)
      {
        Width = width,
        Height = height
      };
    }

    public override IContainer CreatePanelContainer(string name, string panelPosition, int width, int height)
    {
      return new PanelContainer(name, this, _createEngine)
      {
        Width = width,
        Height = height
      };
    }

    public Window MainWindow { get; internal set; }

    protected override string UIShowFileOpenDialog(string filter = "", string folder = "")
    {
      string filename = string.Empty;
      var res = Melmedex.UI.Toolkit.DialogResult.Cancel;
      // res and filename are read after UICallDelegate returns, so the delegate must have run by
      // then; any result other than OK yields null.
      UICallDelegate(
        delegate
        {
          int index = 0;
          res = FileDialog.ShowOpenDialog(folder, filter, 0, ref filename, ref index, null);
        }
      );
      if (res == Melmedex.UI.Toolkit.DialogResult.OK)
      {
        return filename;
      }

      return null;
    }

    protected override string UIShowFolderOpenDialog(string folder = "")
    {
      string dirname = string.Empty;
      var res = Melmedex.UI.Toolkit.DialogResult.Cancel;
      UICallDelegate(
        delegate
        {
          res = FolderBrowserDialog.ShowFolderBrowserDialog(null, folder, out dirname);
        }
      );
      if (res == Melmedex.UI.Toolkit.DialogResult.OK)
      {
        return dirname;
      }

      return null;
    }

    protected override string UIShowSaveDialog(string filter = "", string folder = "")
    {
      string filename = string.Empty;
      var res = Melmedex.UI.Toolkit.DialogResult.Cancel;
      UICallDelegate(
        delegate
        {
          res = FileDialog.ShowSaveDialog(folder, filter, 0, ref filename, null);
        }
      );
      if (res == Melmedex.UI.Toolkit.DialogResult.OK)
      {
        return filename;
      }

      return null;
    }

    /// <summary>
    /// Before any PanelContainer has set MainWindow, it is null and the title is dropped.
    /// </summary>
    public override void SetMainTitle(string title)
    {
      if (MainWindow != null)
      {
        MainWindow.Text = title;
      }
    }
  }
}
