/*
 * A single shared image library, loaded from the add-in image directory, that returns images by
 * name and sets rating icons on table cells. A load failure is written to the trace and leaves
 * ImageLibrary null. Dispose releases the library and sets it to null; Addin.Dispose calls it.
 */
using System;
using System.IO;

using Melmedex.Core.Locale;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Holds the add-in images.
    /// </summary>
    internal sealed class ImageHelper : Singleton<ImageHelper>, IDisposable
    {
        /// <summary>
        /// Private, so the only instance is the one the Singleton base provides.
        /// </summary>
        private ImageHelper()
        {
            // Set to null first so that a failure in the try block still leaves a defined state.
            ImageLibrary = null;
            try
            {
                string imageDir = Path.Combine(ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath, "Addins", "Images");
                ImageLibrary = new ImageLibrary();
                ImageLibrary.AddImagesFromDirectory(imageDir);
            }
            catch (Exception ex)
            {
                TraceWriter.WriteLine(ex.ToString());
            }
        }

        public ImageLibrary ImageLibrary { get; private set; }

        public Melmedex.UI.Toolkit.Image this[string imagename]
        {
            get
            {
                return ImageLibrary[imagename];
            }
        }

        /// <summary>
        /// Sets the image matching the rating on the cell.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <param name="rating">The rating, from -3 to 3.</param>
        public void SetRatingImage(TableCellInfo cell, int? rating)
        {
            // A null rating leaves the cell unchanged.
            if (!rating.HasValue)
                return;

            switch (rating.Value)
            {
                // Only the neutral value also gets a tooltip. Values outside -3 to 3 leave the
                // cell untouched.
                case 0:
                    cell.Image = ImageLibrary["Neutral"];
                    cell.ToolTipText = Message.Format("Neutral");
                    break;
                case 1:
                    cell.Image = ImageLibrary["Positive"];
                    break;
                case 2:
                    cell.Image = ImageLibrary["MorePositive"];
                    break;
                case 3:
                    cell.Image = ImageLibrary["MostPositive"];
                    break;
                case -1:
                    cell.Image = ImageLibrary["Negative"];
                    break;
                case -2:
                    cell.Image = ImageLibrary["MoreNegative"];
                    break;
                case -3:
                    cell.Image = ImageLibrary["MostNegative"];
                    break;
            }
        }

        public void Dispose()
        {
            // Because the field is set to null, a second call does nothing.
            if (ImageLibrary != null)
            {
                ImageLibrary.Dispose();
                ImageLibrary = null;
            }
        }
    }
}
