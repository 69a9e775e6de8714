namespace Melmedex.DesignXplorer.DataModel {
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ModelDataObjectEntityWriter : ModelDataObjectEntityReader {
        
        private readonly Project _project;
        
        public ModelDataObjectEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project) {
            this._project = project;
        }
        
        public new string ID {
            get {
                return base.ID;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("ID", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new object SolveStatus {
            get {
                return base.SolveStatus;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("SolveStatus", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new object Nature {
            get {
                return base.Nature;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("Nature", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new bool Dirty {
            get {
                return base.Dirty;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("Dirty", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new string DXContextName {
            get {
                return base.DXContextName;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("DXContextName", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new bool HasParent {
            get {
                return base.HasParent;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("HasParent", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new bool Edited {
            get {
                return base.Edited;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("Edited", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new string Caption {
            get {
                return base.Caption;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("Caption", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new string TimeStamp {
            get {
                return base.TimeStamp;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("TimeStamp", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new bool PreserveDesignPoints {
            get {
                return base.PreserveDesignPoints;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("PreserveDesignPoints", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new bool ExportDesignPoints {
            get {
                return base.ExportDesignPoints;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("ExportDesignPoints", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new bool RetainDesignPoints {
            get {
                return base.RetainDesignPoints;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("RetainDesignPoints", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new bool OptimizeUpdateOrder {
            get {
                return base.OptimizeUpdateOrder;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("OptimizeUpdateOrder", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new DataReference DesignPointsStatus {
            get {
                return base.DesignPointsStatus;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("DesignPointsStatus", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new string StateString {
            get {
                return base.StateString;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("StateString", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new string StateDetailsString {
            get {
                return base.StateDetailsString;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("StateDetailsString", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new string CannotRunReasonsString {
            get {
                return base.CannotRunReasonsString;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("CannotRunReasonsString", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new string QuickHelpId {
            get {
                return base.QuickHelpId;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("QuickHelpId", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new int NumberOfRetries {
            get {
                return base.NumberOfRetries;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("NumberOfRetries", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
        
        public new object RetryDelay {
            get {
                return base.RetryDelay;
            }
            set {
                System.Collections.Generic.Dictionary<string, object> propertyValues = new System.Collections.Generic.Dictionary<string, object>();
                propertyValues.Add("RetryDelay", value);
                this._project.SetProperties(this._entity, propertyValues);
            }
        }
    }
}
