using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Core.Products
{
	/// <summary>
	/// Exposes the extension API from a product object.
	/// </summary>
	public interface IProvideExtAPI
	{
		IExtAPI ExtAPI { get; }
	}

	/// <summary>
	/// Local is the zero value and the default.
	/// </summary>
	public enum LaunchMethodType
	{
		Local,  // run locally only
		RSM,    // run using RSM if possible, otherwise locally
		EKM     // run using EKM only
	}
}
