/*
 * Brackets a geometry update, as the UpdateGeometry command uses it in a using block. The
 * constructor marks the geometry cell as updating and resets the remaining-downstream count.
 * Dispose clears the updating flag and then either exits a running editor or only clears its
 * refreshing state. An editor already running at construction, or one the caller marks with
 * LeaveEditorOpenOnExit, is left open.
 */
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignModeler.Core.DataModel;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.DesignModeler.Core.Commands
{
    class UpdateGeometryCommandDisposer : System.IDisposable
    {
        DataReference _geometryDataObjectRef;
        IFullContext _context;
        /// <summary>
        /// Set when the editor was running at construction or by LeaveEditorOpenOnExit, and read
        /// only by Dispose.
        /// </summary>
        bool _leaveEditorOpen = false;

        //this is to indicate that the UpdateGeometry Command has already done this part
        public void LeaveEditorOpenOnExit()
        {
            _leaveEditorOpen = true;
        }

        public UpdateGeometryCommandDisposer(IFullContext context, DataReference geometryDataObjectRef)
        {
            _geometryDataObjectRef = geometryDataObjectRef;
            _context = context;

            StaticHelpers.DataModelHelper.SetProperty(_context, _geometryDataObjectRef, Constants.Property.IsGeomCellUpdating, true);

            StaticHelpers.DataModelHelper.SetProperty(_context, _geometryDataObjectRef,
                Constants.Property.NumDownstreamContainersRemainingForUpdate, 0);

            bool isRunning = StaticHelpers.DataModelHelper.GetProperty<bool>(_context, _geometryDataObjectRef, Constants.Property.IsRunning);

            GeometryDataObject geomDataObj = _context.Project.TryBind<GeometryDataObject>(_geometryDataObjectRef);

            if (isRunning)
            {
                _leaveEditorOpen = true;
                try
                {
                    Addin.throwExceptionIfGeometryAppBusy(_context, _geometryDataObjectRef);
                }
                catch
                {
                    // Dispose never runs when the constructor throws, so the updating flag is
                    // cleared here before rethrowing.
                    StaticHelpers.DataModelHelper.SetProperty(_context, _geometryDataObjectRef, Constants.Property.IsGeomCellUpdating, false);
                    throw;
                }
                geomDataObj.GeometryEditor.SetGeometryCellRefreshing(true);
            }
        }

        public void Dispose()
        {
            StaticHelpers.DataModelHelper.SetProperty(_context, _geometryDataObjectRef, Constants.Property.IsGeomCellUpdating, false);

            bool isRunning = StaticHelpers.DataModelHelper.GetProperty<bool>(_context, _geometryDataObjectRef, Constants.Property.IsRunning);

            GeometryDataObject geomDataObj = _context.Project.TryBind<GeometryDataObject>(_geometryDataObjectRef);
            if (isRunning)
            {
                // With _leaveEditorOpen false and a non-interactive update manager, the editor is
                // exited. If either is true, it stays open and only its refreshing state is
                // cleared.
                if (!(_leaveEditorOpen || Addin.GetDPUpdateMgr().IsInteractive))
                {
                    ExitInvoker.InvokeAndWait(_context, _geometryDataObjectRef.Container);
                }
                else
                {
                    geomDataObj.GeometryEditor.SetGeometryCellRefreshing(false);
                }
            }
        }
    }
}
