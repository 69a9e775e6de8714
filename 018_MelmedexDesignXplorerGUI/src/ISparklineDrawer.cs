using System;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Identifies the interface that a drawing utility must implement to 
    /// provide the graphics context based on the platform.  Graphics
    /// context is disposable, since it has to flush and release resource
    /// that the platform holds
    /// </summary>
    public interface ISparklineDrawer : IDisposable
    {
        /// <summary>
        /// Initializes an image of provided size in the
        /// drawer context which would be used as the drawing surface
        /// </summary>
        /// <param name="width">Integer identifying the width of the picture surface</param>
        /// <param name="height">Integer identifying the height of the picture surface</param>
        /// <param name="curveCount">Integer identifying the number of curves that would be
        /// drawn on the image buffer</param>
        void CreateImage(int width, int height, int curveCount);

        /// <summary>
        /// Simple method called to indicate that drawing of curve is starting
        /// </summary>
        void StartCurve();

        /// <summary>
        /// Method for drawing a line of provided style
        /// </summary>
        /// <param name="lineStyle">Identifies how to draw the passed in 
        /// data points.  These styles are supposed to match exactly with
        /// the ISparklineDataProvider Curve identifiers</param>
        /// <param name="x0">Floating point value for starting pixel high precision.</param>
        /// <param name="y0">Floating point value for starting pixel high precision.</param>
        /// <param name="x1">Floating point value for ending pixel high precision.</param>
        /// <param name="y1">Floating point value for ending pixel high precision.</param>
        void DrawLine(SparklineLineStyles lineStyle, float x0, float y0, float x1, float y1);

        /// <summary>
        /// Simple method called to indicate that drawing of the curve is done
        /// </summary>
        void EndCurve();

        /// <summary>
        /// Closes the currently open image before returning the context to caller
        /// </summary>
        /// <returns>Drawing context created</returns>
        object CloseImage();
    }
}
