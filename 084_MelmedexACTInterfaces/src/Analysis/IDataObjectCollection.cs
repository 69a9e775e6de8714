/*
 * Declares lookup of data objects by integer id or by name, along with lists of all ids, names and
 * objects and a list of names filtered by a type string. IDataObjectContainer exposes one of these
 * through its DataObjects property.
 */
using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Analysis
{
    /// <summary>
    /// Represents a collection of objects
    /// </summary>
    [Published]
    [PublishedApplication("Mechanical")]
    public interface IDataObjectCollection
    {
        [Published]
        IDataObject GetById(int id);

        [Published]
        IDataObject GetByName(string name);

        /// <summary>
        /// Because this public GetEnumerator exists, C# foreach can loop over the collection even
        /// though the interface does not inherit IEnumerable.
        /// </summary>
        [Published]
        IEnumerator<IDataObject> GetEnumerator();

        [Published]
        IList<int> Ids { get; }

        [Published]
        IList<IDataObject> List { get; }

        [Published]
        IList<string> Names { get; }

        [Published]
        IList<string> NamesByType(string dataType);
    }
}
