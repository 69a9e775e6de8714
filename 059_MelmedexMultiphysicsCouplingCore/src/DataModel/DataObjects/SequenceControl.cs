namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SequenceControlEntityReader
    {
        public const string TypeString = "SequenceControl";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public SequenceControlEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SequenceControl, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public Dictionary<DataReference, int> Sequence
        {
            get { return (Dictionary<DataReference, int>)_project.GetProperty(_entity, "Sequence"); }
        }

        public static Dictionary<DataReference, int> GetSequence(DataReference entity, IReadDataModel project)
        {
            return new SequenceControlEntityReader(entity, project).Sequence;
        }

        public static void SetSequence(DataReference entity, Dictionary<DataReference, int> Sequence, Project project)
        {
            new SequenceControlEntityWriter(entity, project).Sequence = Sequence;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SequenceControlEntityWriter : SequenceControlEntityReader
    {
        private readonly Project _project;

        public SequenceControlEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new Dictionary<DataReference, int> Sequence
        {
            get { return base.Sequence; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("Sequence", value);
                _project.SetProperties(_entity, e);
            }
        }
    }
}
