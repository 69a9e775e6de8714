#region Using Directives
using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.UI.Interfaces;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.UI.Attributes;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.UI;
#endregion

namespace Melmedex.DesignModeler.GUI.ImportGUIOperations
{
    /// <summary>
    /// The base class for ActiveCAD1-4. This allows the Active CAD1-4 graphical user
    /// interface (GUI) operations to inherit their common behavior.
    /// </summary>
    #region GUI Operation Attributes

    #endregion
    public abstract class ActiveCAD : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// These base-class statics are shared by all four entries of this menu. ActiveCAD1 fills
        /// them and ActiveCAD2-4 read what it left behind.
        /// </summary>
        private static Melmedex.Common.Interop.MelvirenCoreObjects.IMelvirenBSTRColl _collCAD;
        private static Melmedex.Common.Interop.MelvirenCoreObjects.IMelvirenUINTColl _isBusyCollection;
        private static Melmedex.Common.Interop.DSPartMgr.IPmPlugInMgr _plugInMgr;
        /// <summary>
        /// This is the 1-based position of the last connection given to an entry. The scan for the
        /// next entry starts one after it, so 0 means starting from the first.
        /// </summary>
        private static int _lastNonDMCADIndex = 0;

        #region Abstract Properties
        /// <summary>
        /// These properties allow derived classes to control the behavior of the 
        /// common code in the base class.
        /// </summary>
        /// 
        abstract protected int nIndex { get; set; }
        /// <summary>
        /// Each derived class backs these with its own statics, so each menu slot keeps its own CAD
        /// name, path and busy flag between callbacks.
        /// </summary>
        abstract protected string strCAD { get; set; }
        abstract protected string strFilePath { get; set; }
        abstract protected int isBusy { get; set; }


