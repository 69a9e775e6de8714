/*
 * Serializable enum of parameter value kinds: 0 for double, 1 for integer, 2 for string.
 */
using System;

namespace Melviren.DesignModeler.RemoteItf
{
    [Serializable]
    public enum DesignModelerParameterType
    {
        eDesignModelerParameterDouble = 0,
        eDesignModelerParameterInteger,
        eDesignModelerParameterString,
    }
}
