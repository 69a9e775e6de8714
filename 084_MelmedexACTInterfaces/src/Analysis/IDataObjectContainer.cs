/*
 * Gives an object that holds data objects one property, which exposes them as a collection
 * searchable by id or name.
 */
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Analysis
{
    /// <summary>
    /// Represents a collection of objects
    /// </summary>
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    [Published]
    public interface IDataObjectContainer
    {
        [Published]
        IDataObjectCollection DataObjects { get; }
    }
}
