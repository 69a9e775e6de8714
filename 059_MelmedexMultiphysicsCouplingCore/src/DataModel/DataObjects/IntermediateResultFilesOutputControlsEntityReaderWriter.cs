namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IntermediateResultFilesOutputControlsEntityReader
    {
        public const string TypeString = "IntermediateResultFilesOutputControls";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public IntermediateResultFilesOutputControlsEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type IntermediateResultFilesOutputControls, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public object OutputFrequency
        {
            get { return _project.GetProperty(_entity, "OutputFrequency"); }
        }

        public int StepInterval
        {
            get { return (int)_project.GetProperty(_entity, "StepInterval"); }
        }

        public object ObjectState
        {
            get { return _project.GetProperty(_entity, "ObjectState"); }
        }

        public Dictionary<string, string> Messages
        {
            get { return (Dictionary<string, string>)_project.GetProperty(_entity, "Messages"); }
        }

        public Dictionary<string, string> Errors
        {
            get { return (Dictionary<string, string>)_project.GetProperty(_entity, "Errors"); }
        }

        public static object GetOutputFrequency(DataReference entity, IReadDataModel project)
        {
            return new IntermediateResultFilesOutputControlsEntityReader(entity, project).OutputFrequency;
        }

        public static void SetOutputFrequency(DataReference entity, object OutputFrequency, Project project)
        {
            new IntermediateResultFilesOutputControlsEntityWriter(entity, project).OutputFrequency = OutputFrequency;
        }

        public static int GetStepInterval(DataReference entity, IReadDataModel project)
        {
            return new IntermediateResultFilesOutputControlsEntityReader(entity, project).StepInterval;
        }

        public static void SetStepInterval(DataReference entity, int StepInterval, Project project)
        {
            new IntermediateResultFilesOutputControlsEntityWriter(entity, project).StepInterval = StepInterval;
        }

        public static object GetObjectState(DataReference entity, IReadDataModel project)
        {
            return new IntermediateResultFilesOutputControlsEntityReader(entity, project).ObjectState;
        }

        public static void SetObjectState(DataReference entity, object ObjectState, Project project)
        {
            new IntermediateResultFilesOutputControlsEntityWriter(entity, project).ObjectState = ObjectState;
        }

        public static Dictionary<string, string> GetMessages(DataReference entity, IReadDataModel project)
        {
            return new IntermediateResultFilesOutputControlsEntityReader(entity, project).Messages;
        }

        public static void SetMessages(DataReference entity, Dictionary<string, string> Messages, Project project)
        {
            new IntermediateResultFilesOutputControlsEntityWriter(entity, project).Messages = Messages;
        }

        public static Dictionary<string, string> GetErrors(DataReference entity, IReadDataModel project)
        {
            return new IntermediateResultFilesOutputControlsEntityReader(entity, project).Errors;
        }

        public static void SetErrors(DataReference entity, Dictionary<string, string> Errors, Project project)
        {
            new IntermediateResultFilesOutputControlsEntityWriter(entity, project).Errors = Errors;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IntermediateResultFilesOutputControlsEntityWriter : IntermediateResultFilesOutputControlsEntityReader
    {
        private readonly Project _project;

        public IntermediateResultFilesOutputControlsEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new object OutputFrequency
        {
            get { return base.OutputFrequency; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("OutputFrequency", value);
                _project.SetProperties(_entity, e);
            }
        }

        public new int StepInterval
        {
            get { return base.StepInterval; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("StepInterval", value);
                _project.SetProperties(_entity, e);
            }
        }

        public new object ObjectState
        {
            get { return base.ObjectState; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("ObjectState", value);
                _project.SetProperties(_entity, e);
            }
        }

        public new Dictionary<string, string> Messages
        {
            get { return base.Messages; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("Messages", value);
                _project.SetProperties(_entity, e);
            }
        }

        public new Dictionary<string, string> Errors
        {
            get { return base.Errors; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("Errors", value);
                _project.SetProperties(_entity, e);
            }
        }
    }
}
