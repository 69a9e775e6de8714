/*
 * Event arguments that carry an IDEProperties object, set once in the constructor and read-only
 * afterwards.
 */
using System;

namespace Melmedex.ACT.AppBuilder
{
    public class IDEToolGetPropertiesEventArgs : EventArgs
    {
        public IDEProperties Properties { get; private set; }

        public IDEToolGetPropertiesEventArgs(IDEProperties properties)
        {
            Properties = properties;
        }
    }
}
