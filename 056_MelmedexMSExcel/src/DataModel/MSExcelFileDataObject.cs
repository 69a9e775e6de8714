namespace Melmedex.MSExcel.DataModel
{
    using System;
    using System.Collections.Generic;

    using Melmedex.Utilities;

    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;

    using Melmedex.MSExcel.Core;

    /// <summary>
    /// Represents a DataObject in the setups Grid that refers to an Excel file.
    /// </summary>
    [DataEntity(
        "MSExcelFile",
        ContainerTypes = "Melmedex.MSExcel.Core.Addin:Analysis",
        JournalVariableName = "xlsfile",
        Exposure = ExposureLevel.Public)]
    public class MSExcelFileDataObject : DataObject, IDisposable
    {
        public const string EntityType = "MSExcelFile";

        [Spec(Label = "Original File Path", Group = "File", Access = SpecAccess.ReadOnly)]
        public string OriginalFilePath;

        [Spec(Label = "File Name", Access = SpecAccess.ReadOnly, Group = "File")]
        public string FileName;

        /// <summary>
        /// Defines the state of the setup.
        /// </summary>
        [Spec(OptionLabels = new[] { "Up to date", "Out of date", "Errors when calculating" })]
        public enum Status
        {
            /// <summary>
            /// This setup is in sync with the system.
            /// </summary>
            UpToDate = 0,

            /// <summary>
            /// This setup need to re-compute its values.
            /// </summary>
            OutOfDate = 1,

            /// <summary>
            /// The computation resulted in errors.
            /// </summary>
            ErrorsWhenCalculating = 2
        }

        [Spec(Label = "State", Access = SpecAccess.ReadOnly, Group = "File")]
        public Status State;

        /// <summary>
        /// Shown only while State is ErrorsWhenCalculating.
        /// </summary>
        [Spec(Label = "Error message", Access = SpecAccess.ReadOnly, Usage = SpecUsage.InitialValue, Group = "File", Context = "State == 'ErrorsWhenCalculating'")]
        public string ErrorMessage;

        [Spec(Access = SpecAccess.ReadOnlyExclusive, Exposure = ExposureLevel.Hidden)]
        public DataReference FileReference;

        [Spec(Label = "Use Macro", Default = false, Group = "File")]
        public bool UseMacro;

        /// <summary>
        /// Shown only when UseMacro is true, and null by default.
        /// </summary>
        [Spec(Label = "Macro Name", Default = null, Group = "File", Context = "UseMacro == True")]
        public string MacroName;

        /// <summary>
        /// Initializes a new instance of the <see cref="MSExcelFileDataObject"/> class.
        /// </summary>
        /// <param name="name">The name of the DataObject.</param>
        /// <param name="owningContainer">The container for the setup which should be this analysis's setup group.</param>
        public MSExcelFileDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        /// <summary>
        /// Calls ExcelConnection to terminate the session with Excel.
        /// Normally, the Excel session should terminate when Analysis closes, but this process may take a long time
        /// until the Garbage Collector collects the Excel objects.
        /// </summary>
        internal void DisconnectFromExcel()
        {
            Singleton<ExcelConnection>.Instance.Close(this.GetDataReference());
        }

        /// <summary>
        /// Saving goes through the shared ExcelConnection, keyed by this object's data reference.
        /// </summary>
        internal void Save()
        {
            Singleton<ExcelConnection>.Instance.Save(this.GetDataReference());
        }

        /// <summary>
        /// Releases references to unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Disposing only closes the Excel session keyed by this object's data reference.
            this.DisconnectFromExcel();
        }

        /// <summary>
        /// Each call adds one more handler. Pair it with DisconnectFromSetupEvents on the same
        /// setup, or the setup's event keeps a reference to this object.
        /// </summary>
        internal void ConnectToSetupEvents(DataObject setup)
        {
            setup.PropertiesModified += this.SetupPropertiesModified;
        }

        internal void DisconnectFromSetupEvents(DataObject setup)
        {
            setup.PropertiesModified -= this.SetupPropertiesModified;
        }

        private void SetupPropertiesModified(
            DataObject obj,
            string[] propNames,
            string[] memberPaths,
            Dictionary<string, SpecUsage> propChangeUsages,
            Dictionary<string, SpecUsage> memberPathChangeUsages,
            bool isUnderlyingDataModified)
        {
            // Only a change to the setup's NamedRangeKey marks this file out of date, and other
            // setup edits leave State alone. The property is matched by its literal name, so
            // renaming that field on the setup means changing this string too.
            if (ListOperations.Contains("NamedRangeKey", propNames))
            {
                // State is changed through SetProperty rather than by assigning the field.
                this.SetProperty("State", Status.OutOfDate);
            }
        }
    }
}
