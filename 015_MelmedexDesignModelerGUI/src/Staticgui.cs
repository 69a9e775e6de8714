/*
 * Supplies the file-dialog filter strings for geometry import on Windows and Linux, a disposable
 * helper that keeps a busy status-bar message up for the span of a using block, and the Stop GUI
 * operation. Stop looks up the geometry data container and shows a stopping message through the
 * helper. It then records the GUI operation context and runs the core Stop command synchronously.
 * Its visibility callback shows it only while the geometry editor runs and the selected component
 * is not a sharing slave.
 */
using System;
using System.IO;


using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Utilities;

using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Window = Melmedex.UI.Toolkit.Window;
using Button = Melmedex.UI.Toolkit.Button;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;

using Melmedex.DesignModeler.Core;
using Melmedex.DesignModeler.Core.Commands;




namespace Melmedex.DesignModeler.GUI
{
    /// <summary>
    /// Static field initializers run in textual order, so each string must stay below the ones it
    /// concatenates; moving one above its parts would read a null, which concatenates as empty
    /// text.
    /// </summary>
    internal class StaticGUIStrings
    {

        static internal string allGeomFiles = Message.Format("All Geometry Files");
        static internal string allFiles = Message.Format("All Files");

        static internal string sc_AllFiles = allFiles + " (*.*)|*.*";
        /// <summary>
        /// Ends with a pipe so that sc_AllFiles, appended after it, becomes the next
        /// description|patterns pair; sc_AllFiles has no trailing pipe, so the combined filter ends
        /// without an empty pair.
        /// </summary>
        static internal string sc_WindowsAllGeometryFiles = allGeomFiles + " (*.sat;*.sab;*.amf;*.anf;*.pmdb;*.dwg;*.dxf;*.bgd;*.agdb;*.model;*.exp;*.session;*.CATPart;*.CATProduct;*.3dxml;*.fedb;*.dbs;*.iges;*.igs;*.ipt;*.iam;*.jt;*.mcnp;*.prt;*.pkg;*.bdl;*.ses;*.sda;*.sdp;*.sdac;*.sdpc;*.prt*;*.asm*;*.obj;*.x_t;*.xmt_txt;*.x_b;*.xmt_bin;*.ply;*.3dm;*.skp;*.par;*.psm;*.pwd;*.SLDPRT;*.SLDASM;*.scdoc;*.stp;*.step;*.stl;)|*.sat;*.sab;*.amf;*.anf;*.pmdb;*.dwg;*.dxf;*.bgd;*.agdb;*.model;*.exp;*.session;*.CATPart;*.CATProduct;*.3dxml;*.fedb;*.dbs;*.iges;*.igs;*.ipt;*.iam;*.jt;*.mcnp;*.prt;*.pkg;*.bdl;*.ses;*.sda;*.sdp;*.sdac;*.sdpc;*.prt*;*.asm*;*.obj;*.x_t;*.xmt_txt;*.x_b;*.xmt_bin;*.ply;*.3dm;*.skp;*.par;*.psm;*.pwd;*.SLDPRT;*.SLDASM;*.scdoc;*.stp;*.step;*.stl|";

        /// <summary>
        /// Holds a subset of the Windows extensions, in the same description|patterns form and with
        /// the same trailing pipe.
        /// </summary>
        static internal string sc_LinuxAllGeometryFiles = allGeomFiles + " (*.sat;*.sab;*.anf;*.pmdb;*.bgd;*.agdb;*.CATPart;*.CATProduct;*.fedb;*.dbs;*.iges;*.igs;*.mcnp;*.prt;*.x_t;*.xmt_txt;*.x_b;*.xmt_bin;*.stp;*.step;)|*.sat;*.sab;*.anf;*.pmdb;*.bgd;*.agdb;*.CATPart;*.CATProduct;*.fedb;*.dbs;*.iges;*.igs;*.mcnp;*.prt;*.x_t;*.xmt_txt;*.x_b;*.xmt_bin;*.stp;*.step|";
        
        static internal string sc_WindowsImportFilterDescriptions = "ACIS (*.sat;*.sab)|*.sat;*.sab|AMF (*.amf)|*.amf|MELMEDEX (*.anf;*.pmdb)|*.anf;*.pmdb|AutoCAD (*.dwg;*.dxf)|*.dwg;*.dxf|BladeGen (*.bgd)|*.bgd|Catia [V4] (*.model;*.exp;*.session)|*.model;*.exp;*.session|Catia [V5] (*.CATPart;*.CATProduct)|*.CATPart;*.CATProduct|Catia [V6] (*.3dxml)|*.3dxml|Creo Elements/Direct Modeling (*.pkg;*.bdl;*.ses;*.sda;*.sdp;*.sdac;*.sdpc)|*.pkg;*.bdl;*.ses;*.sda;*.sdp;*.sdac;*.sdpc|Creo Parametric (*.prt*;*.asm*)|*.prt*;*.asm*|DesignModeler (*.agdb)|*.agdb|FE Modeler (*.fedb)|*.fedb|GAMBIT (*.dbs)|*.dbs|IGES (*.iges;*.igs)|*.iges;*.igs|Inventor (*.ipt;*.iam)|*.ipt;*.iam|JT (*.jt)|*.jt|Monte Carlo N-Particle (*.mcnp)|*.mcnp|NX (*.prt)|*.prt|OBJ (*.obj)|*.obj|Parasolid (*.x_t;*.xmt_txt;*.x_b;*.xmt_bin)|*.x_t;*.xmt_txt;*.x_b;*.xmt_bin|PLY (*.ply)|*.ply|Rhino (*.3dm)|*.3dm|SketchUp (*.skp)|*.skp|Solid Edge (*.par;*.asm;*.psm;*.pwd)|*.par;*.asm;*.psm;*.pwd|SolidWorks (*.SLDPRT;*.SLDASM)|*.SLDPRT;*.SLDASM|SpaceClaim (*.scdoc)|*.scdoc|STEP (*.stp;*.step)|*.stp;*.step|Stereolithography (*.stl)|*.stl|" + sc_WindowsAllGeometryFiles +
            sc_AllFiles;

