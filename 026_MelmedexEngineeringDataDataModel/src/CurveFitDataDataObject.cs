/*
 * Wraps an ITabularData object as the public CurveFitData entity, version 2. Its SetData, GetData,
 * DeleteData, SetQualifier and SetVariableProperty methods map to the tabular-data commands and
 * query named in its attributes.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

using Melviren.TabularData;
using Melviren.TabularData.Commands;
using Melviren.TabularData.Queries;

namespace Melmedex.EngineeringData.DataModel
{
    [DataEntity(EntityType, Version = 2, Exposure = ExposureLevel.Public, JournalVariableName = "curveFitData")]
    [DataEntityMethod("SetData", typeof(SetTabularDataCommand))]
    [DataEntityMethod("GetData", typeof(GetTabularData))]
    [DataEntityMethod("DeleteData", typeof(DeleteTabularDataRowCommand))]
    [DataEntityMethod("SetQualifier", typeof(SetTabularDataQualifier))]
    [DataEntityMethod("SetVariableProperty", typeof(SetTabularDataVariableProperty))]

    public class CurveFitDataDataObject : TypedAdapterDataObject<ITabularData>
    {
        /// <summary>
        /// The new modifier hides the base EntityType, so the attribute and callers see
        /// CurveFitData.
        /// </summary>
        public new const string EntityType = "CurveFitData";

        public CurveFitDataDataObject(ITabularData wrappedOb, string name, DataObjectContainer owningContainer) : base(wrappedOb, name, owningContainer)
        {
        }
    }
}
