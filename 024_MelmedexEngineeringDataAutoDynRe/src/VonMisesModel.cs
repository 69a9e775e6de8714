/*
 * Defines the bilinear isotropic hardening model: the constructor sets its name and the
 * parameter-name pairs for the base class, and FillData runs the base fill and then sets the
 * tangent modulus to zero.
 */
using System.Collections.Generic;

using System.Xml;

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AutoDynReader
{
  public class VonMisesModel : AUTODYNModel
  {

    public VonMisesModel()
      : base("Bilinear Isotropic Hardening")
    {

      _parameterMap = new Dictionary<string, string>();
      _parameterMap.Add("Yield Strength", "Yield Stress");
      _parameterMap.Add("Tangent Modulus", "Shear Modulus");
    }


    public override bool FillData(XmlNode eqnNode)
    {
      bool retVal = base.FillData(eqnNode);
      // Reads the first data set of the filled property; if no "Tangent Modulus" variable exists,
      // the method reports failure even when the base fill succeeded.
      IDataVariable shearModulusVar = Property.MaterialPropertyDatas.Get(0).Variables.GetByType("Tangent Modulus");
      if (shearModulusVar == null) { retVal = false; }
      else
      {
        // Overwrites the first datum with 0.0 and keeps the variable's existing unit.
        shearModulusVar.SetDatum(0u, 0.0, shearModulusVar.Unit, false);
      }

      return retVal;
    }

  }
}
