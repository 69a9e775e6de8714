using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
namespace Melmedex.MSExcel.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MSExcelFileDataObjectEntityReader
    {
        public const string TypeString = "MSExcelFile";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        public MSExcelFileDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString) throw new System.ArgumentException(string.Format("Expected entity of type MSExcelFile, got {0}", entityReference.Type), nameof(entityReference));
            _entity = entityReference;
            _project = project;
        }
        public string OriginalFilePath { get { return (string)_project.GetProperty(_entity, "OriginalFilePath"); } }
        public string FileName { get { return (string)_project.GetProperty(_entity, "FileName"); } }
        public object State { get { return _project.GetProperty(_entity, "State"); } }
        public string ErrorMessage { get { return (string)_project.GetProperty(_entity, "ErrorMessage"); } }
        public Melmedex.Core.DataModel.DataReference FileReference { get { return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "FileReference"); } }
        public bool UseMacro { get { return (bool)_project.GetProperty(_entity, "UseMacro"); } }
        public string MacroName { get { return (string)_project.GetProperty(_entity, "MacroName"); } }
        public static string GetOriginalFilePath(DataReference entity, IReadDataModel project)
        {
            return new MSExcelFileDataObjectEntityReader(entity, project).OriginalFilePath;
        }
        public static void SetOriginalFilePath(DataReference entity, string OriginalFilePath, Project project)
        {
            new MSExcelFileDataObjectEntityWriter(entity, project).OriginalFilePath = OriginalFilePath;
        }
        public static string GetFileName(DataReference entity, IReadDataModel project)
        {
            return new MSExcelFileDataObjectEntityReader(entity, project).FileName;
        }
        public static void SetFileName(DataReference entity, string FileName, Project project)
        {
            new MSExcelFileDataObjectEntityWriter(entity, project).FileName = FileName;
        }
        public static object GetState(DataReference entity, IReadDataModel project)
        {
            return new MSExcelFileDataObjectEntityReader(entity, project).State;
        }
        public static void SetState(DataReference entity, object State, Project project)
        {
            new MSExcelFileDataObjectEntityWriter(entity, project).State = State;
        }
        public static string GetErrorMessage(DataReference entity, IReadDataModel project)
        {
            return new MSExcelFileDataObjectEntityReader(entity, project).ErrorMessage;
        }
        public static void SetErrorMessage(DataReference entity, string ErrorMessage, Project project)
        {
            new MSExcelFileDataObjectEntityWriter(entity, project).ErrorMessage = ErrorMessage;
        }
        public static Melmedex.Core.DataModel.DataReference GetFileReference(DataReference entity, IReadDataModel project)
        {
            return new MSExcelFileDataObjectEntityReader(entity, project).FileReference;
        }
        public static void SetFileReference(DataReference entity, Melmedex.Core.DataModel.DataReference FileReference, Project project)
        {
            new MSExcelFileDataObjectEntityWriter(entity, project).FileReference = FileReference;
        }
        public static bool GetUseMacro(DataReference entity, IReadDataModel project)
        {
            return new MSExcelFileDataObjectEntityReader(entity, project).UseMacro;
        }
        public static void SetUseMacro(DataReference entity, bool UseMacro, Project project)
        {
            new MSExcelFileDataObjectEntityWriter(entity, project).UseMacro = UseMacro;
        }
        public static string GetMacroName(DataReference entity, IReadDataModel project)
        {
            return new MSExcelFileDataObjectEntityReader(entity, project).MacroName;
        }
        public static void SetMacroName(DataReference entity, string MacroName, Project project)
        {
            new MSExcelFileDataObjectEntityWriter(entity, project).MacroName = MacroName;
        }
    }
}
