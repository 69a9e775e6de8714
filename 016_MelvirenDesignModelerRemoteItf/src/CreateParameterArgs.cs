using System;

namespace Melviren.DesignModeler.RemoteItf
{
    /// <summary>
    /// Carries a new parameter's identity, direction, value type and value across the boundary.
    /// </summary>
    [Serializable]
    public class CreateParameterArgs : EventArgs
    {
        public string Name;
        public string id;
        public int modelId;
        public GeometryParameterAccess access;
        public DesignModelerParameterType type;
        public object Value;
        // CreateParameterArgs class has a default constructor to handle legacy projects 
        // that do not provide a modelId.
        public CreateParameterArgs()
        {
            // A modelId of -1 marks args built without one; receivers should treat -1 as no model
            // rather than a real index.
            modelId = -1;
        }
    }
}
