namespace Melmedex.MSExcel.DataModel
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Reader for the entity MSExcelSetupDataObject.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MSExcelSetupDataObjectEntityReader
    {
        /// <summary>
        /// Type name string.
        /// </summary>
        public const string TypeString = "MSExcelSetupDataObject";

        /// <summary>
        /// The underlying data reference.
        /// </summary>
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="MSExcelSetupDataObjectEntityReader"/> class using a <see cref="DataReference"/>
        /// for an entity of type MSExcelSetupDataObject.
        /// </summary>
        /// <param name="entityReference">The <see cref="DataReference"/> to the underlying entity.</param>
        /// <param name="project">The project the entity is in.</param>
        /// <exception cref="ArgumentException">Thrown when <paramref name="entityReference"/> is of the wrong type.</exception>
        public MSExcelSetupDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != "MSExcelSetupDataObject")
            {
                throw new System.ArgumentException("Expected entity of type MSExcelSetupDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }

        /// <summary>
        /// Gets the value of the "NamedRangeKey" property.
        /// </summary>
        /// <remarks>
        /// Named range that stores an array of named ranges in Excel.
        /// </remarks>
        public string NamedRangeKey
        {
            get
            {
                return (string)_project.GetProperty(_entity, "NamedRangeKey");
            }
        }

        /// <summary>
        /// Gets the value of the "ExcelVersion" property.
        /// </summary>
        /// <remarks>
        /// The version of Excel used to create the file.
        /// </remarks>
        public string ExcelVersion
        {
            get
            {
                return (string)_project.GetProperty(_entity, "ExcelVersion");
            }
        }

        /// <summary>
        /// Gets the value of the "ExcelStatus" property.
        /// </summary>
        /// <remarks>
        /// Excel status.
        /// </remarks>
        public object ExcelStatus
        {
            get
            {
                return _project.GetProperty(_entity, "ExcelStatus");
            }
        }

        /// <summary>
        /// Gets the value of the "UnitSystemName" property.
        /// </summary>
        /// <remarks>
        /// Unit system used in the Excel file.
        /// </remarks>
        public string UnitSystemName
        {
            get
            {
                return (string)_project.GetProperty(_entity, "UnitSystemName");
            }
        }

        /// <summary>
        /// Gets the value of the "NamedRangeKey" property for an entity of type "MSExcelSetupDataObject".
        /// </summary>
        /// <param name="NamedRangeKey">Named range that stores an array of named ranges in Excel.</param>
        public static string GetNamedRangeKey(DataReference entity, IReadDataModel project)
        {
            return new MSExcelSetupDataObjectEntityReader(entity, project).NamedRangeKey;
        }

        /// <summary>
        /// Sets the value of the "NamedRangeKey" property for an entity of type "MSExcelSetupDataObject".
        /// </summary>
        /// <param name="NamedRangeKey">Named range that stores an array of named ranges in Excel.</param>
        public static void SetNamedRangeKey(DataReference entity, string NamedRangeKey, Project project)
        {
            new MSExcelSetupDataObjectEntityWriter(entity, project).NamedRangeKey = NamedRangeKey;
        }

        /// <summary>
        /// Gets the value of the "ExcelVersion" property for an entity of type "MSExcelSetupDataObject".
        /// </summary>
        /// <param name="ExcelVersion">The version of Excel used to create the file.</param>
        public static string GetExcelVersion(DataReference entity, IReadDataModel project)
        {
            return new MSExcelSetupDataObjectEntityReader(entity, project).ExcelVersion;
        }

        /// <summary>
        /// Sets the value of the "ExcelVersion" property for an entity of type "MSExcelSetupDataObject".
        /// </summary>
        /// <param name="ExcelVersion">The version of Excel used to create the file.</param>
        public static void SetExcelVersion(DataReference entity, string ExcelVersion, Project project)
        {
            new MSExcelSetupDataObjectEntityWriter(entity, project).ExcelVersion = ExcelVersion;
        }

        /// <summary>
        /// Gets the value of the "ExcelStatus" property for an entity of type "MSExcelSetupDataObject".
        /// </summary>
        public static object GetExcelStatus(DataReference entity, IReadDataModel project)
        {
            return new MSExcelSetupDataObjectEntityReader(entity, project).ExcelStatus;
        }

        /// <summary>
        /// Sets the value of the "ExcelStatus" property for an entity of type "MSExcelSetupDataObject".
        /// </summary>
        public static void SetExcelStatus(DataReference entity, object ExcelStatus, Project project)
        {
            new MSExcelSetupDataObjectEntityWriter(entity, project).ExcelStatus = ExcelStatus;
        }

        /// <summary>
        /// Gets the value of the "UnitSystemName" property for an entity of type "MSExcelSetupDataObject".
        /// </summary>
        /// <param name="UnitSystemName">Unit system used in the Excel file.</param>
        public static string GetUnitSystemName(DataReference entity, IReadDataModel project)
        {
            return new MSExcelSetupDataObjectEntityReader(entity, project).UnitSystemName;
        }

        /// <summary>
        /// Sets the value of the "UnitSystemName" property for an entity of type "MSExcelSetupDataObject".
        /// </summary>
        /// <param name="UnitSystemName">Unit system used in the Excel file.</param>
        public static void SetUnitSystemName(DataReference entity, string UnitSystemName, Project project)
        {
            new MSExcelSetupDataObjectEntityWriter(entity, project).UnitSystemName = UnitSystemName;
        }
    }

    /// <summary>
    /// Writer for the entity MSExcelSetupDataObject.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MSExcelSetupDataObjectEntityWriter : MSExcelSetupDataObjectEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="MSExcelSetupDataObjectEntityWriter"/> class using a <see cref="DataReference"/>
        /// for an entity of type MSExcelSetupDataObject.
        /// </summary>
        /// <param name="entityReference">The <see cref="DataReference"/> to the underlying entity.</param>
        /// <param name="project">The project the entity is in.</param>
        /// <exception cref="ArgumentException">Thrown when <paramref name="entityReference"/> is of the wrong type.</exception>
        public MSExcelSetupDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        /// <summary>
        /// Gets or Sets the value of the "NamedRangeKey" property.
        /// </summary>
        /// <remarks>
        /// Named range that stores an array of named ranges in Excel.
        /// </remarks>
        public new string NamedRangeKey
        {
            get
            {
                return base.NamedRangeKey;
            }

            set
            {
                var dict = new Dictionary<string, object>();
                dict.Add("NamedRangeKey", value);
                _project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Gets or Sets the value of the "ExcelVersion" property.
        /// </summary>
        /// <remarks>
        /// The version of Excel used to create the file.
        /// </remarks>
        public new string ExcelVersion
        {
            get
            {
                return base.ExcelVersion;
            }

            set
            {
                var dict = new Dictionary<string, object>();
                dict.Add("ExcelVersion", value);
                _project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Gets or Sets the value of the "ExcelStatus" property.
        /// </summary>
        /// <remarks>
        /// Excel status.
        /// </remarks>
        public new object ExcelStatus
        {
            get
            {
                return base.ExcelStatus;
            }

            set
            {
                var dict = new Dictionary<string, object>();
                dict.Add("ExcelStatus", value);
                _project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Gets or Sets the value of the "UnitSystemName" property.
        /// </summary>
        /// <remarks>
        /// Unit system used in the Excel file.
        /// </remarks>
        public new string UnitSystemName
        {
            get
            {
                return base.UnitSystemName;
            }

            set
            {
                var dict = new Dictionary<string, object>();
                dict.Add("UnitSystemName", value);
                _project.SetProperties(_entity, dict);
            }
        }
    }
}