        static public Melmedex.Common.Interop.DSPartMgr.IPmPlugInMgr PlugInMgr
        {
            get { return _plugInMgr; }
        }
        static public Melmedex.Common.Interop.MelvirenCoreObjects.IMelvirenBSTRColl CollCAD
        {
            get { return _collCAD; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Update the Plug-In Manager and the collection used for Active CADs.
        /// </summary>
        protected void RefreshActiveCAD()
        {
            try
            {
                // If fetching or querying the manager throws, the collections are cleared and the
                // counter is reset before the method returns.
                _plugInMgr = Core.Addin.GetPluginMgr();
                if (_plugInMgr != null)
                {
                    // refresh
                    _plugInMgr.RefreshData(1);

                    // Both collections are cleared before the call, so a call that fills nothing
                    // leaves null rather than the previous list. A null list makes SetNextNonDMCAD
                    // mark the slot empty.
                    _collCAD = null;
                    _isBusyCollection = null;
                    // Method returns the list of CAD connections
                    _plugInMgr.get_ActiveCADInfo(1, ref _collCAD, ref _isBusyCollection);
                }
            }
            catch (System.Exception)
            {
                // Nothing to handle case when DesignModeler is closed. Use DMPlugin as default.
                _collCAD = null;
                _isBusyCollection = null;
                _lastNonDMCADIndex = 0;
                return;
            }
            //Initialize the lastNonDMCADIndex counter which allows us to skip the DM CAD names
            _lastNonDMCADIndex = 0;
        }

        /// <summary>
        /// Set the '_lastNonDMCADIndex' to the next non-DesignModeler CAD connection.
        /// May occur multiple times in the CAD connections collection.
        /// </summary>
        private void SetNextNonDMCAD(GuiInformationContext context)
        {
            if (_collCAD == null)
            {
                nIndex = -1;
                return;
            }

            // Once the counter reaches the end, every later slot is marked empty with -1, which
            // hides its menu entry.
            if (_lastNonDMCADIndex >= _collCAD.Count)
            {
                nIndex = -1;
                return;
            }

            //Next time this function is called, start searching at next entry
            for (int i = _lastNonDMCADIndex + 1; i <= _collCAD.Count; ++i)
            {
                string cadName = _collCAD[(uint)i];
                string prefix = "DesignModeler[";
                string postfix = "FEM";
                // Connections whose names start with "DesignModeler[" or "FEM" are skipped, so
                // only other CAD sessions fill slots.
                if (!cadName.StartsWith(prefix) && !cadName.StartsWith(postfix))
                {
                    this.nIndex = i;
                    this.strCAD = cadName;
                    this.strFilePath = _plugInMgr.get_ActiveDocument(cadName);
                    // The busy flag is read at the same index as the name, so the two collections
                    // must stay parallel.
                    this.isBusy = (int)_isBusyCollection[(uint)i];

                    if (this.strCAD.Contains("SpaceClaim") && Addin.IsGeometryFileSCDOC(this.strFilePath))
                    {
                       bool isSCInAddin = Core.Addin.IsSCInAddinMode(context.QueryContext, 
                                                                Core.Addin.GetGeometryDataContainer(context));
                       // A SpaceClaim document already connected in add-in mode is still shown,
                       // but greyed out.
                       if (isSCInAddin && Addin.IsSCAlreadyConnected(context, this.strCAD, this.strFilePath))
                       {
                           context.Enabled = false;
                       }
                    }

                    // The position is recorded only when a slot is filled, so the next entry
                    // continues after this one.
                    _lastNonDMCADIndex = i;
                    return;
                }
            }
            // Reached when only skipped names remain after the counter, so this slot is left
            // empty.
            nIndex = -1;
        }

        public virtual void GuiItemCallBack(GuiInformationContext context)
        {
            // The global Set Geometry File state gates every slot before any CAD lookup is done.
            context.Visible = SetGeometryFile.visible;
            context.Enabled = SetGeometryFile.enabled;
            
            if (!context.Visible)
            {
                return;
            }

            try
            {
                // A failure here hides the entry and ends the callback.
                SetNextNonDMCAD(context);
            }
            catch (System.Exception)
            {
                context.Visible = false;
                context.Enabled = false;
                return;
            }

            if (nIndex == -1)
            {
                context.Visible = false;
                context.Enabled = false;
                return;
            }

            context.Visible = true;

            // We support two distinct cad contexts:
            // 1) CAD Products allow full editing of solid models
            // 2) CAD Interfaces are geometry importers, they cannot create or change models directly
            // However, the way to distinguish between these two contexts is quite subtle.
            // The first character of the path is '|' for CAD products, it is '%'' for CAD interfaces.

            // This is how you interpret it:
            // Suppose we are dealing with a SpaceClaim Document. Then strPath will be the fully qualified file
            // name, followed by either '|' (which indicates the product) or a '%' (which indicates an Interface). 

            // NEW NOTE: SCDOCs have the fajile name of the SpaceClaim file itself. So we need to process
            // accordingly.

            // look for last slash in the path
            char slashChar = '|';
            // A leading '%' marks a CAD interface path, which is split at the last '|'. Any other
            // path is split at the last backslash.
            if (strFilePath[0] == '%')
            {
                slashChar = '|';
            }
            else
            {
                slashChar = '\\';
            }

            int ipos1 = strFilePath.LastIndexOf(slashChar);
            int len = strFilePath.Length;

            // For example, C:\p\part.scdoc gives part.scdoc. With no separator, LastIndexOf
            // returns -1 and the whole string is kept.
            string strFileName = strFilePath.Substring(ipos1 + 1, len - ipos1 - 1);
            context.Text = strFileName;

            bool isSpecialFilePath = Core.Addin.IsFilePathSpecial(strFilePath);
            bool doesFileExist = System.IO.File.Exists(strFilePath);
            // Paths the add-in treats as special are accepted without a file on disk. Any other
            // path must exist.
            bool isFileNotValid = !isSpecialFilePath && !doesFileExist;

            // The plug-in manager may return this literal text instead of a path, so it is
            // compared as a string.
            if ((strFilePath == "No active document.") ||
                isFileNotValid)
            {
                context.Text = Message.Format("No active document.");
                context.Enabled = false;
            }
            else if (isBusy != 0)
            {
                context.Text = strFileName + " (Busy)";
                context.Enabled = false;
            }

            context.Image = Core.Addin.getImageName(strCAD);
        }

		/// <summary>
		/// Method that gets called when the operation is executed.
		/// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // Check if the operation was invoked on a ProjectSchematic View
            ProjectSchematicView view = context.View as ProjectSchematicView;
            if (view == null)
            {
                return;
            }

            // check if a single geometry cell was selected
            IComponentSelection selection = context.View.GetSingleUISelection<IComponentSelection>();
            // Cells that share their data from another cell are not changed from here.
            if ((selection == null) || selection.IsSharingSlave())
            {
                return;
            }

            // We support two distinct cad contexts:
            // 1) CAD Products allow full editing of solid models
            // 2) CAD Interfaces are geometry importers, they cannot create or change models directly
            // The way to distinguish between these two contexts is the way that strFilePath is used.

            // If we are dealing with a SCDOC file, that is executing the target Plugin could require 
            // some extra processing.
            Output<DataReference> dataRef = new Output<DataReference>();
            // The file is linked to the geometry cell first, so the SpaceClaim edit below works on
            // a cell that already refers to it.
            SetCADFileInvoker.InvokeAndWait(context.CommandContext, 
                                     Core.Addin.GetGeometryDataContainer(context),
                                     strFilePath, null, strCAD, dataRef);

            if (Addin.IsGeometryFileSCDOC(strFilePath) && strCAD.Contains("SpaceClaim"))
            {
                bool isSCInAddin = Core.Addin.IsSCInAddinMode(context.CommandContext, 
                                                         Core.Addin.GetGeometryDataContainer(context));
                if (isSCInAddin)
                {
                    // 'Kick if off'. This allows Edit Geometry in SpaceClaim to happen
                    // BEFORE the SCDOC file has actually been opened via the plugin.
                    Addin.SetTemporaryPlugInName(context, strCAD);
                    // This runs only for SpaceClaim documents in add-in mode. The plug-in name is
                    // set just before, for this call.
                    Core.Commands.EditGeometry.InvokeAndWait(context.CommandContext,
                                               Core.Addin.GetGeometryDataContainer(context), 
                                               true, true, "");
                }
            }

            // Only real files go into the recent list, so special paths and interface paths are
            // left out.
            if (System.IO.File.Exists(this.strFilePath))
            {
                RecentlyUsedFilesManager.AddFile(strFilePath, "GeometryFileType");
            }
        }
        #endregion
    }

