// Stand-in of the FE Modeler editor's remoting contract Melviren.FEModeler.RemoteItf (outside code), written from its callers.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Melviren.FEModeler.RemoteItf
{
    public enum GeometryType
    {
        TriangleType,
        AnalyticType
    }

    /// <summary>A geometry the editor offers, as named values ("Name", "Type").</summary>
    [Serializable]
    public class FEModelerGeometry : Dictionary<string, object>
    {
        public FEModelerGeometry() { }

        protected FEModelerGeometry(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
