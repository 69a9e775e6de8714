using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.VistaTF.DataModel.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupEntityWriter : SetupEntityReader
    {
        private readonly Project _project;
        
        public SetupEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }

        public new object GeometryDataConnections { get { return base.GeometryDataConnections; } set { _project.SetProperties(_entity, new Dictionary<string, object>{{"GeometryDataConnections", value}});}}
        public new object ConditionsDataConnections { get { return base.ConditionsDataConnections; } set { _project.SetProperties(_entity, new Dictionary<string, object>{{"ConditionsDataConnections", value}});}}
        public new object DownstreamConnectionKeys { get { return base.DownstreamConnectionKeys; } set { _project.SetProperties(_entity, new Dictionary<string, object>{{"DownstreamConnectionKeys", value}});}}
        public new DataReference ImportFilename { get { return base.ImportFilename; } set { _project.SetProperties(_entity, new Dictionary<string, object>{{"ImportFilename", value}});}}
        public new string GeoFilename { get { return base.GeoFilename; } set { _project.SetProperties(_entity, new Dictionary<string, object>{{"GeoFilename", value}});}}
        public new string ControlFilename { get { return base.ControlFilename; } set { _project.SetProperties(_entity, new Dictionary<string, object>{{"ControlFilename", value}});}}
        public new string AeroFilename { get { return base.AeroFilename; } set { _project.SetProperties(_entity, new Dictionary<string, object>{{"AeroFilename", value}});}}
        public new string CorrelationsFilename { get { return base.CorrelationsFilename; } set { _project.SetProperties(_entity, new Dictionary<string, object>{{"CorrelationsFilename", value}});}}
        public new string RealGasFilename { get { return base.RealGasFilename; } set { _project.SetProperties(_entity, new Dictionary<string, object>{{"RealGasFilename", value}});}}
        public new bool UnknownMachineType { get { return base.UnknownMachineType; } set { _project.SetProperties(_entity, new Dictionary<string, object>{{"UnknownMachineType", value}});}}
    }
}
