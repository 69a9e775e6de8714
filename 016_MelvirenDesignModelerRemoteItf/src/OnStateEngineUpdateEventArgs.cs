/*
 * Serializable event payload holding a batch of state updates; the constructor starts the list
 * empty.
 */
using System;
using System.Collections;

namespace Melviren.DesignModeler.RemoteItf
{
    [Serializable]
    public class OnStateEngineUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// An untyped ArrayList, so element types are not checked when items are added.
        /// </summary>
        public ArrayList StateUpdateObjects;

        public OnStateEngineUpdateEventArgs()
        {
            this.StateUpdateObjects = new ArrayList();
        }
    }
}
