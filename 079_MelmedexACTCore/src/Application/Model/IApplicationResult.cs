/*
 * Extends the application entity contract with an integer unit type for results.
 */
using Melmedex.ACT.Core.SimData;

namespace Melmedex.ACT.Core.Application.Model
{
	public interface IApplicationResult : IApplicationEntity
	{
		int UnitType { get; }
	}
}
