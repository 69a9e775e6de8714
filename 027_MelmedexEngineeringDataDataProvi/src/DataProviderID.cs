namespace Melmedex.EngineeringData.DataProvider
{
	/// <summary>
	/// ID record containing fully qualified factory ID
	/// </summary>
	public class DataProviderID
	{
		/// <summary>
		/// Data provider company name
		/// </summary>
		public readonly string Company;

		/// <summary>
		/// Data provider name
		/// </summary>
		public readonly string ProviderName;

		/// <summary>
		/// Constructor
		/// </summary>
		public DataProviderID(string company, string providerName)
		{
			this.Company = company;
			this.ProviderName = providerName;
		}
	}
}
