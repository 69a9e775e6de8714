/*
 * Holds the import settings for one mesh source inside a simulation model, stored as
 * Spec-described fields so the data framework can show and persist them. Both Reset overloads
 * write values back through SetProperty using member-name strings, with dotted paths such as
 * "RigidTransform.OriginX" reaching into the nested transform options. The nested values are
 * written only when the RigidTransform child exists. The list-taking overload can keep chosen
 * origin and angle values while clearing the rest. Neither overload touches UserSpecifiedTag or
 * Source, so the user tag and the mesh source reference survive a reset.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// Mesh Import Options required for the addin.
    /// </summary>
    [DataEntity("MeshingImportOptions", ContainerTypes = "Melmedex.Meshing.Core.Addin:SimulationModel",Exposure = ExposureLevel.None)]
    public class MeshingImportOptions : DataObject, IResettable
    {

        #region Constructor
        /// <summary>
        /// Create a MeshingImportOptions Object
        /// </summary>
        public MeshingImportOptions(string name, DataObjectContainer container) : base(name, container)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Custom Tag given by the user
        /// </summary>
        [Spec (Label = "User Specified Tag", IsParameterizable = false, Exposure = ExposureLevel.Advanced,
            Usage = SpecUsage.Detail)]
        public string UserSpecifiedTag;

        /// <summary>
        /// Number of copies to import
        /// </summary>
        [Spec(Label = "Number of Copies", Default = 0, Min = 0, IsParameterizable = true, Exposure = ExposureLevel.None, Usage = default(SpecUsage))]
        public int NumberOfCopies;

        /// <summary>
        /// Renumber Mesh Nodes and elements Automatically
        /// </summary>
        [Spec(Label = "Renumber Mesh Nodes and Elements Automatically", Default = true, IsParameterizable = false, Exposure = ExposureLevel.None, Usage = default(SpecUsage))]
        public bool RenumberMeshElementsAutomatically;

        /// <summary>
        /// Transformation options for the mesh
        /// </summary>
        [Spec(Label = "Rigid Transform", Exposure = ExposureLevel.None)]
        public RigidTransformOptionsForMeshing RigidTransform;

        /// <summary>
        /// Source of the Mesh
        /// </summary>
        [Spec(Label = "Source", IsParameterizable = false, Exposure = ExposureLevel.None, Usage = SpecUsage.Detail)]
        public DataReference Source;

        /// <summary>
        /// Last assembly version
        /// </summary>
        [Spec(Default = -1, IsParameterizable = false, Exposure = ExposureLevel.Advanced, Usage = SpecUsage.Detail)]
        public int LastAssemblyVersion;

        #endregion

        #region Implementation of IResettable
        /// <summary>
        /// Reset method for MeshingImportOptions instance.
        /// </summary>
        public void Reset()
        {
            // These three values match the Spec Defaults declared on the fields (0 copies, version
            // -1, renumbering on), so a reset object looks like a newly created one.
            SetProperty("NumberOfCopies", 0);
            SetProperty("LastAssemblyVersion", -1);
            SetProperty("RenumberMeshElementsAutomatically", true);
            
            // RigidTransform has no Spec Default and may be absent, so its nested paths are
            // written only when the child object exists; without it, only the three top-level
            // values above change.
            if (RigidTransform != null)
            {
                SetProperty("RigidTransform.TransformOriginal", false);
                // Origins are reset as Quantity values in metres and angles in radians, so each
                // stored value carries an explicit unit rather than a bare 0.0.
                SetProperty("RigidTransform.OriginX", new Quantity(0.0, "m"));
                SetProperty("RigidTransform.OriginY", new Quantity(0.0, "m"));
                SetProperty("RigidTransform.OriginZ", new Quantity(0.0, "m"));
                SetProperty("RigidTransform.ThetaXY", new Quantity(0.0, "radian"));
                SetProperty("RigidTransform.ThetaYZ", new Quantity(0.0, "radian"));
                SetProperty("RigidTransform.ThetaZX", new Quantity(0.0, "radian"));
            }
        }


        /// <summary>
        /// Reset method for MeshingImportOptions instance.
        /// </summary>
        /// <param name="memberListToExclude">List of memmbers to Exclude</param>
        public void Reset(List<string> memberListToExclude)
        {
            // These top-level resets are not checked against the exclusion list, so listing
            // "NumberOfCopies" or "LastAssemblyVersion" has no effect and they are always reset.
            SetProperty("NumberOfCopies", 0);
            SetProperty("LastAssemblyVersion", -1);
            SetProperty("RenumberMeshElementsAutomatically", true);

            if (RigidTransform != null)
            {
                // TransformOriginal is not checked against the list either; it returns to false
                // even when the other transform members are kept.
                SetProperty("RigidTransform.TransformOriginal", false);

                // Each check is an exact, case-sensitive List.Contains on the full dotted path.
                // For example, with {"RigidTransform.OriginX", "RigidTransform.ThetaXY"} those two
                // keep their values and the other four are zeroed. The list is only read inside
                // the RigidTransform guard, so a null list passes when RigidTransform is null but
                // throws NullReferenceException here otherwise.
                if (!memberListToExclude.Contains("RigidTransform.OriginX"))
                {
                    SetProperty("RigidTransform.OriginX", new Quantity(0.0, "m"));
                }
                if (!memberListToExclude.Contains("RigidTransform.OriginY"))
                {
                    SetProperty("RigidTransform.OriginY", new Quantity(0.0, "m"));
                }
                if (!memberListToExclude.Contains("RigidTransform.OriginZ"))
                {
                    SetProperty("RigidTransform.OriginZ", new Quantity(0.0, "m"));
                }
                if (!memberListToExclude.Contains("RigidTransform.ThetaXY"))
                {
                    SetProperty("RigidTransform.ThetaXY", new Quantity(0.0, "radian"));
                }
                if (!memberListToExclude.Contains("RigidTransform.ThetaYZ"))
                {
                    SetProperty("RigidTransform.ThetaYZ", new Quantity(0.0, "radian"));
                }
                if (!memberListToExclude.Contains("RigidTransform.ThetaZX"))
                {
                    SetProperty("RigidTransform.ThetaZX", new Quantity(0.0, "radian"));
                }
            }
        }
        #endregion
    }
}
