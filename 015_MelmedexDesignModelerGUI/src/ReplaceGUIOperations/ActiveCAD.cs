#region Using Directives
using System;
using System.IO;

using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.UI;
#endregion
namespace Melmedex.DesignModeler.GUI.ReplaceGUIOperations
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
        /// These base-class statics are shared by the four Replace Geometry entries only,
        /// separately from the Import Geometry ones.
        /// </summary>
        private static Melmedex.Common.Interop.MelvirenCoreObjects.IMelvirenBSTRColl _collCAD;
        private static Melmedex.Common.Interop.MelvirenCoreObjects.IMelvirenUINTColl _isBusyCollection;
        private static Melmedex.Common.Interop.DSPartMgr.IPmPlugInMgr _plugInMgr;
        /// <summary>
        /// This is the 1-based position of the last connection given to a slot. The value 0 starts
        /// the next scan at the first entry.
        /// </summary>
        private static int _lastNonDMCADIndex = 0;

        #region Abstract Properties
        /// <summary>
        /// These properties allow derived classes to control the behavior of the 
        /// common code in the base class.
        /// </summary>
        /// 
        abstract protected int nIndex { get; set; }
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
                _plugInMgr = null;
                // If this throws, the collections are cleared and the counter is reset before the
                // method returns.
                _plugInMgr = Core.Addin.GetPluginMgr();
                if (_plugInMgr != null)
                {
                    // refresh
                    _plugInMgr.RefreshData(1);

                    // Cleared first, so a query that fills nothing leaves null, and the slot
                    // lookup then returns early.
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

            // When the counter has passed the last connection, the remaining slots get -1 and are
            // hidden.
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
                // Names starting with "DesignModeler[" or "FEM" never fill a slot.
                if (!cadName.StartsWith(prefix) && !cadName.StartsWith(postfix))
                {
                    this.nIndex = i;
                    this.strCAD = cadName;
                    this.strFilePath = _plugInMgr.get_ActiveDocument(cadName);
                    this.isBusy = (int)_isBusyCollection[(uint)i];

                    if (this.strCAD.Contains("SpaceClaim") && Addin.IsGeometryFileSCDOC(this.strFilePath))
                    {
                       bool isSCInAddin = Core.Addin.IsSCInAddinMode(context.QueryContext, 
                                                                Core.Addin.GetGeometryDataContainer(context));
                       // An already connected SpaceClaim document in add-in mode is shown but
                       // disabled.
                       if (isSCInAddin && Addin.IsSCAlreadyConnected(context, this.strCAD, this.strFilePath))
                       {
                           context.Enabled = false;
                       }
                    }
                    // Stored so that the next Replace entry resumes its scan after this
                    // connection.
                    _lastNonDMCADIndex = i;
                    return;
                }
            }
            nIndex = -1;
        }
        /// <summary>
        /// The GUI call back for Active CAD connections.
        /// </summary>
        public virtual void GuiItemCallBack(GuiInformationContext context)
        {
            // The global Replace Geometry state gates every slot.
            context.Visible = ReplaceGeometry.visible;
            context.Enabled = ReplaceGeometry.enabled;
            if (!context.Visible)
            {
                return;
            }

            try
            {
                SetNextNonDMCAD(context);
            }
            catch (System.Exception)
            {
                context.Visible = false;
                return;
            }

            // Unlike the Import menu, an empty slot is only hidden here. Enabled keeps the Replace
            // Geometry state.
            if (nIndex == -1)
            {
                context.Visible = false;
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

            // Another exception to be aware of. SCDOCs have the filename of the SpaceClaim file itself.
            // ---------------------------------------
            // look for last slash in the path
            char slashChar = '|';
            // A leading '%' means an interface path split at the last '|'. Otherwise the path is
            // split at the last backslash.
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

            // For example, D:\m\a.x_t gives a.x_t. If no separator is found, the full string is
            // shown.
            string strFileName = strFilePath.Substring(ipos1 + 1, len - ipos1 - 1);
            context.Text = strFileName;

            bool isSpecialFilePath = Core.Addin.IsFilePathSpecial(strFilePath);
            bool doesFileExist = System.IO.File.Exists(strFilePath);
            // Special paths pass without existing on disk. Any other path must exist or the entry
            // is disabled.
            bool isFileNotValid = !isSpecialFilePath && !doesFileExist;

            // This literal text can stand in for a path from the plug-in manager.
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
            Melmedex.ProjectSchematic.View.ProjectSchematicView view = context.View as Melmedex.ProjectSchematic.View.ProjectSchematicView;
            if (view == null)
            {
                return;
            }

            // check if a single geometry cell was selected
            Melmedex.ProjectSchematic.IComponentSelection selection = context.View.GetSingleUISelection<Melmedex.ProjectSchematic.IComponentSelection>();
            // Cells that take shared data from another cell are skipped.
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
            // Linking the file comes before the SpaceClaim edit, which depends on the cell already
            // holding it.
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
                    Core.Commands.EditGeometry.InvokeAndWait(context.CommandContext,
                                               Core.Addin.GetGeometryDataContainer(context),
                                               true, true, "");
                }
            }

            // Only existing files are added to the recent list.
            if (System.IO.File.Exists(this.strFilePath))
            {
                RecentlyUsedFilesManager.AddFile(strFilePath, "GeometryFileType");
            }
        }
        #endregion
    }
    #region GUI Operation Attributes
    // Priorities 2.1-2.4 order the entries, and ActiveCAD1 must be queried first because only it
    // refreshes and resets the scan.
    [ContextMenuEntry(MenuLocationString = "Replace Geometry",
        Priority = 2.1f)] 
    [Visibility(AttributeOptions.Customization | AttributeOptions.Menu | AttributeOptions.Toolbar)]
    [GuiOperation("Active CAD 1")]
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
        static private int _isBusy = 0;
        override protected int isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }
        #endregion

        #region GUI Overrides
        override public void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = ReplaceGeometry.visible;
            context.Enabled = ReplaceGeometry.enabled;
            // Unlike the Import entry, no cell type check is made here before the lookup.
            if (context.Visible)
            {
                try
                {
                    // While DesignModeler is busy, no refresh is done, and the entry is hidden.
                    if (Addin.IsAnyDMBusy(context))
                    {
                        context.Visible = false;
                        return;
                    }
                    else
                    {
                        RefreshActiveCAD();
                    }

                    base.GuiItemCallBack(context);
                }
                catch(Exception)
                {
                    context.Visible = false;
                }
            }
        }
        #endregion
    }
    #region GUI Operation Attributes
    [ContextMenuEntry(MenuLocationString = "Replace Geometry",
        Priority = 2.2f)] 
    [Visibility(AttributeOptions.Customization | AttributeOptions.Menu | AttributeOptions.Toolbar)]
    [GuiOperation("Active CAD 2")]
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
        static private int _isBusy = 0;
        override protected int isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }
        #endregion
    }
    #region GUI Operation Attributes
    [ContextMenuEntry(MenuLocationString = "Replace Geometry",
        Priority = 2.3f)] 
    [Visibility(AttributeOptions.Customization | AttributeOptions.Menu | AttributeOptions.Toolbar)]
    [GuiOperation("Active CAD 3")]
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
        static private int _isBusy = 0;
        override protected int isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }
        #endregion
    }
    #region GUI Operation Attributes
    [ContextMenuEntry(MenuLocationString = "Replace Geometry",
        Priority = 2.4f)] 
    [Visibility(AttributeOptions.Customization | AttributeOptions.Menu | AttributeOptions.Toolbar)]
    [GuiOperation("Active CAD 4")]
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
        static private int _isBusy = 0;
        override protected int isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }
        #endregion
    }
}
