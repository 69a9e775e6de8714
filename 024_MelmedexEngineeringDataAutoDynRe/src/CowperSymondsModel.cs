/*
 * Cowper Symonds strength model with no FillData of its own. It only pairs each parameter name
 * with a second label for the base class to use.
 */
using System.Collections.Generic;

using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.AUTODYNUtils;

namespace Melmedex.EngineeringData.AutoDynReader
{
	public class CowperSymondsModel : AUTODYNModel
	{
		public CowperSymondsModel()
			: base("Cowper Symonds Strength")
		{
			_parameterMap = new Dictionary<string, string>();
			_parameterMap.Add("Initial Yield Stress A", "Yield Stress");
			_parameterMap.Add("Hardening Constant B", "Hardening Constant, B");
			_parameterMap.Add("Hardening Exponent n", "Hardening Exponent, n");
			_parameterMap.Add("Strain Rate Constant D", "Strain Rate Constant, D");
			_parameterMap.Add("Strain Rate Exponent q", "Strain Rate Exponent, q");
            // In this entry both names are the same text.
            _parameterMap.Add("Strain Rate Correction", "Strain Rate Correction");
            
        }
	}
}
