using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionConnectionsDataObjectEntityWriter
        : SolutionConnectionsDataObjectEntityReader
    {
        private readonly Project _project;
    	
        public SolutionConnectionsDataObjectEntityWriter(DataReference entityReference, Project project)
        : base(entityReference, project)
        { _project = project; }
        public new String StandaloneStatusQuery
        {
    		get { return base.StandaloneStatusQuery; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{{"StandaloneStatusQuery", value}}); } 
        }
        public new String FinalSCLFile
        {
    		get { return base.FinalSCLFile; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{{"FinalSCLFile", value}}); } 
        }
        public new String FinalSCRFile
        {
    		get { return base.FinalSCRFile; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{{"FinalSCRFile", value}}); } 
        }
        public new DataReference SetupProvider
        {
    		get { return base.SetupProvider; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{{"SetupProvider", value}}); } 
        }
        public new int ShutdownCode
        {
    		get { return base.ShutdownCode; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{{"ShutdownCode", value}}); } 
        }
        public new String SystemCouplingErrorMessage
        {
    		get { return base.SystemCouplingErrorMessage; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{{"SystemCouplingErrorMessage", value}}); } 
        }
        public new Dictionary<String, String> NameDisplayNameMap
        {
    		get { return base.NameDisplayNameMap; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>{{"NameDisplayNameMap", value}}); } 
        }
    }
}
