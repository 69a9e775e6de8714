using Melmedex.ACT.Interfaces.Reporting;
using Melmedex.ReportUtility.Interop;

namespace Melmedex.ACT.WorkBench.Reporting
{
	/// <summary>
	/// Wraps the ReportLink type creating a uniform interface to access
	/// the underlying report.
	/// </summary>
	public class ProjectReportLink : IReportItem
	{
		/// <summary>
		/// The wrapped report link.
		/// </summary>
		ReportLink _link;

		/// <summary>
		/// The name of the report link.
		/// </summary>
		public string Name {
			get { return _link.GetName(); }
			set { _link.SetName( value ); }
		}

		/// <summary>
		/// The underlying report link.
		/// </summary>
		public object InternalObject {
			// Returned for ProjectReport and ProjectReportSection to cast to ReportItem and to
			// match when looking up a child by reference.
			get { return _link; }
		}

		/// <summary>
		/// The resource location of link.
		/// </summary>
		public string ResourceLocation {
			get { return _link.GetResourceLocation(); }
			set { _link.SetResourceLocation( value ); }
		}

		/// <summary>
		/// Constructs report link and wraps the WB report link.
		/// </summary>
		/// <param name="name">The name of the link.</param>
		public ProjectReportLink( string name ) {
			// The resource location starts as an empty string until ResourceLocation is set.
			_link = new ReportLink( name, "" );
		}

		/// <summary>
		/// Constructs report link and wraps the WB report link.
		/// </summary>
		/// <param name="name">The name of the link.</param>
		/// <param name="resourceLocation">The location of the linked resource.</param>
		public ProjectReportLink( string name, string resourceLocation ) {
			_link = new ReportLink( name, resourceLocation );
		}
	}
}
