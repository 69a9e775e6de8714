/*
 * Extends the application entity contract with an integer quantity type for loads.
 */
using Melmedex.ACT.Core.SimData;

namespace Melmedex.ACT.Core.Application.Model
{
	public interface IApplicationLoad : IApplicationEntity
	{
		int QuantityType { get; }
	}
}
