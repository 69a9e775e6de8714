#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

#endregion

namespace Melmedex.Simulation.Core.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationConnectionEntityReader
    {
        public const string TypeString = "SimulationConnection";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SimulationConnectionEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SimulationConnection, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public string Caption
        {
            get { return (string)_project.GetProperty(_entity, "Caption"); }
        }

        /// <summary>
        /// Gets the data reference that is registered to an event id.
        /// </summary>
        public Dictionary<int, DataReference> EventIdToDataReferenceMap
        {
            get { return (Dictionary<int, DataReference>)_project.GetProperty(_entity, "EventIdToDataReferenceMap"); }
        }

        public object DSIdToDataReferenceMap
        {
            get { return _project.GetProperty(_entity, "DSIdToDataReferenceMap"); }
        }

        public Dictionary<string, List<string>> Attributes
        {
            get { return (Dictionary<string, List<string>>)_project.GetProperty(_entity, "Attributes"); }
        }

        public static string GetCaption(DataReference entity, IReadDataModel project)
        {
            return new SimulationConnectionEntityReader(entity, project).Caption;
        }

        public static void SetCaption(DataReference entity, string Caption, Project project)
        {
            new SimulationConnectionEntityWriter(entity, project).Caption = Caption;
        }

        public static Dictionary<int, DataReference> GetEventIdToDataReferenceMap(DataReference entity, IReadDataModel project)
        {
            return new SimulationConnectionEntityReader(entity, project).EventIdToDataReferenceMap;
        }

        public static void SetEventIdToDataReferenceMap(DataReference entity, Dictionary<int, DataReference> EventIdToDataReferenceMap, Project project)
        {
            new SimulationConnectionEntityWriter(entity, project).EventIdToDataReferenceMap = EventIdToDataReferenceMap;
        }

        public static object GetDSIdToDataReferenceMap(DataReference entity, IReadDataModel project)
        {
            return new SimulationConnectionEntityReader(entity, project).DSIdToDataReferenceMap;
        }

        public static void SetDSIdToDataReferenceMap(DataReference entity, object DSIdToDataReferenceMap, Project project)
        {
            new SimulationConnectionEntityWriter(entity, project).DSIdToDataReferenceMap = DSIdToDataReferenceMap;
        }

        public static Dictionary<string, List<string>> GetAttributes(DataReference entity, IReadDataModel project)
        {
            return new SimulationConnectionEntityReader(entity, project).Attributes;
        }

        public static void SetAttributes(DataReference entity, Dictionary<string, List<string>> Attributes, Project project)
        {
            new SimulationConnectionEntityWriter(entity, project).Attributes = Attributes;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationConnectionEntityWriter : SimulationConnectionEntityReader
    {
        private readonly Project _project;

        public SimulationConnectionEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new string Caption
        {
            get { return base.Caption; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "Caption", value } }); }
        }

        /// <summary>
        /// Gets or sets the data reference that is registered to an event id.
        /// </summary>
        public new Dictionary<int, DataReference> EventIdToDataReferenceMap
        {
            get { return base.EventIdToDataReferenceMap; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "EventIdToDataReferenceMap", value } }); }
        }

        public new object DSIdToDataReferenceMap
        {
            get { return base.DSIdToDataReferenceMap; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "DSIdToDataReferenceMap", value } }); }
        }

        public new Dictionary<string, List<string>> Attributes
        {
            get { return base.Attributes; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "Attributes", value } }); }
        }
    }
}
