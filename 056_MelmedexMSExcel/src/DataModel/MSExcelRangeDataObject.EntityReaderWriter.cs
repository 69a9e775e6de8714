namespace Melmedex.MSExcel.DataModel
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Reader for the entity MSExcelRangeDataObject.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MSExcelRangeDataObjectEntityReader
    {
        /// <summary>
        /// Type name string.
        /// </summary>
        public const string TypeString = "MSExcelRangeDataObject";

        /// <summary>
        /// The underlying data reference.
        /// </summary>
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="MSExcelRangeDataObjectEntityReader"/> class using a <see cref="DataReference"/>
        /// for an entity of type MSExcelRangeDataObject.
        /// </summary>
        /// <param name="entityReference">The <see cref="DataReference"/> to the underlying entity.</param>
        /// <param name="project">The project the entity is in.</param>
        /// <exception cref="ArgumentException">Thrown when <paramref name="entityReference"/> is of the wrong type.</exception>
        public MSExcelRangeDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != "MSExcelRangeDataObject")
            {
                throw new System.ArgumentException("Expected entity of type MSExcelRangeDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }

        /// <summary>
        /// Gets the value of the "CellRange" property.
        /// </summary>
        /// <remarks>
        /// Named cell range of data.
        /// </remarks>
        public string CellRange
        {
            get
            {
                return (string)_project.GetProperty(_entity, "CellRange");
            }
        }

        /// <summary>
        /// Gets the value of the "Value" property.
        /// </summary>
        /// <remarks>
        /// Data value of the cell range.
        /// </remarks>
        public object Value
        {
            get
            {
                return _project.GetProperty(_entity, "Value");
            }
        }

        /// <summary>
        /// Gets the value of the "Unit" property.
        /// </summary>
        /// <remarks>
        /// Unit of data if the data value is physical quantity.
        /// </remarks>
        public string Unit
        {
            get
            {
                return (string)_project.GetProperty(_entity, "Unit");
            }
        }

        /// <summary>
        /// Gets the value of the "ValueQuantityName" property.
        /// </summary>
        /// <remarks>
        /// Name of quantity in the values, if the data value is physical quantity.
        /// </remarks>
        public string ValueQuantityName
        {
            get
            {
                return (string)_project.GetProperty(_entity, "ValueQuantityName");
            }
        }

        /// <summary>
        /// Gets the value of the "IsPublished" property.
        /// </summary>
        /// <remarks>
        /// Flag that determines if data is published..
        /// </remarks>
        public bool IsPublished
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "IsPublished");
            }
        }

        /// <summary>
        /// Gets the value of the "IsOutput" property.
        /// </summary>
        /// <remarks>
        /// Flag that Idsentifies whether published data is an Output.
        /// </remarks>
        public bool IsOutput
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "IsOutput");
            }
        }

        /// <summary>
        /// Gets the value of the "ExcelFile" property.
        /// </summary>
        /// <remarks>
        /// Excel file with the named range.
        /// </remarks>
        public DataReference ExcelFile
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "ExcelFile");
            }
        }

        /// <summary>
        /// Gets the value of the "CellRange" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        /// <param name="CellRange">Named cell range of data.</param>
        public static string GetCellRange(DataReference entity, IReadDataModel project)
        {
            return new MSExcelRangeDataObjectEntityReader(entity, project).CellRange;
        }

        /// <summary>
        /// Sets the value of the "CellRange" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        /// <param name="CellRange">Named cell range of data.</param>
        public static void SetCellRange(DataReference entity, string CellRange, Project project)
        {
            new MSExcelRangeDataObjectEntityWriter(entity, project).CellRange = CellRange;
        }

        /// <summary>
        /// Gets the value of the "Value" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        public static object GetValue(DataReference entity, IReadDataModel project)
        {
            return new MSExcelRangeDataObjectEntityReader(entity, project).Value;
        }

        /// <summary>
        /// Sets the value of the "Value" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        public static void SetValue(DataReference entity, object Value, Project project)
        {
            new MSExcelRangeDataObjectEntityWriter(entity, project).Value = Value;
        }

        /// <summary>
        /// Gets the value of the "Unit" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        /// <param name="Unit">Unit of data if the data value is physical quantity.</param>
        public static string GetUnit(DataReference entity, IReadDataModel project)
        {
            return new MSExcelRangeDataObjectEntityReader(entity, project).Unit;
        }

        /// <summary>
        /// Sets the value of the "Unit" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        /// <param name="Unit">Unit of data if the data value is physical quantity.</param>
        public static void SetUnit(DataReference entity, string Unit, Project project)
        {
            new MSExcelRangeDataObjectEntityWriter(entity, project).Unit = Unit;
        }

        /// <summary>
        /// Gets the value of the "ValueQuantityName" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        /// <param name="ValueQuantityName">Name of quantity in the values, if the data value is physical quantity.</param>
        public static string GetValueQuantityName(DataReference entity, IReadDataModel project)
        {
            return new MSExcelRangeDataObjectEntityReader(entity, project).ValueQuantityName;
        }

        /// <summary>
        /// Sets the value of the "ValueQuantityName" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        /// <param name="ValueQuantityName">Name of quantity in the values, if the data value is physical quantity.</param>
        public static void SetValueQuantityName(DataReference entity, string ValueQuantityName, Project project)
        {
            new MSExcelRangeDataObjectEntityWriter(entity, project).ValueQuantityName = ValueQuantityName;
        }

        /// <summary>
        /// Gets the value of the "IsPublished" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        /// <param name="IsPublished">Flag that determines if data is published..</param>
        public static bool GetIsPublished(DataReference entity, IReadDataModel project)
        {
            return new MSExcelRangeDataObjectEntityReader(entity, project).IsPublished;
        }

        /// <summary>
        /// Sets the value of the "IsPublished" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        /// <param name="IsPublished">Flag that determines if data is published..</param>
        public static void SetIsPublished(DataReference entity, bool IsPublished, Project project)
        {
            new MSExcelRangeDataObjectEntityWriter(entity, project).IsPublished = IsPublished;
        }

        /// <summary>
        /// Gets the value of the "IsOutput" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        public static bool GetIsOutput(DataReference entity, IReadDataModel project)
        {
            return new MSExcelRangeDataObjectEntityReader(entity, project).IsOutput;
        }

        /// <summary>
        /// Sets the value of the "IsOutput" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        public static void SetIsOutput(DataReference entity, bool IsOutput, Project project)
        {
            new MSExcelRangeDataObjectEntityWriter(entity, project).IsOutput = IsOutput;
        }

        /// <summary>
        /// Gets the value of the "ExcelFile" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        /// <param name="ExcelFile">Excel file with the named range.</param>
        public static DataReference GetExcelFile(DataReference entity, IReadDataModel project)
        {
            return new MSExcelRangeDataObjectEntityReader(entity, project).ExcelFile;
        }

        /// <summary>
        /// Sets the value of the "ExcelFile" property for an entity of type "MSExcelRangeDataObject".
        /// </summary>
        /// <param name="ExcelFile">Excel file with the named range.</param>
        public static void SetExcelFile(DataReference entity, DataReference ExcelFile, Project project)
        {
            new MSExcelRangeDataObjectEntityWriter(entity, project).ExcelFile = ExcelFile;
        }
    }

    /// <summary>
    /// Writer for the entity MSExcelRangeDataObject.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MSExcelRangeDataObjectEntityWriter : MSExcelRangeDataObjectEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="MSExcelRangeDataObjectEntityWriter"/> class using a <see cref="DataReference"/>
        /// for an entity of type MSExcelRangeDataObject.
        /// </summary>
        /// <param name="entityReference">The <see cref="DataReference"/> to the underlying entity.</param>
        /// <param name="project">The project the entity is in.</param>
        /// <exception cref="ArgumentException">Thrown when <paramref name="entityReference"/> is of the wrong type.</exception>
        public MSExcelRangeDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        /// <summary>
        /// Gets or Sets the value of the "CellRange" property.
        /// </summary>
        /// <remarks>
        /// Named cell range of data.
        /// </remarks>
        public new string CellRange
        {
            get
            {
                return base.CellRange;
            }

            set
            {
                var dict = new Dictionary<string, object>();
                dict.Add("CellRange", value);
                _project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Gets or Sets the value of the "Value" property.
        /// </summary>
        /// <remarks>
        /// Data value of the cell range.
        /// </remarks>
        public new object Value
        {
            get
            {
                return base.Value;
            }

            set
            {
                var dict = new Dictionary<string, object>();
                dict.Add("Value", value);
                _project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Gets or Sets the value of the "Unit" property.
        /// </summary>
        /// <remarks>
        /// Unit of data if the data value is physical quantity.
        /// </remarks>
        public new string Unit
        {
            get
            {
                return base.Unit;
            }

            set
            {
                var dict = new Dictionary<string, object>();
                dict.Add("Unit", value);
                _project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Gets or Sets the value of the "ValueQuantityName" property.
        /// </summary>
        /// <remarks>
        /// Name of quantity in the values, if the data value is physical quantity.
        /// </remarks>
        public new string ValueQuantityName
        {
            get
            {
                return base.ValueQuantityName;
            }

            set
            {
                var dict = new Dictionary<string, object>();
                dict.Add("ValueQuantityName", value);
                _project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Gets or Sets the value of the "IsPublished" property.
        /// </summary>
        /// <remarks>
        /// Flag that determines if data is published..
        /// </remarks>
        public new bool IsPublished
        {
            get
            {
                return base.IsPublished;
            }

            set
            {
                var dict = new Dictionary<string, object>();
                dict.Add("IsPublished", value);
                _project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Gets or Sets the value of the "IsOutput" property.
        /// </summary>
        /// <remarks>
        /// Flag that Idsentifies whether published data is an Output.
        /// </remarks>
        public new bool IsOutput
        {
            get
            {
                return base.IsOutput;
            }

            set
            {
                var dict = new Dictionary<string, object>();
                dict.Add("IsOutput", value);
                _project.SetProperties(_entity, dict);
            }
        }

        /// <summary>
        /// Gets or Sets the value of the "ExcelFile" property.
        /// </summary>
        /// <remarks>
        /// Excel file with the named range.
        /// </remarks>
        public new DataReference ExcelFile
        {
            get
            {
                return base.ExcelFile;
            }

            set
            {
                var dict = new Dictionary<string, object>();
                dict.Add("ExcelFile", value);
                _project.SetProperties(_entity, dict);
            }
        }
    }
}
