using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// A fixed-capacity ring. GetItemFromEnd indexes backward from the newest item, while GetItemAt
    /// indexes from the start.
    /// </summary>
    public interface ICircularBuffer<T>
    {
        // Queue sort of functions.
        void Enqueue(T toAdd);
        T Dequeue();

        // Read only indexing.
        T GetItemAt(int index);
        T GetItemFromEnd(int index);

        // Capacity & status.
        int Length { get; }
        Boolean IsEmpty { get; }
        Boolean IsFull { get; }
    }
}
