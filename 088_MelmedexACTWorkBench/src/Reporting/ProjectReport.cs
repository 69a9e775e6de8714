using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Interfaces.Reporting;
using Melmedex.ReportUtility.Interop;

namespace Melmedex.ACT.WorkBench.Reporting
{
	/// <summary>
	/// The WorkBench implementation of IReport.
	/// </summary>
	public class ProjectReport : IReport
	{
		/// <summary>
		/// The root section of the report.
		/// </summary>
		ReportSection _root;

		/// <summary>
		/// All the children of root.
		/// </summary>
		List<IReportItem> _children;

		/// <summary>
		/// The Melmedex.ReportUtility.Interop.Report that is wrapped by this report.
		/// </summary>
		Report _internalReport;

		/// <summary>
		/// Adds child to the end of the list of children.
		/// </summary>
		/// <param name="item">The child to add.</param>
		public void AddChild( IReportItem item ) {
			// The wrapper list and the wrapped root section must stay in the same order; add to
			// the root first so a failure there leaves _children unchanged.
			_root.AddChild( item.InternalObject as ReportItem );
			_children.Add( item );
		}

		/// <summary>
		/// Adds child to the list at the given index.
		/// </summary>
		/// <param name="item">The child to add.</param>
		/// <param name="index">The index at which to add the child.</param>
		public void AddChild( IReportItem item, int index ) {
			// Index must be valid for both the root section and _children, from 0 to ChildCount
			// inclusive, or List.Insert throws after the root has already changed.
			_root.AddChild( item.InternalObject as ReportItem, index );
			_children.Insert( index, item );
		}

		/// <summary>
		/// Remove the child at the given index from the list of children.
		/// </summary>
		/// <param name="index">The index of the child.</param>
		public void RemoveChild( int index ) {
			// Both lists are removed by the same index, so they only stay aligned while every
			// child is added through this class.
			_root.RemoveChild( index );
			_children.RemoveAt( index );
		}

		/// <summary>
		/// Gets the child at the given index.
		/// </summary>
		/// <param name="index">The index of the child to retrieve.</param>
		/// <returns>The child at index given.</returns>
		public IReportItem GetChild( int index ) {
			// The wrapper is found by reference to the wrapped item rather than by index; First
			// throws if the root holds an item that was not added through this class.
			ReportItem childItem = _root.GetChild( index );
			return _children.Where( child => child.InternalObject == childItem ).First();
		}

		/// <summary>
		/// The current number of children.
		/// </summary>
		public int ChildCount {
			// Counts the wrapped root's children, which can differ from _children if the root is
			// changed elsewhere.
			get { return _root.GetChildCount(); }
		}

		/// <summary>
		/// Adds a report image at the end of the root section and returns
		/// the image so that the calling client may configure it.
		/// </summary>
		/// <param name="name">The name of the image.</param>
		/// <returns>The created image.</returns>
		public IReportItem AddReportImage( string name ) {
			// Every Add and Insert helper builds a wrapper and attaches it through AddChild so
			// both child lists stay in step.
			ProjectReportImage image = new ProjectReportImage( name );
			AddChild( image );
			return image;
		}

		/// <summary>
		/// Adds a report image at the given index of the root section and returns
		/// the image so that the calling client may configure it.
		/// </summary>
		/// <param name="name">The name of the image.</param>
		/// <param name="index">The index to insert the image at.</param>
		public IReportItem InsertReportImage( string name, int index ) {
			ProjectReportImage image = new ProjectReportImage( name );
			AddChild( image, index );
			return image;
		}

		/// <summary>
		/// Adds a report link at the end of the root section and returns the link
		/// so that the calling client may configure it.
		/// </summary>
		/// <param name="name">The name of the link.</param>
		/// <returns>The created link.</returns>
		public IReportItem AddReportLink( string name ) {
			ProjectReportLink link = new ProjectReportLink( name );
			AddChild( link );
			return link;
		}

		/// <summary>
		/// Adds a report link at the given index of the root section and returns the link
		/// so that the calling client may configure it.
		/// </summary>
		/// <param name="name">The name of the link.</param>
		/// <param name="index">The index to insert the link at.</param>
		public IReportItem InsertReportLink( string name, int index ) {
			ProjectReportLink link = new ProjectReportLink( name );
			AddChild( link, index );
			return link;
		}

