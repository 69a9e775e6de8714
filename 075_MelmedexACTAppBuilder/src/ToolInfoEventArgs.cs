/*
 * Event data that hands a single IDEToolInfo to event handlers.
 */
using System;

namespace Melmedex.ACT.AppBuilder
{
    public class ToolInfoEventArgs : EventArgs
    {
        public IDEToolInfo ToolInfo { get; set; }
    }


}
