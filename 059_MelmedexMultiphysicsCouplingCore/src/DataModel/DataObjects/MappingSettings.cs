namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MappingSettingsEntityReader
    {
        public const string TypeString = "MappingSettings";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public MappingSettingsEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type MappingSettings, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public object Control
        {
            get { return _project.GetProperty(_entity, "Control"); }
        }

        public object Profile
        {
            get { return _project.GetProperty(_entity, "Profile"); }
        }

        public object Weighing
        {
            get { return _project.GetProperty(_entity, "Weighing"); }
        }

        public static object GetControl(DataReference entity, IReadDataModel project)
        {
            return new MappingSettingsEntityReader(entity, project).Control;
        }

        public static void SetControl(DataReference entity, object Control, Project project)
        {
            new MappingSettingsEntityWriter(entity, project).Control = Control;
        }

        public static object GetProfile(DataReference entity, IReadDataModel project)
        {
            return new MappingSettingsEntityReader(entity, project).Profile;
        }

        public static void SetProfile(DataReference entity, object Profile, Project project)
        {
            new MappingSettingsEntityWriter(entity, project).Profile = Profile;
        }

        public static object GetWeighing(DataReference entity, IReadDataModel project)
        {
            return new MappingSettingsEntityReader(entity, project).Weighing;
        }

        public static void SetWeighing(DataReference entity, object Weighing, Project project)
        {
            new MappingSettingsEntityWriter(entity, project).Weighing = Weighing;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MappingSettingsEntityWriter : MappingSettingsEntityReader
    {
        private readonly Project _project;

        public MappingSettingsEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new object Control
        {
            get { return base.Control; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("Control", value);
                _project.SetProperties(_entity, e);
            }
        }

        public new object Profile
        {
            get { return base.Profile; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("Profile", value);
                _project.SetProperties(_entity, e);
            }
        }

        public new object Weighing
        {
            get { return base.Weighing; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("Weighing", value);
                _project.SetProperties(_entity, e);
            }
        }
    }
}
