/*
 * Serializable event payload carrying one attribute's parameter id, name and untyped value.
 */
using System;

namespace Melviren.DesignModeler.RemoteItf
{
    [Serializable]
    public class AttributeEventArgs : EventArgs
    {
        public string ParameterId;
        public string Name;
        public object Value;
    }
}
