#region using Directives

using System;
using System.Collections.Generic;

using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

#endregion // using Directives

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Holds one boolean flag per physics kind, and the flag that matches DefaultPhysics is made
    /// read-only so the user cannot clear it.
    /// </summary>
    public class DynamicPhysicsTypeObject : DynamicDataObject, IResettable
    {
        /// <summary>
        /// Represent the version of the DynamicPhysicsTypeObject object
        /// </summary>
        public int ObjectVersion { get; private set; }

        /// <summary>
        /// The type of physics for the object.
        /// </summary>
        public string DefaultPhysics { get; private set; }

        /// <summary>
        /// Constructs the object from an existing spec.
        /// </summary>
        /// <param name="spec">Type specification of the data object.</param>
        /// <param name="name">Name of type, rarely used.</param>
        /// <param name="cont">Container where type is kept.</param>
        public DynamicPhysicsTypeObject(DataEntitySpec spec,
            String name, DataObjectContainer cont)
            : base(spec, name, cont)
        {
        }

        /// <summary>
        /// Constructor that takes the default physics, a type name and a container.
        ///
        /// A spec holding the physics flags is created for the type name, and the flag
        /// matching the default physics is set.
        /// </summary>
        /// <param name="defaultPhysics">The physics that is selected by default.</param>
        /// <param name="typeName">Name to use for spec.</param>
        /// <param name="container">The DataObjectContainer where the object is kept.</param>
        public DynamicPhysicsTypeObject(String defaultPhysics, String typeName,
              DataObjectContainer container)
            : this(CreateTypeSpec(typeName, defaultPhysics), typeName, container)
        {
            // ObjectVersion and DefaultPhysics are only set through this constructor or by loading
            // persisted data. The spec-only constructor leaves them unset until
            // ProcessAugmentedPersistedData runs.
            this.ObjectVersion = 1;
            this.DefaultPhysics = defaultPhysics;
            // This runs after DefaultPhysics is assigned. If DefaultPhysics were still null, both
            // flags would come out false.
            this.SetProperties();
        }

        /// <summary>
        /// Create a DataEntitySpec (similar to a type) holding the physics flags.
        /// </summary>
        /// <param name="typeName">Type name to use for the spec. Must not conflict with other types.</param>
        /// <returns>The newly created spec.</returns>
        protected static DataEntitySpec CreateTypeSpec(String typeName, string defaultPhysics)
        {
            var structSpec = new DataEntitySpec(typeName)
            {
                Usage = SpecUsage.Input,
                Exposure = ExposureLevel.Default,
            };

            // A defaultPhysics that matches neither label leaves both flags editable.
            // SetProperties then sets both of them to false.
            var structuralSpec = new BooleanSpec
            {
                Label = "Structural",
                Group = "Physics",
                Usage = SpecUsage.Input,
                Exposure = ExposureLevel.Default,
                Access = "Structural" == defaultPhysics ? SpecAccess.ReadOnly : SpecAccess.Normal
            };
            structSpec.AddMember("Structural", structuralSpec);

            var acousticsSpec = new BooleanSpec
            {
                Label = "Acoustics",
                Group = "Physics",
                Usage = SpecUsage.Input,
                Exposure = ExposureLevel.Default,
                Access = "Acoustics" == defaultPhysics ? SpecAccess.ReadOnly : SpecAccess.Normal
            };
            structSpec.AddMember("Acoustics", acousticsSpec);

            return structSpec;
        }

        /// <summary>
        /// Reset goes back to the construction state: only the default physics flag is true.
        /// </summary>
        public void Reset()
        {
            SetProperties();
        }

        private void SetProperties()
        {
            SetProperty("Structural", this.DefaultPhysics == "Structural");
            SetProperty("Acoustics", this.DefaultPhysics == "Acoustics");
        }

        // <ISerializable>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Add throws if either key is already in dataPairs. A caller must therefore not
            // pre-fill these names.
            dataPairs.Add("DefaultPhysics", DefaultPhysics);
            dataPairs.Add("ObjectVersion", ObjectVersion);

            base.AugmentPersistedData(dataPairs, context);
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Both keys must be present on load, or the indexer throws. A stored ObjectVersion
            // that is not a boxed int makes the cast throw.
            DefaultPhysics = dataPairs["DefaultPhysics"] as string;
            ObjectVersion = (int)dataPairs["ObjectVersion"];

            base.ProcessAugmentedPersistedData(dataPairs, context);
        }
        // </ISerializable>
    }
}