		/// <summary>
		/// Adds a report section at the end of the root section and returns the section
		/// so that the calling client may configure it.
		/// </summary>
		/// <param name="name">The name of the section.</param>
		/// <returns>The created section.</returns>
		public IReportItem AddReportSection( string name ) {
			ProjectReportSection section = new ProjectReportSection( name );
			AddChild( section );
			return section;
		}

		/// <summary>
		/// Adds a report section at the given index of the root section and returns the section
		/// so that the calling client may configure it.
		/// </summary>
		/// <param name="name">The name of the section.</param>
		/// <param name="index">The index to insert the section at.</param>
		public IReportItem InsertReportSection( string name, int index ) {
			ProjectReportSection section = new ProjectReportSection( name );
			AddChild( section, index );
			return section;
		}

		/// <summary>
		/// Adds a report text at the end of the root section and returns the text
		/// so that the calling client may configure it.
		/// </summary>
		/// <param name="name">The name of the text.</param>
		/// <returns>The created text.</returns>
		public IReportItem AddReportText( string name ) {
			ProjectReportText text = new ProjectReportText( name );
			AddChild( text );
			return text;
		}

		/// <summary>
		/// Adds a report text at the given index of the root section and returns the text
		/// so that the calling client may configure it.
		/// </summary>
		/// <param name="name">The name of the text.</param>
		/// <param name="index">The index to insert the text at.</param>
		public IReportItem InsertReportText( string name, int index ) {
			ProjectReportText text = new ProjectReportText( name );
			AddChild( text, index );
			return text;
		}

		/// <summary>
		/// Adds a report table at the end of the root section and returns the table
		/// so that the calling client may configure it.
		/// </summary>
		/// <param name="name">The name of the table.</param>
		/// <param name="numRows">The number of rows the table will have.</param>
		/// <param name="numColumns">The number of columns the table will have.</param>
		/// <returns>The created table.</returns>
		public IReportItem AddReportTable( string name, int numRows, int numColumns ) {
			ProjectReportTable table = new ProjectReportTable( name, numRows, numColumns );
			AddChild( table );
			return table;
		}

		/// <summary>
		/// Adds a report table at the end of the root section and returns the table
		/// so that the calling client may configure it.
		/// </summary>
		/// <param name="name">The name of the table.</param>
		/// <returns>The created table.</returns>
		public IReportItem AddReportTable( string name ) {
			ProjectReportTable table = new ProjectReportTable( name );
			AddChild( table );
			return table;
		}

		/// <summary>
		/// Adds a report table at the given index of the root section and returns the table
		/// so that the calling client may configure it.
		/// </summary>
		/// <param name="name">The name of the table.</param>
		/// <param name="index">The index to insert the table at.</param>
		public IReportItem InsertReportTable( string name, int index ) {
			ProjectReportTable table = new ProjectReportTable( name );
			AddChild( table, index );
			return table;
		}

		/// <summary>
		/// Constructs the report from a base class report.
		/// </summary>
		/// <param name="report">The base class report.</param>
		internal ProjectReport( Report report ) {
			// _children starts empty even if the wrapped report already has root children, so
			// GetChild fails for those until they are added here.
			_internalReport = report;
			_root = report.GetRootSection();
			_children = new List<IReportItem>();
		}

		/// <summary>
		/// The file path of the report on disk.
		/// </summary>
		public string FilePath {
			get { return _internalReport.GetFilePath(); }
			set { _internalReport.setFilePath( value ); }
		}

		/// <summary>
		/// The file path of the image files are stored.
		/// </summary>
		public string ImageDirectoryPath {
			get {
				// Derived from the report path: for "C:\r\proj.htm" this gives "C:\r\proj_images".
				string filePath = _internalReport.GetFilePath();
				string fileDir = Path.GetDirectoryName( filePath );
				string fileName = Path.GetFileNameWithoutExtension( filePath );
				// Path.GetDirectoryName returns null for a root path, and Path.Combine then
				// throws.
				return Path.Combine( fileDir, fileName + "_images" );
			}
		}
	}
}
