using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionInformationEntityReader
    {
        public const String TypeString = "SolutionInformation";
    
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
    
        public SolutionInformationEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type SolutionInformation, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }
    
        public String FilePath
        {
            get { return (String)(_project.GetProperty(_entity, "FilePath")); }
        }
        public String RelativePath
        {
            get { return (String)(_project.GetProperty(_entity, "RelativePath")); }
        }
        public bool IsDefault
        {
            get { return (bool)(_project.GetProperty(_entity, "IsDefault")); }
        }
        public DataReference Participant
        {
            get { return (DataReference)(_project.GetProperty(_entity, "Participant")); }
        }
    	
        public static String GetFilePath(DataReference entity, IReadDataModel project)
        { return new SolutionInformationEntityReader(entity, project).FilePath; }
        public static void SetFilePath(DataReference entity, String FilePath, Project project)
        { new SolutionInformationEntityWriter(entity, project).FilePath = FilePath; }
    	
        public static String GetRelativePath(DataReference entity, IReadDataModel project)
        { return new SolutionInformationEntityReader(entity, project).RelativePath; }
        public static void SetRelativePath(DataReference entity, String RelativePath, Project project)
        { new SolutionInformationEntityWriter(entity, project).RelativePath = RelativePath; }
    	
        public static bool GetIsDefault(DataReference entity, IReadDataModel project)
        { return new SolutionInformationEntityReader(entity, project).IsDefault; }
        public static void SetIsDefault(DataReference entity, bool IsDefault, Project project)
        { new SolutionInformationEntityWriter(entity, project).IsDefault = IsDefault; }
    	
        public static DataReference GetParticipant(DataReference entity, IReadDataModel project)
        { return new SolutionInformationEntityReader(entity, project).Participant; }
        public static void SetParticipant(DataReference entity, DataReference Participant, Project project)
        { new SolutionInformationEntityWriter(entity, project).Participant = Participant; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionInformationEntityWriter
        : SolutionInformationEntityReader
    {
        private readonly Project _project;
        public SolutionInformationEntityWriter(DataReference entityReference, Project project)
        : base(entityReference, project)
        { _project = project; }
        public new String FilePath
        {
    		get { return base.FilePath; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{{"FilePath", value}}); } 
        }
        public new String RelativePath
        {
    		get { return base.RelativePath; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{{"RelativePath", value}}); } 
        }
        public new bool IsDefault
        {
    		get { return base.IsDefault; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{{"IsDefault", value}}); } 
        }
        public new DataReference Participant
        {
    		get { return base.Participant; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{{"Participant", value}}); } 
        }
    }
}
