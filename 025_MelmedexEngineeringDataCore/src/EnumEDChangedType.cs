// Missing from the first commit: written from its callers.
namespace Melmedex.EngineeringData.Core
{
    /// <summary>
    /// The change status that the GetLastState methods of IDatum, IDataVariable, IVariableColl,
    /// IVariableTable and IVariableTableColl hand out. No member is given a number, so values count
    /// up from 0 in declaration order. Equal is 0 and is also the enum's default value, so
    /// inserting a member anywhere but the end shifts every later number.
    /// </summary>
    public enum EnumEDChangedType
    {
        /// <summary>
        /// NOTCHANGED (1), NO_CHANGE (2) and EDChgdStatusUnchgd (5) are separate values from Equal
        /// (0). Only ED_NOCHANGE shares Equal's value, so a check against Equal matches none of the
        /// others.
        /// </summary>
        Equal, NOTCHANGED, NO_CHANGE, TYPE_NAME_CHANGED, DPENDENT_CHANGED, EDChgdStatusUnchgd, EDChangedTreeBase, EDChgdMatPropUnknown, EDMatPropChgdMatPropName,
        CHANGENAME, CollectionNoChange, DELETEALLPROPERTIES, DELETEDPROPERTIES, MODIFIEDPROPERTIES, NORMALADDPROPERTIES,
        /// <summary>
        /// InValidObject (18) and InvalidObject (19) are two distinct values, not one name spelled
        /// two ways.
        /// </summary>
        UNNORMALADDPROPERTIES, PROJECT, RECEIVEDNULLPOINT, InValidObject, InvalidObject, ParameterChanged,
        DefTBNull, DefTableChanged, DefTableNameDiff, DefTableQualifierDiff, DefVarsDiff, DefVarsNameDependentDiff,
        MaterialAddMaterial, MaterialDeleteMaterial, PropertyAdded, PropertyCollChanged, PropertyCountChanged,
        PropertyDataChanged, PropertyDataQualiferCollChanged, PropertyDataTypeChanged, PropertyDataVariableChanged,
        PropertyDataVariableCountChanged, PropertyDataVariableValueChanged, PropertyRemoved,
        VariableCollChanged, VariableCollItemCountDecreased, VariableCollItemCountIncreased, VariableCollNoChange,
        VariableCollParamNull, VariableCollnArgCast,
        datumCollCastedWithNull, datumCollItemObjectAdded, datumCollItemObjectRemoved, datumCollNotModified,
        datumCollWithNull, datumNotModified, datumRemoved, datumValueChanged,
        // The name the GUI (031) gives the unchanged state.
        ED_NOCHANGE = Equal
    }
}
