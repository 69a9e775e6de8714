using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;
using System.CodeDom.Compiler;
namespace Melmedex.MSExcel.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MSExcelFileDataObjectEntityWriter : MSExcelFileDataObjectEntityReader
    {
        private readonly Project _project;
        public MSExcelFileDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        public new string OriginalFilePath
        {
            get { return base.OriginalFilePath; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{ { "OriginalFilePath", value }}); }
        }
        public new string FileName
        {
            get { return base.FileName; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{ { "FileName", value }}); }
        }
        public new object State
        {
            get { return base.State; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{ { "State", value }}); }
        }
        public new string ErrorMessage
        {
            get { return base.ErrorMessage; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{ { "ErrorMessage", value }}); }
        }
        public new Melmedex.Core.DataModel.DataReference FileReference
        {
            get { return base.FileReference; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{ { "FileReference", value }}); }
        }
        public new bool UseMacro
        {
            get { return base.UseMacro; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{ { "UseMacro", value }}); }
        }
        public new string MacroName
        {
            get { return base.MacroName; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{ { "MacroName", value }}); }
        }
    }
}
