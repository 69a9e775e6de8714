using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;

//
//The file is auto-generated.
//Please do not edit it manually.
//

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// Class for Reading the entity : SimulationConnection
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationConnectionEntityReader
    {
        #region  Fields

        public const string TypeString = "SimulationConnection";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        #endregion

        #region  Constructors

        public SimulationConnectionEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SimulationConnection, got "+ entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        #endregion

        #region  Properties

        /// <summary>
        /// _IsAssemblyMeshingProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public Boolean _IsAssemblyMeshing
        {
            get { return (Boolean)_project.GetProperty(_entity,"_IsAssemblyMeshing"); }
        }

        /// <summary>
        /// _MeshingSolverSettingProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public System.Int32 _MeshingSolverSetting
        {
            get { return (System.Int32)_project.GetProperty(_entity,"_MeshingSolverSetting"); }
        }

        /// <summary>
        /// CaptionProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string Caption
        {
            get { return (string)_project.GetProperty(_entity,"Caption"); }
        }

        /// <summary>
        /// EventIdToDataReferenceMapProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public System.Collections.Generic.Dictionary<System.Int32, DataReference> EventIdToDataReferenceMap
        {
            get { return (System.Collections.Generic.Dictionary<System.Int32, DataReference>)_project.GetProperty(_entity,"EventIdToDataReferenceMap"); }
        }

        /// <summary>
        /// DSIdToDataReferenceMapProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public object DSIdToDataReferenceMap
        {
            get { return _project.GetProperty(_entity,"DSIdToDataReferenceMap"); }
        }

        /// <summary>
        /// AttributesProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public System.Collections.Generic.Dictionary<string, List<string>> Attributes
        {
            get { return (System.Collections.Generic.Dictionary<string, List<string>>)_project.GetProperty(_entity,"Attributes"); }
        }

        #endregion
        #region  Methods

        /// <summary>
        /// pure interface pass through for property _IsAssemblyMeshingProperty
        /// </summary>
        public static Boolean Get_IsAssemblyMeshing(DataReference entity, IReadDataModel project)
        {
            return new SimulationConnectionEntityReader(entity,project)._IsAssemblyMeshing;
        }
        /// <summary>
        /// pure interface pass through for property _IsAssemblyMeshingProperty
        /// </summary>
        public static void Set_IsAssemblyMeshing(DataReference entity, Boolean _IsAssemblyMeshing, Project project)
        {
            new SimulationConnectionEntityWriter(entity,project)._IsAssemblyMeshing = _IsAssemblyMeshing;
        }
        /// <summary>
        /// pure interface pass through for property _MeshingSolverSettingProperty
        /// </summary>
        public static System.Int32 Get_MeshingSolverSetting(DataReference entity, IReadDataModel project)
        {
            return new SimulationConnectionEntityReader(entity,project)._MeshingSolverSetting;
        }
        /// <summary>
        /// pure interface pass through for property _MeshingSolverSettingProperty
        /// </summary>
        public static void Set_MeshingSolverSetting(DataReference entity, System.Int32 _MeshingSolverSetting, Project project)
        {
            new SimulationConnectionEntityWriter(entity,project)._MeshingSolverSetting = _MeshingSolverSetting;
        }
        /// <summary>
        /// pure interface pass through for property CaptionProperty
        /// </summary>
        public static string GetCaption(DataReference entity, IReadDataModel project)
        {
            return new SimulationConnectionEntityReader(entity,project).Caption;
        }
        /// <summary>
        /// pure interface pass through for property CaptionProperty
        /// </summary>
        public static void SetCaption(DataReference entity, string Caption, Project project)
        {
            new SimulationConnectionEntityWriter(entity,project).Caption = Caption;
        }
        /// <summary>
        /// pure interface pass through for property EventIdToDataReferenceMapProperty
        /// </summary>
        public static System.Collections.Generic.Dictionary<System.Int32, DataReference> GetEventIdToDataReferenceMap(DataReference entity, IReadDataModel project)
        {
            return new SimulationConnectionEntityReader(entity,project).EventIdToDataReferenceMap;
        }
        /// <summary>
        /// pure interface pass through for property EventIdToDataReferenceMapProperty
        /// </summary>
        public static void SetEventIdToDataReferenceMap(DataReference entity, System.Collections.Generic.Dictionary<System.Int32, DataReference> EventIdToDataReferenceMap, Project project)
        {
            new SimulationConnectionEntityWriter(entity,project).EventIdToDataReferenceMap = EventIdToDataReferenceMap;
        }
        /// <summary>
        /// pure interface pass through for property DSIdToDataReferenceMapProperty
        /// </summary>
        public static object GetDSIdToDataReferenceMap(DataReference entity, IReadDataModel project)
        {
            return new SimulationConnectionEntityReader(entity,project).DSIdToDataReferenceMap;
        }
        /// <summary>
        /// pure interface pass through for property DSIdToDataReferenceMapProperty
        /// </summary>
        public static void SetDSIdToDataReferenceMap(DataReference entity, object DSIdToDataReferenceMap, Project project)
        {
            new SimulationConnectionEntityWriter(entity,project).DSIdToDataReferenceMap = DSIdToDataReferenceMap;
        }
        /// <summary>
        /// pure interface pass through for property AttributesProperty
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, List<string>> GetAttributes(DataReference entity, IReadDataModel project)
        {
            return new SimulationConnectionEntityReader(entity,project).Attributes;
        }
        /// <summary>
        /// pure interface pass through for property AttributesProperty
        /// </summary>
        public static void SetAttributes(DataReference entity, System.Collections.Generic.Dictionary<string, List<string>> Attributes, Project project)
        {
            new SimulationConnectionEntityWriter(entity,project).Attributes = Attributes;
        }

        #endregion
    }

    /// <summary>
    /// Class for Writing the entity : SimulationConnection
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationConnectionEntityWriter : SimulationConnectionEntityReader 
    {
        #region  Fields

        private readonly Project _project;

        #endregion
        #region  Constructors

        public SimulationConnectionEntityWriter(DataReference entityReference, Project project) : base(entityReference, project) 
        {
            _project = project;
        }

        #endregion

        #region  Properties

        /// <summary>
        /// _IsAssemblyMeshingProperty for the entity  - Setter is public - Client settable Property
        /// </summary>
        public new Boolean _IsAssemblyMeshing
        {
            get { return base._IsAssemblyMeshing; }
            set
            {
                Dictionary<string,object> properties= new Dictionary<string,object>();
                properties.Add("_IsAssemblyMeshing",value);
                _project.SetProperties(_entity,properties);
            }
        }

        /// <summary>
        /// _MeshingSolverSettingProperty for the entity  - Setter is public - Client settable Property
        /// </summary>
        public new System.Int32 _MeshingSolverSetting
        {
            get { return base._MeshingSolverSetting; }
            set
            {
                Dictionary<string,object> properties= new Dictionary<string,object>();
                properties.Add("_MeshingSolverSetting",value);
                _project.SetProperties(_entity,properties);
            }
        }

        /// <summary>
        /// CaptionProperty for the entity  - Setter is public - Client settable Property
        /// </summary>
        public new string Caption
        {
            get { return base.Caption; }
            set
            {
                Dictionary<string,object> properties= new Dictionary<string,object>();
                properties.Add("Caption",value);
                _project.SetProperties(_entity,properties);
            }
        }

        /// <summary>
        /// EventIdToDataReferenceMapProperty for the entity  - Setter is public - Client settable Property
        /// </summary>
        public new System.Collections.Generic.Dictionary<System.Int32, DataReference> EventIdToDataReferenceMap
        {
            get { return base.EventIdToDataReferenceMap; }
            set
            {
                Dictionary<string,object> properties= new Dictionary<string,object>();
                properties.Add("EventIdToDataReferenceMap",value);
                _project.SetProperties(_entity,properties);
            }
        }

        /// <summary>
        /// DSIdToDataReferenceMapProperty for the entity  - Setter is public - Client settable Property
        /// </summary>
        public new object DSIdToDataReferenceMap
        {
            get { return base.DSIdToDataReferenceMap; }
            set
            {
                Dictionary<string,object> properties= new Dictionary<string,object>();
                properties.Add("DSIdToDataReferenceMap",value);
                _project.SetProperties(_entity,properties);
            }
        }

        /// <summary>
        /// AttributesProperty for the entity  - Setter is public - Client settable Property
        /// </summary>
        public new System.Collections.Generic.Dictionary<string, List<string>> Attributes
        {
            get { return base.Attributes; }
            set
            {
                Dictionary<string,object> properties= new Dictionary<string,object>();
                properties.Add("Attributes",value);
                _project.SetProperties(_entity,properties);
            }
        }

        #endregion
    }
}
