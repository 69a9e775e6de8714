using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RomBuilderModelDataObjectEntityWriter : RomBuilderModelDataObjectEntityReader
    {
        private readonly Project _project;

        public RomBuilderModelDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public object ConstructionType
        {
            get { return base.ConstructionType; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"ConstructionType", value}}); }
        }
                    
        public int NumMode
        {
            get { return base.NumMode; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"NumMode", value}}); }
        }
                    
        public double MaxRelativeError
        {
            get { return base.MaxRelativeError; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"MaxRelativeError", value}}); }
        }
                    
        public object ProjectionStrategy
        {
            get { return base.ProjectionStrategy; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"ProjectionStrategy", value}}); }
        }
                    
        public bool StoreSnapshots
        {
            get { return base.StoreSnapshots; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"StoreSnapshots", value}}); }
        }
                    
        public string LogFile
        {
            get { return base.LogFile; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"LogFile", value}}); }
        }
    }
}
