// Missing from the first commit: members written from the classes that implement it and their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Material
{
    public partial interface IMaterial
    {
        uint ID { set; }
        bool RefTempAddedByReader { get; set; }
        String DisplayName { get; set; }
        String Glossary { get; set; }
        String Description { get; set; }
        String NameInSource { get; set; }
        String Source { get; set; }
        IMaterialPropertyColl MaterialProperties { get; }
        String DataTransferID { get; set; }
        void ResetDataTransferID();
        int GetPreviousTransferIDsCount();
        string GetPreviousTransferID(int index);
        void ResetPreviousTransferIds();
        void AddPreviousTransferId(string transferId);
        void Clone(IMaterial anotherMaterial);
        bool EqualsTo(IMaterial MaterialObj);
        bool GetLastState(out EnumEDChangedType Status, out String StatusText);
        IMaterialProperty IncludeProperty(IMaterial masterMaterial, string name, string definitionMethod, string behavior, bool addAllPropertyData);
        IMaterialProperty IncludeProperty2(IMaterial masterMaterial, string name, IQualifierColl reqQualColl, bool addAllPropertyData);
        void AddToIsLockedBy(String consumerName);
        bool HasLookUpData(string containerId, string fileId, string matId);
        void AddLookUpData(string containerId, string fileId, string matId);
        void RemoveFromIsLockedBy(String consumerName);
        HashSet<LookUpId> LookUpData { get; }
        IMaterialProperty GetPropertyByType(String type);
        void SetExtraMetaDataNonStatic(IMaterial material, IMaterialProperty targetProperty);
        IDatum GetIsotropicLinearElasticDatum(String type, String unit, IDatum interpolationTemperature);
    }
}
