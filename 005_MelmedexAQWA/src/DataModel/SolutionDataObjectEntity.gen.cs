#pragma warning disable 1591

using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;

namespace Melmedex.AQWA.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionDataObjectEntityReader
    {
        public const string TypeString = "SolutionDataObject";
        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public SolutionDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SolutionDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public String Caption
        {
            get
            {
                return (string)_project.GetProperty(_entity, "Caption");
            }
        }
        
        public String coordinate
        {
            get
            {
                return (string)_project.GetProperty(_entity, "coordinate");
            }
        }
        
        public DataReference FileReference
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "FileReference");
            }
        }
        
        public String StableHash
        {
            get
            {
                return (string)_project.GetProperty(_entity, "StableHash");
            }
        }
        
        public String PhysicsType
        {
            get
            {
                return (string)_project.GetProperty(_entity, "PhysicsType");
            }
        }
        
        public String AnalysisType
        {
            get
            {
                return (string)_project.GetProperty(_entity, "AnalysisType");
            }
        }
        
        public String SolverType
        {
            get
            {
                return (string)_project.GetProperty(_entity, "SolverType");
            }
        }
        
        public static String GetCaption(DataReference entity, IReadDataModel project)
        {
            return new SolutionDataObjectEntityReader(entity, project).Caption;
        }

        public static void SetCaption(DataReference entity, String Caption, Project project)
        {
            new SolutionDataObjectEntityWriter(entity, project).Caption = Caption;
        }

        public static String Getcoordinate(DataReference entity, IReadDataModel project)
        {
            return new SolutionDataObjectEntityReader(entity, project).coordinate;
        }

        public static void Setcoordinate(DataReference entity, String coordinate, Project project)
        {
            new SolutionDataObjectEntityWriter(entity, project).coordinate = coordinate;
        }

        public static DataReference GetFileReference(DataReference entity, IReadDataModel project)
        {
            return new SolutionDataObjectEntityReader(entity, project).FileReference;
        }

        public static void SetFileReference(DataReference entity, DataReference FileReference, Project project)
        {
            new SolutionDataObjectEntityWriter(entity, project).FileReference = FileReference;
        }

        public static String GetStableHash(DataReference entity, IReadDataModel project)
        {
            return new SolutionDataObjectEntityReader(entity, project).StableHash;
        }

        public static void SetStableHash(DataReference entity, String StableHash, Project project)
        {
            new SolutionDataObjectEntityWriter(entity, project).StableHash = StableHash;
        }

        public static String GetPhysicsType(DataReference entity, IReadDataModel project)
        {
            return new SolutionDataObjectEntityReader(entity, project).PhysicsType;
        }

        public static void SetPhysicsType(DataReference entity, String PhysicsType, Project project)
        {
            new SolutionDataObjectEntityWriter(entity, project).PhysicsType = PhysicsType;
        }

        public static String GetAnalysisType(DataReference entity, IReadDataModel project)
        {
            return new SolutionDataObjectEntityReader(entity, project).AnalysisType;
        }

        public static void SetAnalysisType(DataReference entity, String AnalysisType, Project project)
        {
            new SolutionDataObjectEntityWriter(entity, project).AnalysisType = AnalysisType;
        }

        public static String GetSolverType(DataReference entity, IReadDataModel project)
        {
            return new SolutionDataObjectEntityReader(entity, project).SolverType;
        }

        public static void SetSolverType(DataReference entity, String SolverType, Project project)
        {
            new SolutionDataObjectEntityWriter(entity, project).SolverType = SolverType;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionDataObjectEntityWriter : SolutionDataObjectEntityReader
    {
        readonly Project _project;

        public SolutionDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new String Caption
        {
            get
            {
                return base.Caption;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>{{"Caption", value}});
            }
        }
        
        public new String coordinate
        {
            get
            {
                return base.coordinate;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>{{"coordinate", value}});
            }
        }
        
        public new DataReference FileReference
        {
            get
            {
                return base.FileReference;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>{{"FileReference", value}});
            }
        }
        
        public new String StableHash
        {
            get
            {
                return base.StableHash;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>{{"StableHash", value}});
            }
        }
        
        public new String PhysicsType
        {
            get
            {
                return base.PhysicsType;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>{{"PhysicsType", value}});
            }
        }
        
        public new String AnalysisType
        {
            get
            {
                return base.AnalysisType;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>{{"AnalysisType", value}});
            }
        }
        
        public new String SolverType
        {
            get
            {
                return base.SolverType;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>{{"SolverType", value}});
            }
        }
    }
}

#pragma warning restore 1591
