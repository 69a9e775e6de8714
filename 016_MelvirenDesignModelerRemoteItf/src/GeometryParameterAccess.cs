/*
 * Serializable enum marking a geometry parameter as input (0) or output (1).
 */
using System;

namespace Melviren.DesignModeler.RemoteItf
{
    [Serializable]
    public enum GeometryParameterAccess
    {
        eGeometryParameterInput = 0,
        eGeometryParameterOutput = 1,
    }
}
