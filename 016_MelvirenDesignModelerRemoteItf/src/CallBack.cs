/*
 * Delegate with the standard event-handler shape of sender plus EventArgs.
 */
using System;

namespace Melviren.DesignModeler.RemoteItf
{
    public delegate void CallBack(object sender, EventArgs args);
}
