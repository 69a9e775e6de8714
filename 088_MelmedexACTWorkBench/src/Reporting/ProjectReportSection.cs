using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Reporting;
using Melmedex.ReportUtility.Interop;


namespace Melmedex.ACT.WorkBench.Reporting
{
	/// <summary>
	/// Wraps the ReportSection type creating a uniform interface to access
	/// the underlying report.
	/// </summary>
	public class ProjectReportSection : IReportItem
	{
		/// <summary>
		/// The wrapped report section.
		/// </summary>
		private ReportSection _section;

		/// <summary>
		/// All the children of this section.
		/// </summary>
		private List<IReportItem> _children;

		/// <summary>
		/// The name of the report section.
		/// </summary>
		public string Name {
			get { return _section.GetName(); }
			set { _section.SetName( value ); }
		}

		/// <summary>
		/// The underlying report section.
		/// </summary>
		public object InternalObject {
			get { return _section; }
		}

		/// <summary>
		/// Adds child to the end of the list of children.
		/// </summary>
		/// <param name="item">The child to add.</param>
		public void AddChild( IReportItem item ) {
			// The wrapped section changes first, then _children, so both keep the same order.
			_section.AddChild( item.InternalObject as ReportItem );
			_children.Add( item );
		}

		/// <summary>
		/// Adds child to the list at the given index.
		/// </summary>
		/// <param name="item">The child to add.</param>
		/// <param name="index">The index at which to add the child.</param>
		public void AddChild( IReportItem item, int index ) {
			// Index must be valid for both the wrapped section and _children, or the two lists
			// diverge when Insert throws.
			_section.AddChild( item.InternalObject as ReportItem, index );
			_children.Insert( index, item );
		}

		/// <summary>
		/// Remove the child at the given index from the list of children.
		/// </summary>
		/// <param name="index">The index of the child.</param>
		public void RemoveChild( int index ) {
			// Both lists are removed by the same index, which relies on them holding the same
			// items in the same order.
			_section.RemoveChild( index );
			_children.RemoveAt( index );
		}

		/// <summary>
		/// Gets the child at the given index.
		/// </summary>
		/// <param name="index">The index of the child to retrieve.</param>
		/// <returns>The child at index given.</returns>
		public IReportItem GetChild( int index ) {
			ReportItem childItem = _section.GetChild( index );
			// First throws if the wrapped section holds a child that was not added through this
			// wrapper.
			return _children.Where( child => child.InternalObject == childItem ).First();
		}

		/// <summary>
		/// Adds a report image at the end of this section and returns
		/// the image so that the calling client may configure it.
		/// </summary>
		/// <param name="name">The name of the image.</param>
		/// <returns>The created image.</returns>
		public IReportItem AddReportImage( string name ) {
			ProjectReportImage image = new ProjectReportImage( name );
			AddChild( image );
			return image;
		}

		/// <summary>
		/// Adds a report image at the given index of this section and returns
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
		/// Adds a report link at the end of this section and returns the link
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
		/// Adds a report link at the given index of this section and returns the link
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
		/// Adds a report section at the end of this section and returns the section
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
		/// Adds a report section at the given index of this section and returns the section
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
		/// Adds a report text at the end of this section and returns the text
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
		/// Adds a report text at the given index of this section and returns the text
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
		/// Adds a report table at the end of this section and returns the table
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
		/// Adds a report table at the end of this section and returns the table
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
		/// Adds a report table at the given index of this section and returns the table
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
		/// The current number of children.
		/// </summary>
		public int ChildCount {
			// Counts the wrapped section's children, not _children.
			get { return _section.GetChildCount(); }
		}

		/// <summary>
		/// Constructs an empty report section and wraps the WB report section.
		/// </summary>
		public ProjectReportSection() {
			_section = new ReportSection();
			// Every constructor must call Initialize, or the AddChild and RemoveChild methods fail
			// on a null _children.
			Initialize();
		}

		/// <summary>
		/// Constructs a named report section and wraps the WB report section.
		/// </summary>
		/// <param name="name">The name of the report section.</param>
		public ProjectReportSection( string name )  {
			_section = new ReportSection( name );
			Initialize();
		}

		/// <summary>
		/// Common initialization code between all the constructors.
		/// </summary>
		private void Initialize() {
			_children = new List<IReportItem>();
		}
	}
}
