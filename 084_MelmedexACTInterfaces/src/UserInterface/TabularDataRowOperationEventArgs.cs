using System;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Arguments of a row added, deleted, selected or unselected in a tabular data component.
    /// </summary>
    public class TabularDataRowOperationEventArgs : EventArgs
    {
        public int Index { get; set; }
    }
}
