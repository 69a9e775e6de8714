/*
 * Serializable pair of an integer id and its ObjectState, set once in the constructor through
 * readonly fields.
 */
using System;

namespace Melviren.DesignModeler.RemoteItf
{
    [Serializable]
    public struct StateUpdateObjects
    {
        /// <summary>
        /// A default instance holds DSId 0 and kNoState, because both fields start at zero.
        /// </summary>
        public readonly int DSId;
        public readonly ObjectState DSObjectState;

        public StateUpdateObjects(int DSId, ObjectState DSObjectState)
        {
            this.DSId = DSId;
            this.DSObjectState = DSObjectState;
        }
    }
}
