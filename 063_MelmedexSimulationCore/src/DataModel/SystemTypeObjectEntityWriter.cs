using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Provides access to read-write data stored in a SystemTypeObject entity.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemTypeObjectEntityWriter : SystemTypeObjectEntityReader
    {
        private readonly Project _project;

        public SystemTypeObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new string PhysicsType
        {
            get => base.PhysicsType;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "PhysicsType", value }
            });
        }

        public new string AnalysisType
        {
            get => base.AnalysisType;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "AnalysisType", value }
            });
        }

        public new string SolverType
        {
            get => base.SolverType;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "SolverType", value }
            });
        }

        public new string PhysicsTypeDisplayString
        {
            get => base.PhysicsTypeDisplayString;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "PhysicsTypeDisplayString", value }
            });
        }

        public new string AnalysisTypeDisplayString
        {
            get => base.AnalysisTypeDisplayString;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "AnalysisTypeDisplayString", value }
            });
        }

        public new string SolverTypeDisplayString
        {
            get => base.SolverTypeDisplayString;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "SolverTypeDisplayString", value }
            });
        }

        public new string SystemTypeCombination
        {
            get => base.SystemTypeCombination;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "SystemTypeCombination", value }
            });
        }

        public new string DelimitedSystemTypeCominbation
        {
            get => base.DelimitedSystemTypeCominbation;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "DelimitedSystemTypeCominbation", value }
            });
        }

        public new string SetupEntityType
        {
            get => base.SetupEntityType;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "SetupEntityType", value }
            });
        }

        public new string SolutionEntityType
        {
            get => base.SolutionEntityType;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "SolutionEntityType", value }
            });
        }

        public new string ResultsEntityType
        {
            get => base.ResultsEntityType;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "ResultsEntityType", value }
            });
        }

        public new string SetupDataEntityType
        {
            get => base.SetupDataEntityType;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "SetupDataEntityType", value }
            });
        }

        public new string SolutionDataEntityType
        {
            get => base.SolutionDataEntityType;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "SolutionDataEntityType", value }
            });
        }

        public new string ResultsDataEntityType
        {
            get => base.ResultsDataEntityType;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "ResultsDataEntityType", value }
            });
        }

        public new string Id
        {
            get => base.Id;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "Id", value }
            });
        }

        public new string SystemName
        {
            get => base.SystemName;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "SystemName", value }
            });
        }

        public new string SystemID
        {
            get => base.SystemID;
            set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {
                { "SystemID", value }
            });
        }

    }
}
