using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignModeler.Core;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.ProjectSchematic;

namespace Melmedex.DesignModeler.GUI
{
    [GuiOperation( "Update From CAD",
        ImageName = "updateRequired",
        AllowNestedOperations = true )]
    [ContextMenuEntryAttribute( Priority = 53.01f )]
    [VisibilityAttribute( AttributeOptions.Visible |
                            AttributeOptions.OnCellView |
                            AttributeOptions.OnShapesView )]
    public class UpdateCAD : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke( GuiOperationContext context )
        {
            // No geometry container in the context means nothing to update, so the command
            // silently does nothing.
            DataContainerReference gc = Core.Addin.GetGeometryDataContainer( context );
            if ( gc == null )
            {
                return;
            }
            // Stores the context before the core command runs, which then blocks until the update
            // finishes.
            Core.Addin.SetGuiOperationContext( context );
            Melmedex.DesignModeler.Core.Commands.UpdateCAD.InvokeAndWait( context.CommandContext, gc ); 
        }

        public void GuiItemCallBack( GuiInformationContext context )
        {
            context.Visible = Addin.IsGeometryContainerSelected( context.View, context.QueryContext.Project );

            if ( context.Visible )
            {
                // The current interpretation of UpdateCAD in design and solution views does not 
                // allow update if the geometry is in the geometry editor session so, do not 
                // show the "Update From CAD" menu.
                bool isGeomEditorRunning = Addin.IsGeometryEditorRunning( context );

                // FR needs to check geometry attribute to see if geometry is defined
                DataContainerReference gRef = null;
                // Also returns the container reference through the out parameter, which this
                // callback does not use further.
                bool geomFileDefined = Addin.IsGeometryFileDefined( context, out gRef );

                // Allow access to DM only if no other DesignModeler application is busy
                bool allowAccessToDM = Addin.AllowAccessToDM( context );

                // get geometry file of the target DC
                bool agdbFile = false;
                string geomFile = Addin.GetGeometryFile( context );
                bool designPointFile = false;
                // An empty path skips all format checks, leaving both flags false so visibility
                // rests on the other conditions.
                if ( geomFile != "" )
                {
                    // A SCDOC file counts as AGDB only when SC runs in add-in mode; otherwise it
                    // is checked as a design point file.
                    bool scInAddinMode = Core.Addin.IsSCInAddinMode( context.QueryContext, Core.Addin.GetGeometryDataContainer( context ) );
                    // Support SC agdb and pmdb format, DM-19851
                    if ( Addin.IsGeometryFileAGDB( geomFile ) ||
                        Addin.IsGeometryFileSCDOC( geomFile ) && scInAddinMode )
                    {
                        agdbFile = true;
                    }
                    else if ( Core.Addin.IsDesignPointFile( context.QueryContext, geomFile ) )
                    {
                        designPointFile = true;
                    }
                }

                // set the visible flag
                context.Visible = !agdbFile && !isGeomEditorRunning && geomFileDefined && !designPointFile;

                // A busy session disables the entry but leaves it visible.
                if ( !allowAccessToDM )
                {
                    context.Enabled = false;
                }

                if ( context.Visible )
                {
                    // Do not show the menu if the file is a PMDB/BGD file            
                    if ( Addin.IsGeometryFileBGD( geomFile ) || (Addin.GetFileSuffix( geomFile ) == "PMDB") )
                    {
                        context.Visible = false;
                    }
                }

                // Only an entry still visible and enabled is checked, and a component in sharing
                // slave state disables it.
                if ( context.Visible && context.Enabled )
                { // DM-29017
                    IComponentSelection selection = context.View.GetSingleUISelection<IComponentSelection>();
                    if ( selection.IsSharingSlave() ) // In sharing slave state, Update From CAD is disabled
                        context.Enabled = false;
                }
            } // visible
        }
    } 
}