    #region GUI Operation Attributes
    // The menu priorities 2.1-2.4 set the order of the entries. ActiveCAD1 must be queried first
    // because it alone refreshes the list and resets the scan.
    [Visibility(AttributeOptions.Customization | AttributeOptions.Menu | AttributeOptions.Toolbar)]
    [GuiOperation("Active CAD 1")]
    [ContextMenuEntry(MenuLocationString = "Import Geometry",
        Priority = 2.1f)] 
    #endregion
    public class ActiveCAD1 : ActiveCAD
    {
        #region Abstract Properties
        static private int _nIndex = -1;
        override protected int nIndex
        {
            get { return _nIndex; }
            set { _nIndex = value; }
        }
        static private int _isBusy = 0;
        override protected int isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }
        static string _strCAD = "";
        override protected string strCAD
        {
            get { return _strCAD; }
            set { _strCAD = value; }
        }
        static string _strFilePath = "";
        override protected string strFilePath
        {
            get { return _strFilePath; }
            set { _strFilePath = value; }
        }

        #endregion

        #region GUI Overrides
        override public void GuiItemCallBack(GuiInformationContext context)
        {
            ProjectSchematicView view = context.View as ProjectSchematicView;
            if (view == null)
                return;
            IComponentSelection selection = view.GetSingleUISelection<IComponentSelection>();
            if (selection == null)
                return;
            // This menu is offered only on DesignModeler geometry cells. Any other selection
            // leaves the context as the host passed it.
            if( context.QueryContext.Project.GetContainerType(selection.Container) != "Melmedex.DesignModeler.Core.Addin:Geometry") 
                return;

            context.Visible = SetGeometryFile.visible;
            context.Enabled = SetGeometryFile.enabled;
            if (!context.Visible)
            {
                return;
            }

            try
            {
                // While any DesignModeler session is busy, nothing is refreshed and the entry
                // stays hidden.
                if (Addin.IsAnyDMBusy(context))
                {
                    context.Visible = false;
                    return;
                }
                else
                {
                    // This refresh resets the shared scan counter, so the later entries fill slots
                    // 2-4 from the new list.
                    RefreshActiveCAD();
                }

                base.GuiItemCallBack(context);
            }
            catch (System.Exception)
            {
                context.Visible = false;
            }
        }
        #endregion
    }
    #region GUI Operation Attributes
    [Visibility(AttributeOptions.Customization | AttributeOptions.Menu | AttributeOptions.Toolbar)]
    [GuiOperation("Active CAD 2")]
    [ContextMenuEntry(MenuLocationString = "Import Geometry",
        Priority = 2.2f)] 
    #endregion
    public class ActiveCAD2 : ActiveCAD
    {
        #region Abstract Properties
        static private int _nIndex = -1;
        override protected int nIndex
        {
            get { return _nIndex; }
            set { _nIndex = value; }
        }
        static private int _isBusy = 0;
        override protected int isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }
        static string _strCAD = "";
        override protected string strCAD
        {
            get { return _strCAD; }
            set { _strCAD = value; }
        }
        static string _strFilePath = "";
        override protected string strFilePath
        {
            get { return _strFilePath; }
            set { _strFilePath = value; }
        }
        #endregion
    }
    #region GUI Operation Attributes
    [Visibility(AttributeOptions.Customization | AttributeOptions.Menu | AttributeOptions.Toolbar)]
    [GuiOperation("Active CAD 3")]
    [ContextMenuEntry(MenuLocationString = "Import Geometry",
        Priority = 2.3f)] 
    #endregion
    public class ActiveCAD3 : ActiveCAD
    {
        #region Abstract Properties
        static private int _nIndex = -1;
        override protected int nIndex
        {
            get { return _nIndex; }
            set { _nIndex = value; }
        }
        static private int _isBusy = 0;
        override protected int isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }
        static string _strCAD = "";
        override protected string strCAD
        {
            get { return _strCAD; }
            set { _strCAD = value; }
        }
        static string _strFilePath = "";
        override protected string strFilePath
        {
            get { return _strFilePath; }
            set { _strFilePath = value; }
        }
        #endregion
    }
    #region GUI Operation Attributes
    [Visibility(AttributeOptions.Customization | AttributeOptions.Menu | AttributeOptions.Toolbar)]
    [GuiOperation("Active CAD 4")]
    [ContextMenuEntry(MenuLocationString = "Import Geometry",
        Priority = 2.4f)] 
    #endregion
    public class ActiveCAD4 : ActiveCAD
    {
        #region Abstract Properties
        static private int _nIndex = -1;
        override protected int nIndex
        {
            get { return _nIndex; }
            set { _nIndex = value; }
        }
        static private int _isBusy = 0;
        override protected int isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }
        static string _strCAD = "";
        override protected string strCAD
        {
            get { return _strCAD; }
            set { _strCAD = value; }
        }
        static string _strFilePath = "";
        override protected string strFilePath
        {
            get { return _strFilePath; }
            set { _strFilePath = value; }
        }
        #endregion
    }
}
