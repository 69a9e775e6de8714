using System;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.MSExcel.Core;
using Melmedex.MSExcel.ExcelDriver;
using Melmedex.Core.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Commands;

namespace Melmedex.MSExcel.DataModel
{
    /// <summary>
    /// Class that defines the MSExcelRange data entity.
    /// </summary>
    [DataEntity("MSExcelRange", ContainerTypes = Melmedex.MSExcel.Core.Constants.szMSExcelAnalysisContainerType,
        JournalVariableName = "xlsrange", Exposure = ExposureLevel.Basic)]
    public class MSExcelRangeDataObject : DataObject
    {
        /// <summary>
        /// MSExcelRangeDataObject Entity Type.
        /// </summary>
        public const string EntityType="MSExcelRange";
        /// <summary>
        /// Cell Range.
        /// </summary>
        [Spec(Label = "Cell Range", Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Basic)]
        public string CellRange;
        /// <summary>
        /// Value.
        /// </summary>
        [Spec(Label = "Value", Exposure = ExposureLevel.Basic)]
        public Quantity Value;
        /// <summary>
        /// Unit string.
        /// </summary>
        [Spec(Label = "Unit string",
            Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Internal)]
        public string Unit;
        /// <summary>
        /// Indicates whether or not the Range is published as Project Parameter.
        /// </summary>
        [Spec(Label = "Published",
            Access = SpecAccess.DisplayOnly, Usage = SpecUsage.Restricted, Exposure = ExposureLevel.Internal)]
        public bool IsPublished;
        /// <summary>
        /// Indicates whether or not the Range is an Output.
        /// </summary>
        [Spec(Label = "Output",
            Access = SpecAccess.DisplayOnly, Usage = SpecUsage.Restricted, Exposure = ExposureLevel.Internal)]
        public bool IsOutput;
        /// <summary>
        /// Excel file Data reference.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Internal)]
        public DataReference ExcelFile;
        /// <summary>
        /// This backing field lets the setter see a real change and push the name into the type
        /// spec only then.
        /// </summary>
        private string _valuequantityname;
        /// <summary>
        /// Quantity Name.
        /// </summary>
        [Spec(Label = "Quantity Name", Default = null, Exposure = ExposureLevel.Basic)]
        public string ValueQuantityName
        {
            get { return _valuequantityname; }
            set
            {
                // The check skips rewriting the spec when the same name is assigned again. A null
                // name is stored and passed to the spec as it is.
                if (value != _valuequantityname)
                {
                    _valuequantityname = value;
                    // The quantity name is kept on the spec of the "Value" member, not only on
                    // this object. A copy of the member spec is changed and set back, so that
                    // Value is read and shown with the new quantity type.
                    QuantitySpec spec = (QuantitySpec)((DataSpec)this.TypeSpec).GetMember("Value");
                    spec.QuantityName = _valuequantityname;
                    ((DataSpec)this.TypeSpec).SetMemberSpec("Value", spec);
                }
            }
        }

        /// <summary>
        /// Constructor that initializes a new instance of the MSExcelRangeDataObject class.
        /// </summary>
        /// <param name="name">The data object name.</param>
        /// <param name="owningContainer">The data object container.</param>
        public MSExcelRangeDataObject(string name, DataObjectContainer owningContainer)
            :base(name, owningContainer)
        {
            // The display text starts out as the object name given to the constructor.
            this.DisplayText = name;
        }

        /// <summary>
        /// Handles property change events.
        /// </summary>
        /// <param name="propertyChanges">Dictionary of contained property changes</param>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            // Only a change of quantity name matters here. Other property changes leave published
            // parameters untouched.
            if (propertyChanges.ContainsKey("ValueQuantityName"))
            {
                if (IsPublished)
                {
                    // The container lock is suspended while the parameter commands run and wait.
                    // They work on parameter data through their own contexts and could otherwise
                    // stall against the lock this object holds.
                    using (Container.SuspendLock())
                    {
                        // One range Value may back several project parameters. Each one found for
                        // this entity's "Value" property gets the new quantity name; if none are
                        // found, nothing changes.
                        DataReferenceSet parameters = GetParametersForEntityPropertyQuery.InvokeAndWait(CurrentContext.AsQueryContext, this.GetDataReference(), "Value");
                        foreach (DataReference parameter in parameters)
                        {
                            SetParameterQuantityNameCommand.InvokeAndWait(CurrentContext.AsCommandContext, parameter, ValueQuantityName);
                        }
                    }
                }
            }
        }
    }
}
