namespace Melmedex.IcePak.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.Runtime.CompilerServices;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IcePakProjectDataObjectEntityReader
    {
        public const string TypeString = "IcePakProjectDataObject";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public IcePakProjectDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type IcePakProjectDataObject, got " + entityReference.Type, "entityReference");
            }
            this._entity = entityReference;
            this._project = project;
        }

        public static DataReference GetData(DataReference entity, IReadDataModel project)
        {
            return new IcePakProjectDataObjectEntityReader(entity, project).Data;
        }

        public static string GetExistingProject(DataReference entity, IReadDataModel project)
        {
            return new IcePakProjectDataObjectEntityReader(entity, project).ExistingProject;
        }

        public static object GetKey(DataReference entity, IReadDataModel project)
        {
            return new IcePakProjectDataObjectEntityReader(entity, project).Key;
        }

        public static string GetProject(DataReference entity, IReadDataModel project)
        {
            return new IcePakProjectDataObjectEntityReader(entity, project).Project;
        }

        public static void SetData(DataReference entity, DataReference Data, Project project)
        {
            new IcePakProjectDataObjectEntityWriter(entity, project).Data = Data;
        }

        public static void SetExistingProject(DataReference entity, string ExistingProject, Project project)
        {
            new IcePakProjectDataObjectEntityWriter(entity, project).ExistingProject = ExistingProject;
        }

        public static void SetKey(DataReference entity, object Key, Project project)
        {
            new IcePakProjectDataObjectEntityWriter(entity, project).Key = Key;
        }

        public static void SetProject(DataReference entity, string Project, Project project)
        {
            new IcePakProjectDataObjectEntityWriter(entity, project).Project = Project;
        }

        public DataReference Data
        {
            get
            {
                return (DataReference) this._project.GetProperty(this._entity, "Data");
            }
        }

        public string ExistingProject
        {
            get
            {
                return (string) this._project.GetProperty(this._entity, "ExistingProject");
            }
        }

        public object Key
        {
            get
            {
                return this._project.GetProperty(this._entity, "Key");
            }
        }

        public string Project
        {
            get
            {
                return (string) this._project.GetProperty(this._entity, "Project");
            }
        }
    }
}
