namespace Melmedex.Meshing.Core.DataModel.StringConstants
{
	/// <summary>
	/// String Constants to define Event Topics
	/// </summary>
	public class EventTopics
	{	

		/// <summary>
		/// Constant to define Simulation
		/// </summary>
		public const string Simulation = "Mechanical";		
	}
}
