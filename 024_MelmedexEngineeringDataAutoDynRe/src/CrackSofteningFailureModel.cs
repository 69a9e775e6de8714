/*
 * Crack softening failure model that gives the base class its name and a two-entry parameter map,
 * with no reading logic of its own.
 */
using System.Collections.Generic;

using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.AUTODYNUtils;

namespace Melmedex.EngineeringData.AutoDynReader
{
	public class CrackSofteningFailureModel : AUTODYNModel
	{
		public CrackSofteningFailureModel()
			: base("Crack Softening Failure")
		{
			_parameterMap = new Dictionary<string, string>();
			_parameterMap.Add("Flow Rule", "Flow Rule");
			_parameterMap.Add("Fracture Energy Gf", "Fracture Energy, Gf( =[K^2]/E");
		}
	}
}
