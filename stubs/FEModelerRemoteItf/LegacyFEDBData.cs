// Stand-in of the FE Modeler editor's remoting contract Melviren.FEModeler.RemoteItf (outside code), written from its callers.
using System;
using System.Collections.Generic;

namespace Melviren.FEModeler.RemoteItf
{
    /// <summary>What the editor read from a legacy database.</summary>
    [Serializable]
    public class LegacyFEDBData
    {
        public Dictionary<string, double> Parameters = new Dictionary<string, double>();
        public string InputFileName;
        public string InputFileType;
        public string FEMFilePath;
        public string RSXFilePath;
        public string UnitSystem;
        public BodyGrouping BodyGrouping;
    }

    [Serializable]
    public class ParameshParameter
    {
        public string Id;
        public double CurrentValue;
        public double ReferenceValue;
        public string ParaMeshName;
    }
}
