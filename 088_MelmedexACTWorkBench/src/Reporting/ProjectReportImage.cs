using Melmedex.ACT.Interfaces.Reporting;
using Melmedex.ReportUtility.Interop;

namespace Melmedex.ACT.WorkBench.Reporting
{
	/// <summary>
	/// Wraps the ReportImage type creating a uniform interface to access
	/// the underlying report.
	/// </summary>
	public class ProjectReportImage : IReportItem
	{
		/// <summary>
		/// The wrapped report image.
		/// </summary>
		ReportImage _image;

		/// <summary>
		/// The name of the report image.
		/// </summary>
		public string Name {
			get { return _image.GetName(); }
			set { _image.SetName( value ); }
		}

		/// <summary>
		/// The underlying report image.
		/// </summary>
		public object InternalObject {
			// Returned for ProjectReport and ProjectReportSection to cast to ReportItem and to
			// match when looking up a child by reference.
			get { return _image; }
		}

		/// <summary>
		/// The source location of image.
		/// </summary>
		public string SourceLocation {
			get { return _image.GetSourceLocation(); }
			set { _image.SetSourceLocation( value ); }
		}

		/// <summary>
		/// Constructs report image and wraps the WB report image.
		/// </summary>
		/// <param name="name">The name of the image.</param>
		public ProjectReportImage( string name ) {
			// The source location starts as an empty string until SourceLocation is set.
			_image = new ReportImage( name, "" );
		}

		/// <summary>
		/// Constructs report image and wraps the WB report image.
		/// </summary>
		/// <param name="name">The name of the image.</param>
		/// <param name="sourceLocation">The location of the image on disk.</param>
		public ProjectReportImage( string name, string sourceLocation ) {
			_image = new ReportImage( name, sourceLocation );
		}
	}
}
