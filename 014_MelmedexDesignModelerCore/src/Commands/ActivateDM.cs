using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.DesignModeler.Core.DataModel;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Exposed at protected level so that only other add-ins can call it; the doc comment limits
    /// callers to the meshing and simulation add-ins.
    /// </summary>
    [SystemCommand( ID="ActivateDM", Namespace="DesignModeler", Exposure=ExposureLevel.Protected )]
    public class ActivateDM : ICommand
    {
        /// <summary>
        /// Container for the DesignModeler geometry
        /// </summary>
        [Parameter]
        public DataContainerReference GeometryContainer;

        /// <summary>
        /// PlugIn string identifier
        /// </summary>
        [Parameter(Default=null, IsReturnValue=true)]
        public Output<string> plugInName;

        /// <summary>
        /// The return value, TRUE if DM is running. AKA "LeaveDMOpen?"
        /// </summary>
        [Parameter( Default=null, IsOptional=true )]
        public Output<bool> DMIsRunning;

		/// <summary>
		/// TO BE CALLED ONLY BY SIMULATION/MESH ADDIN!!!!
		/// 
		/// ActivateDM Command: Allows external addins (Meshing, Simulation) to start an active editor session if the editor is not running for use during data transfer
		/// </summary>
		public void Execute( IFullContext context)
        {
            DataReference geometryDataRef = Addin.GetDataReferenceFromContainer(context, GeometryContainer, "Geometry");

            GeometryDataObject geomData = context.Project.Bind<GeometryDataObject>( geometryDataRef );

            // Checked after binding and before any property reads, so a busy geometry application
            // stops the command before it launches or queries the editor.
            Addin.throwExceptionIfGeometryAppBusy(context, geometryDataRef);
            
            string geomFile = DataModelHelper.GetProperty<string>( context, geometryDataRef, "GeometryFilePath" );
            bool isSCDOC = Addin.IsGeometryFileSCDOC( geomFile );

            bool isSCAddinMode = Addin.IsSCInAddinMode( context, GeometryContainer );
            
            // Early exit reports the session as running and gives an empty plug-in name, because
            // no editor is launched for this file type here.
            if ( isSCDOC && !isSCAddinMode )
            {
                //In Workbench mode, other addins (e.g. meshing) cannot launch SC. Hence the meshing on the geometry would be never complete.
                if ( DMIsRunning != null )
                {
                    DMIsRunning.Set( true );
                }

                // plugInName may be null when the caller does not bind the return value.
                if ( plugInName != null )
                {
                    plugInName.Set( "" );
                }

                return;
            }

            bool enableShutdownFinalization = false;

            // The state read before launching decides the result: only a session that was already
            // open counts as one to leave open.
            bool oldIsRunningValue = DataModelHelper.GetProperty<bool>(context, geometryDataRef, "IsRunning");

            if ( !oldIsRunningValue )
            {
                EditGeometry.InvokeAndWait( context, GeometryContainer, false, isSCDOC, "" );
            }
            else
            {
                enableShutdownFinalization = DataModelHelper.GetProperty<bool>(context, geometryDataRef, "IsDMRunningInBatchMode");
            }

            // Empty when the editor still is not running after the launch attempt.
            string plugInString = geomData.IsRunning ? geomData.GeometryEditor.GetPlugInInstance() : string.Empty;

			if ( plugInName != null )
			{
                plugInName.Set( plugInString );
			}

            if( DMIsRunning != null )
            {
                // Can return running, so long as DM is not running in batched mode or
                // is running in a batched and doing optimization
                bool willDMBeReleased = oldIsRunningValue && ( false == enableShutdownFinalization || Addin.GetDPUpdateMgr().IsOptimized );

                DMIsRunning.Set( willDMBeReleased );
            }
		}
    }

}
