using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MSExcel.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class MSExcelFileDataObjectEntityProperties
    {
        public const string OriginalFilePath = "OriginalFilePath";
        public const string FileName = "FileName";
        public const string State = "State";
        public const string ErrorMessage = "ErrorMessage";
        public const string FileReference = "FileReference";
        public const string UseMacro = "UseMacro";
        public const string MacroName = "MacroName";
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class MSExcelRangeDataObjectEntityProperties
    {
        public const string CellRange = "CellRange";
        public const string Value = "Value";
        public const string Unit = "Unit";
        public const string ValueQuantityName = "ValueQuantityName";
        public const string IsPublished = "IsPublished";
        public const string IsOutput = "IsOutput";
        public const string ExcelFile = "ExcelFile";
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class MSExcelSetupDataObjectEntityProperties
    {
        public const string NamedRangeKey = "NamedRangeKey";
        public const string ExcelVersion = "ExcelVersion";
        public const string ExcelStatus = "ExcelStatus";
        public const string UnitSystemName = "UnitSystemName";
    }
}
