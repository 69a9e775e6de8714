using System;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// Mesh related properties for simulation model
    /// </summary>
    [DataEntity("GeneralMeshAssemblyProperties", ContainerTypes = "Melmedex.Meshing.Core.Addin:SimulationModel", Exposure = ExposureLevel.None, Usage = SpecUsage.Detail)]
    public class GeneralMeshAssemblyProperties : DataObject, IResettable
    {
        #region Constructor
        /// <summary>
        /// Create a GeneralMeshAssemblyProperties Object
        /// </summary>
        public GeneralMeshAssemblyProperties(string name, DataObjectContainer container) : base(name, container)
        {
        }
        #endregion

        #region Nested Types

        /// <summary>
        /// Enum for available renaming options for objects in mesh
        /// </summary>
        public enum ObjectRenamingTypeInMeshing
        {
            /// <summary>
            /// ObjectRenaming type is off - meaning no renaming will happen.
            /// </summary>
            Off,

            /// <summary>
            /// ObjectRenaming type is based on CellId.
            /// </summary>
            BasedOnCellId,

            /// <summary>
            /// ObjectRenaming type is based on System Name
            /// </summary>
            BasedOnSystemName,

            /// <summary>
            /// ObjectRenaming type is based User Input
            /// </summary>
            BasedOnUserInput,

            BasedOnNativeCAD
        }
        #endregion

        #region Writable Specs

        /// <summary>
        /// Units of Length
        /// </summary>
        [Spec(Label = "Length Unit", Group = "General Mesh Assembly Properties",
              IsParameterizable = false, Options = new string[] { "m", "cm", "ft", "in", "mm", "um" }
                                        , OptionLabels = new string[] { "m", "cm", "ft", "in", "mm", "um" }
                                        ,Default = "m", Exposure = ExposureLevel.None)]
        public string LengthUnit;

        /// <summary>
        /// Object Renaming Type
        /// </summary>
        [Spec(Label = "Object Renaming", Group = "General Mesh Assembly Properties",
                IsParameterizable = false, Default = ObjectRenamingTypeInMeshing.BasedOnSystemName, Exposure = ExposureLevel.None
                , OptionLabels = new string[] { "Off", "Based on Cell Id", "Based on System Name", "User Specified Tag" })]
        public ObjectRenamingTypeInMeshing ObjectRenaming;

        /// <summary>
        /// Group Objects By Source
        /// </summary>
        [Spec(Label = "Group Objects By Source", Group = "General Mesh Assembly Properties",
               IsParameterizable = false, Default = true, Exposure = ExposureLevel.None)]
        public bool GroupObjectsBySource;

        #endregion
        /// <summary>
        /// Whether object renaming is enabled
        /// </summary>
        [Spec(Default = true, Exposure = ExposureLevel.Advanced, Usage = SpecUsage.Detail)]
        public bool ObjectRenamingEnabled;
        #region Implementation of IResettable

        /// <summary>
        /// Reset method for GeneralMeshAssemblyProperties instance.
        /// </summary>
        public void Reset()
        {
            // Each value mirrors the Spec Default on its field, and "m" must also be one of the
            // LengthUnit Options. Members are named by string, so renaming a field means changing
            // the matching string here.
            SetProperty("LengthUnit", "m");
            // The ObjectRenaming OptionLabels are listed in enum declaration order: Off,
            // BasedOnCellId, BasedOnSystemName, BasedOnUserInput. Reordering the enum or the
            // labels alone pairs values with the wrong text.
            SetProperty("ObjectRenaming", ObjectRenamingTypeInMeshing.BasedOnSystemName);
            // Restores the Spec Default of true for ObjectRenamingEnabled.
            SetProperty("ObjectRenamingEnabled", true);
            // Restores the Spec Default of true for GroupObjectsBySource.
            SetProperty("GroupObjectsBySource", true);
        }
        #endregion


    }
}
