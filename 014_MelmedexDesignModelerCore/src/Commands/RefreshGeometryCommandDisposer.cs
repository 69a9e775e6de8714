using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// IDisposable class which is used for Resume BackgroundOperation during timeout exception in command "Refresh" when geometry cell is attached to any executing system.
    /// RefreshGeometryCommand is used by automation, workbench and double click geom cell. 
    /// </summary>
    internal class RefreshGeometryCommandDisposer : IDisposable
    {
        /// <summary>
        /// Set once in the constructor; Dispose reads this reference and context again, so both
        /// must stay valid until disposal.
        /// </summary>
        DataReference _geometryDataObjectRef = null;
        IFullContext _context = null;
        /// <summary>
        /// Decides in Dispose whether the geometry application is exited or only its background
        /// operation is resumed; it is read only when the cell is running.
        /// </summary>
        bool _leaveDMOpen = false;

        /// <summary>
        /// Can only turn the flag on, so a later call cannot undo the constructor's choice to keep
        /// the editor open.
        /// </summary>
        public void leaveDMOpenOnExit()
        {
            _leaveDMOpen = true;
        }

        /// <summary>
        /// Constructor used when doing operations.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="geometryDataObjectRef"></param>
        public RefreshGeometryCommandDisposer(IFullContext context, DataReference geometryDataObjectRef, bool leaveDMOpen)
        {
            _geometryDataObjectRef = geometryDataObjectRef;
            _context = context;

            // SetGeomCellRefreshing must be done first, reset in Dispose() 
            _context.SetProperty(_geometryDataObjectRef, "IsGeomCellRefreshing", true);

            // Read after the refreshing flag is set, so the busy check below already sees the cell
            // as refreshing.
            var running = _context.GetProperty<bool>(_geometryDataObjectRef, "IsRunning");
            var geometryDataObject = _context.Project.TryBind<GeometryDataObject>(_geometryDataObjectRef);

            // When doing refresh via automation, workbench or double click geom cell, calls BackgroundOperation suspend first. 
            if (running)
            {
                // Throws before anything is suspended; the refreshing flag is reset before the
                // exception leaves the constructor.
                try
                {
                    Addin.throwExceptionIfGeometryAppBusy(_context, geometryDataObjectRef);
                }
                catch
                {
                    _context.SetProperty(_geometryDataObjectRef, "IsGeomCellRefreshing", false);
                    throw;
                }
                // keep GeometryApplication started when GeometryApplication startup
                _leaveDMOpen = true;
                // suspend BackgroundOperation
                geometryDataObject.GeometryEditor.SetGeometryCellRefreshing(true);
            }
            else
            {
                // When the cell is not running, the caller's wish alone decides; a false argument
                // keeps the flag false.
                if (leaveDMOpen)
                {
                    _leaveDMOpen = true;
                }
            }

          }

        /// <summary>
        /// Running state is read again here, not taken from construction, so a cell started during
        /// the refresh is also closed or resumed.
        /// </summary>
        public void Dispose()
        {
            _context.SetProperty(_geometryDataObjectRef, "IsGeomCellRefreshing", false);

            // The flag is cleared before exit or resume, so it is reset even if those calls throw.
            var running = _context.GetProperty<bool>(_geometryDataObjectRef, "IsRunning");
            var geometryDataObject = _context.Project.TryBind<GeometryDataObject>(_geometryDataObjectRef);

            // If refreshed via automation, workbench or double click geom cell, either close GeometryApplication or resume BackgroundOperation. 
            if (running == true)
            {
                // If geometryApplication not startup when refresh, close GeometryApplication.
                if (!_leaveDMOpen)
                {
                    // Reached only when the cell was not running at construction and the caller
                    // did not ask to keep it open.
                    ExitInvoker.InvokeAndWait(_context, _geometryDataObjectRef.Container);
                }
                else
                {
                // If GeometryApplication startup when refresh, resume BackgroundOperation.
                    geometryDataObject.GeometryEditor.SetGeometryCellRefreshing(false);
                }
            }

        }
    }
}
