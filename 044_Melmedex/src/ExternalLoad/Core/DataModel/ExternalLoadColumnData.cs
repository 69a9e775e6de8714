using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// A data entity to represent External Load Column Data.
    /// </summary>
    [DataEntity("ExternalLoadColumnData", Exposure = ExposureLevel.None)]
    public sealed class ExternalLoadColumnData :
        DataObject,
        IResettable,
        IDeletable,
        IDuplicate,
        IWrite,
        ICleanable
    {
        /// <summary>
        /// The data entity name.
        /// </summary>
        public const string Type = "ExternalLoadColumnData";

        /// <summary>
        /// The data type of the column in a file.
        /// </summary>
        [Spec(Label = "DataType", Default = "Not Used", Exposure = ExposureLevel.None)]
        public string DataType;

        /// <summary>
        /// The unit of the column in a file.
        /// </summary>
        [Spec(Label = "Unit", Default = "", Exposure = ExposureLevel.None)]
        public string Unit;

        /// <summary>
        /// The identifier of the column.
        /// </summary>
        [Spec(Label = "Identifier", Default = "", Exposure = ExposureLevel.None)]
        public string Identifier;

        /// <summary>
        /// The section that holds the column data row.
        /// </summary>
        [Spec(Label = "SectionName", Default = "", Exposure = ExposureLevel.Hidden)]
        public string SectionName;

        /// <summary>
        /// The unit of the very first section header and stores it.
        /// </summary>
        [Spec(Label = "UnknownFileUnit", Default = "", Exposure = ExposureLevel.Hidden)]
        public string UnknownFileUnit;

        /// <summary>
        /// The quantity type of the column in a file.
        /// </summary>
        [Spec(Label = "QuantityType", Default = "Not Used", Exposure = ExposureLevel.None)]
        public string QuantityType;
        
        /// <summary>
        /// Version number of the property object.
        /// </summary>
        public int CurrentVersion = 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalLoadColumnData"/> class.
        /// </summary>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The container object that holds this data object.</param>
        public ExternalLoadColumnData(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        /// <inheritdoc/>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Persisting the version lets loading code tell old layouts from new ones; the key
            // must match the one read back in ProcessAugmentedPersistedData.
            dataPairs.Add("CurrentVersion", CurrentVersion);
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <inheritdoc/>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The cast requires the stored value to be an int; data saved without this key throws
            // here rather than defaulting.
            CurrentVersion = (int)dataPairs["CurrentVersion"];
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        #region IResettable Members

        /// <inheritdoc/>
        void IResettable.Reset()
        {
            // Reset restores DataType to its spec default, but QuantityType is set to empty rather
            // than its "Not Used" default.
            DataType = "Not Used";
            Unit = string.Empty;
            Identifier = string.Empty;
            SectionName = string.Empty;
            UnknownFileUnit = string.Empty;
            QuantityType = string.Empty;
        }

        #endregion

        #region IDeletable Members

        /// <inheritdoc/>
        void IDeletable.Delete()
        {
        }

        #endregion

        #region IDuplicate Members

        /// <inheritdoc/>
        object IDuplicate.DuplicateObject(DuplicateArgs args)
        {
            ExternalLoadColumnData externalLoadColumnData;
            DataObjectContainer container = args.Context.Project
                                                       .GetContainerObject(args.ContainerReferenceDestination,
                                                                           ExternalLoadConstants.MagicKey)
                                            as DataObjectContainer;
            // The new object is created under the destination container's write lock, because
            // construction adds it to that container.
            using (args.Context.ContainerWriteLock(args.ContainerReferenceDestination))
            {
                // The copy always takes the entity type name as its name, not this object's name.
                externalLoadColumnData = new ExternalLoadColumnData(ExternalLoadColumnData.Type, container);
            }

            // Fields are copied after the lock is released; they are plain fields, not container
            // membership.
            externalLoadColumnData.DataType = DataType;
            externalLoadColumnData.Unit = Unit;
            externalLoadColumnData.Identifier = Identifier;
            externalLoadColumnData.SectionName = SectionName;
            externalLoadColumnData.UnknownFileUnit = UnknownFileUnit;
            externalLoadColumnData.QuantityType = QuantityType;
            return externalLoadColumnData;
        }

        #endregion

        #region IWrite Members

        /// <inheritdoc/>
        void IWrite.WriteData(WriteDataArgs args)
        {
            XmlElement xmlElement = args.Element;
            // Invariant culture keeps the version text the same on every locale, for example 2 is
            // always written as "2".
            xmlElement.SetAttribute("CurrentVersion", this.CurrentVersion.ToString(CultureInfo.InvariantCulture));
            // SectionName and UnknownFileUnit are not exported; only the column description
            // attributes are.
            xmlElement.SetAttribute("DataType", DataType);
            xmlElement.SetAttribute("Unit", Unit);
            xmlElement.SetAttribute("Identifier", Identifier);
            xmlElement.SetAttribute("QuantityType", QuantityType);
        }

        #endregion

        #region ICleanable Members

        /// <inheritdoc/>
        void ICleanable.Clean()
        {
            // Clean matches Reset field for field, so the column ends up with DataType "Not Used"
            // and every other field empty.
            DataType = "Not Used";
            Identifier = string.Empty;
            Unit = string.Empty;
            SectionName = string.Empty;
            UnknownFileUnit = string.Empty;
            QuantityType = string.Empty;
        }
        #endregion

        /// <summary>
        /// Initializes the data object.
        /// </summary>
        /// <param name="sectionName">The file section name or configuration to store column data in.</param>
        internal void Init(string sectionName)
        {
            // The overload with defaults leaves the column unused: DataType "Not Used" and no
            // unit.
            Init(sectionName, "Not Used", string.Empty);
        }

        /// <summary>
        /// Initializes the data object.
        /// </summary>
        /// <param name="sectionName">The file section name or configuration to store column data in.</param>
        /// <param name="dataType">The external load data type.</param>
        /// <param name="unit">The unit of the column.</param>
        internal void Init(string sectionName, string dataType, string unit)
        {
            DataType = dataType;
            Unit = unit;
            // Identifier, UnknownFileUnit and QuantityType are always cleared here, whatever the
            // object held before.
            Identifier = string.Empty;
            UnknownFileUnit = string.Empty;
            SectionName = sectionName;
            QuantityType = string.Empty;
        }
    }
}