        /// <summary>
        /// Counted from zero, 28 is the All Geometry Files pair, the 29th of the 30 pairs in
        /// sc_WindowsImportFilterDescriptions; adding or removing a format before it shifts that
        /// position.
        /// </summary>
        static internal int defaultWindowsIndex = 28;

        static internal string sc_LinuxImportFilterDescriptions = "ACIS (*.sat;*.sab)|*.sat;*.sab|MELMEDEX (*.anf;*.pmdb)|*.anf;*.pmdb|DesignModeler (*.agdb)|*.agdb|BladeGen (*.bgd)|*.bgd|Catia [V5] (*.CATPart;*.CATProduct)|*.CATPart;*.CATProduct|FE Modeler (*.fedb)|*.fedb|GAMBIT (*.dbs)|*.dbs|IGES (*.iges;*.igs)|*.iges;*.igs|Monte Carlo N-Particle (*.mcnp)|*.mcnp|NX (*.prt)|*.prt|Parasolid (*.x_t;*.xmt_txt;*.x_b;*.xmt_bin)|*.x_t;*.xmt_txt;*.x_b;*.xmt_bin|STEP (*.stp;*.step)|*.stp;*.step|" +  sc_LinuxAllGeometryFiles + sc_AllFiles;
            
        /// <summary>
        /// Counted from zero, 12 is the All Geometry Files pair, the 13th of the 14 pairs in the
        /// Linux filter.
        /// </summary>
        static internal int defaultLinuxIndex = 12;
    }

    /// <summary>
    /// Helper class for the Workbench status bar.
    /// </summary>
    internal class StatusBarHelper : IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="psView">(in) The Workbench ProjectSchematicView.</param>
        /// <param name="source">(in) The source of the message calling this method.</param>
        /// <param name="message">(in) The message to display on the status bar.</param>
        public StatusBarHelper(ProjectSchematicView psView, string source, string message)
        {
            // The source is kept because Dispose clears the status under the same key it was set
            // with.
            _source = source;
            _psView = psView;
            Image busyImage = psView.Images["busy"];
            // The message and busy image stay until Dispose, so wrapping the helper in a using
            // block clears the status even if the wrapped work throws.
            psView.Workspace.SetStatus(source, message, busyImage);
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            _psView.Workspace.ClearStatus(_source);
        }

        #endregion
        #region Private Fields

        private string _source;
        private ProjectSchematicView _psView;

        #endregion

    }
    [Melmedex.UI.Attributes.Visibility(AttributeOptions.IsVisibleOnCanvas | AttributeOptions.IsVisibleOnMenuBar | AttributeOptions.IsVisibleOnContextMenu)]
    [Melmedex.UI.Attributes.ContextMenuEntry(Priority = 53.05f)]
    [Melmedex.UI.Attributes.GuiOperation("Stop", AllowNestedOperations = true)]
    public class Stop : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            // With no geometry data container there is nothing to stop, so it returns before any
            // status message appears.
            var container = Core.Addin.GetGeometryDataContainer(context);
            if (container == null)
            {
                return;
            }
            // ToString is not overridden here, so the status source key is this type's full name;
            // the using block removes the stopping message once the command returns or throws.
            using (StatusBarHelper helper = new StatusBarHelper(context.View as ProjectSchematicView, ToString(), Message.Format("StoppingGeometryEditor")))
            {
                Core.Addin.SetGuiOperationContext(context);
                // The full qualification is needed because the bare name Stop resolves to this GUI
                // class; InvokeAndWait blocks, so the stopping message stays up for the whole
                // command.
                Melmedex.DesignModeler.Core.Commands.Stop.InvokeAndWait(context.CommandContext, container);
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Only show attribute, if document is running.
            context.Visible = false;
            if (Addin.IsGeometryEditorRunning(context))
            {
                context.Visible = true;
            }
            // if component is linked hide the Stop button
            if (context.Visible)
            {
                IComponentSelection selectedComponent = context.View.GetSingleUISelection<IComponentSelection>();
                // The selection is read only after the running test passed, so it is never queried
                // while the editor is stopped.
                if (selectedComponent.IsSharingSlave())
                {
                    context.Visible = false;
                }
            }
        }
    }
}
