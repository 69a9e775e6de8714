/*
 * Pushes a crank-angle change to the geometry, or rebuilds the geometry at that angle when needed,
 * and reports through lResetGeom whether a rebuild happened. With decompOption 1 it always
 * rebuilds by exiting the geometry and decomposing it at CrankAngle with topoType. Any other value
 * first updates the manager's crank angle and sends the update command. It falls back to the same
 * rebuild when the geometry state check returns false or when any step throws.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

using System;
using SysEx = System.Exception;


namespace Melmedex.ICEngine.Commands
{
    [Command("ICESendCAUpdateCommnadToGeom", Namespace = "ICEngine", Exposure = ExposureLevel.Internal)]
    public partial class ICESendCAUpdateCommnadToGeom : ICommand
    {
        [Parameter]
        public DataContainerReference contRef;

        [Parameter]
        public double CrankAngle;
        [Parameter]
        public string topoType;

        [Parameter]
        public int decompOption;

        [Parameter(IsReturnValue = true)]
        public Output<Boolean> lResetGeom;
        public void Execute(IFullContext context)
        {
            bool resetGeom = false;
            // Only the value 1 skips the incremental update; 0, 2 or any other value take the
            // update path.
            if (decompOption == 1)
            {
                resetGeom = true;
                Addin.ExitGeometry(contRef, context);
                ICEDecompGeom.InvokeAndWait(context, contRef, CrankAngle, topoType);
            }
            else
            {
                try
                {
                    Addin.UpdateICManagerCA(contRef, CrankAngle, context);
                    ICESendUpdateCommnadToGeom.InvokeAndWait(context, contRef);
                    if(!ICUtility.GetGeomState(context))
                    {
                        resetGeom = true;
                        Addin.ExitGeometry(contRef, context);
                        ICEDecompGeom.InvokeAndWait(context, contRef, CrankAngle, topoType);
                    }
                }
                catch
                {
                    resetGeom = true;
                    Addin.ExitGeometry(contRef, context);
                    ICEDecompGeom.InvokeAndWait(context, contRef, CrankAngle, topoType);
                }
            }
            // The result is written only if the caller supplied an output holder.
            Output.SetIfNotNull(lResetGeom, resetGeom);

        }
    }
}
