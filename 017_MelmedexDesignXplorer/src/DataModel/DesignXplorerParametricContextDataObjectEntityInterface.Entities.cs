namespace Melmedex.DesignXplorer.DataModel {
    
    // Melmedex.DesignXplorer.DataModel.ParametricContextDataObject
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParametricContextDataObjectEntityReader {
        
        public const string TypeString = "ParametricContextDataObject";
        
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        public ParametricContextDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(string.Format("Expected entity of type ParametricContextDataObject, got {0}", entityReference.Type), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        public string ID {
            get {
                return ((string)(_project.GetProperty(_entity, "ID")));
            }
        }
        
        public object ParameterSet {
            get {
                return _project.GetProperty(_entity, "ParameterSet");
            }
        }
        
        public object ParameterSetChanged {
            get {
                return _project.GetProperty(_entity, "ParameterSetChanged");
            }
        }
        
        public object ApprovedGeneratedDataTimeStamp {
            get {
                return _project.GetProperty(_entity, "ApprovedGeneratedDataTimeStamp");
            }
        }
        
        public static string GetID(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParametricContextDataObjectEntityReader(entity, project).ID;
        }
        
        public static void SetID(Melmedex.Core.DataModel.DataReference entity, string ID, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParametricContextDataObjectEntityWriter(entity, project).ID = ID;
        }
        
        public static object GetParameterSet(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParametricContextDataObjectEntityReader(entity, project).ParameterSet;
        }
        
        public static void SetParameterSet(Melmedex.Core.DataModel.DataReference entity, object ParameterSet, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParametricContextDataObjectEntityWriter(entity, project).ParameterSet = ParameterSet;
        }
        
        public static object GetParameterSetChanged(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParametricContextDataObjectEntityReader(entity, project).ParameterSetChanged;
        }
        
        public static void SetParameterSetChanged(Melmedex.Core.DataModel.DataReference entity, object ParameterSetChanged, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParametricContextDataObjectEntityWriter(entity, project).ParameterSetChanged = ParameterSetChanged;
        }
        
        public static object GetApprovedGeneratedDataTimeStamp(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new ParametricContextDataObjectEntityReader(entity, project).ApprovedGeneratedDataTimeStamp;
        }
        
        public static void SetApprovedGeneratedDataTimeStamp(Melmedex.Core.DataModel.DataReference entity, object ApprovedGeneratedDataTimeStamp, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new ParametricContextDataObjectEntityWriter(entity, project).ApprovedGeneratedDataTimeStamp = ApprovedGeneratedDataTimeStamp;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParametricContextDataObjectEntityWriter : ParametricContextDataObjectEntityReader {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        public ParametricContextDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : 
                base(entityReference, project) {
            _project = project;
        }
        
        public new string ID {
            get {
                return base.ID;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("ID", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object ParameterSet {
            get {
                return base.ParameterSet;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("ParameterSet", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object ParameterSetChanged {
            get {
                return base.ParameterSetChanged;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("ParameterSetChanged", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object ApprovedGeneratedDataTimeStamp {
            get {
                return base.ApprovedGeneratedDataTimeStamp;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("ApprovedGeneratedDataTimeStamp", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
