namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionComponentPropertiesEntityReader
    {
        public const string TypeString = "SolutionComponentProperties";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public SolutionComponentPropertiesEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SolutionComponentProperties, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public object UpdateOption
        {
            get { return _project.GetProperty(_entity, "UpdateOption"); }
        }

        public string CommandLineOptions
        {
            get { return (string)_project.GetProperty(_entity, "CommandLineOptions"); }
        }

        public static object GetUpdateOption(DataReference entity, IReadDataModel project)
        {
            return new SolutionComponentPropertiesEntityReader(entity, project).UpdateOption;
        }

        public static void SetUpdateOption(DataReference entity, object UpdateOption, Project project)
        {
            new SolutionComponentPropertiesEntityWriter(entity, project).UpdateOption = UpdateOption;
        }

        public static string GetCommandLineOptions(DataReference entity, IReadDataModel project)
        {
            return new SolutionComponentPropertiesEntityReader(entity, project).CommandLineOptions;
        }

        public static void SetCommandLineOptions(DataReference entity, string CommandLineOptions, Project project)
        {
            new SolutionComponentPropertiesEntityWriter(entity, project).CommandLineOptions = CommandLineOptions;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionComponentPropertiesEntityWriter : SolutionComponentPropertiesEntityReader
    {
        private readonly Project _project;

        public SolutionComponentPropertiesEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new object UpdateOption
        {
            get { return base.UpdateOption; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("UpdateOption", value);
                _project.SetProperties(_entity, e);
            }
        }

        public new string CommandLineOptions
        {
            get { return base.CommandLineOptions; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("CommandLineOptions", value);
                _project.SetProperties(_entity, e);
            }
        }
    }
}
