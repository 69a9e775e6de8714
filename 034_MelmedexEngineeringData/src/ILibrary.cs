// Missing from the first commit: members written from the class that implements it and its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData
{
    public partial interface ILibrary
    {
        IMaterial NewMaterial();
        string GetInternalName();
        IMaterialColl GetMaterials();
        IEnumerable<IMaterial> Materials { get; }
        void SetInternalName(string name);
        IMaterial GetMaterialByName(string nameOfMaterial);
        IMaterial GetSimilarMaterial(IMaterial inputMaterial);
        string AddUniqueMaterial(IMaterial inputMaterial);
    }
}
