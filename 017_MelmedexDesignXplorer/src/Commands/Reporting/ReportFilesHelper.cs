using System;
using System.Globalization;
using System.IO;
using Melmedex.ReportUtility.Interop;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands.Reporting
{
  /// <summary>
  /// Manages the report's file and image file paths.
  /// </summary>
  public class ReportFilesHelper
  {
    private int _qualifier;

    /// <summary>Gets the report's filepath.</summary>
    /// <remarks>The report file is expected to have already been saved.</remarks>
        public string ReportFilePath { get; private set; }

    /// <summary>Gets the path of the report file without its extension.</summary>
    /// <remarks>The report file is expected to have already been saved.</remarks>
        public string ReportFilePathWithoutExtension { get; private set; }

    /// <summary>Gets the directory of the report file.</summary>
    /// <remarks>The report file is expected to have already been saved.</remarks>
        public string ReportDirectoryPath { get; private set; }

    /// <summary>Gets the directory in which the report images are to be saved.</summary>
    /// <remarks>The report file is expected to have already been saved.</remarks>
        public string ReportImagesDirectoryPath { get; private set; }

    /// <summary>Gets the directory in which the add-ins' images are stored.</summary>
        public string AddinsImagesDirectoryPath { get; private set; }

    /// <summary>Initializes an instance of the <see cref="ReportFilesHelper"/> class.</summary>
    /// <param name="projectReport">The report interop object to base the manager on.</param>
    public ReportFilesHelper(Report projectReport)
    {
      AddinsImagesDirectoryPath = Path.Combine(ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath, "Addins", "Images");

      InitImageDirectory(projectReport);
    }

    /// <summary>Generates a file path to a new report image.</summary>
    /// <param name="basename">The base file name of the new image, without extension.</param>
    /// <param name="extension">The extension of the new image file, such as 'png' or 'jpg'.</param>
    /// <returns>The file path.</returns>
    public string GenerateImageFilePath(string basename, string extension)
    {
      string path;

      do
      {
        // Incrementing before building the name makes the first image end in 1, and the count
        // carries over between calls, so one helper never hands out the same name twice.
        _qualifier++;

        // The invariant culture keeps the counter as plain ASCII digits in every locale.
        string fileName = basename + _qualifier.ToString(CultureInfo.InvariantCulture) + "." + extension; // image filename
        path = Path.Combine(ReportImagesDirectoryPath, fileName);
      } while (File.Exists(path));

      return path;
    }

    /// <summary>Generates the file path to an image that a report item will use as its source.</summary>
    /// <param name="imageName">The file name of the image, without its extension.</param>
    /// <returns>The file path to the image file, without its extension.</returns>
    public string GenerateImageSourcePathWithoutExtension(string imageName)
    {
      if (!Directory.Exists(ReportImagesDirectoryPath))
      {
        // An empty path means the images folder was removed after this helper created it.
        return string.Empty;
      }

      // This returns the last segment of the images folder path, dots included. The result is
      // relative to the report folder, e.g. "Report_images\pie".
      string reportImagesDirName = Path.GetFileName(ReportImagesDirectoryPath);
      string imagePath = Path.Combine(reportImagesDirName, imageName);
      return imagePath;
    }

    private void InitImageDirectory(Report projectReport)
    {
      ReportFilePath = projectReport.GetFilePath();
      if (string.IsNullOrEmpty(ReportFilePath))
      {
        // This throws before any path property is set, so no helper exists with half its paths
        // set.
        throw new ArgumentException("Report provides an empty file path.");
      }

      string filepathWithoutExtension = Path.GetFileNameWithoutExtension(ReportFilePath);

      // GetDirectoryName returns null for a root path. Falling back to empty makes the paths below
      // relative.
      ReportDirectoryPath = Path.GetDirectoryName(ReportFilePath) ?? string.Empty; // project directory
      // For example, "C:\p\Report.html" gives "C:\p\Report_images", which sits beside the report.
      ReportImagesDirectoryPath = Path.Combine(ReportDirectoryPath, filepathWithoutExtension + "_images"); // image directory
      if (!Directory.Exists(ReportImagesDirectoryPath))
      {
        Directory.CreateDirectory(ReportImagesDirectoryPath);
      }

      ReportFilePathWithoutExtension = Path.Combine(ReportDirectoryPath, filepathWithoutExtension); // path to the report file, without its extension
    }
  }
}
