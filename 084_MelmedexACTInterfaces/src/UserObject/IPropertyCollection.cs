using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

using System.Collections.Generic;


using Melmedex.ACT.Interfaces.Common;
using System.Collections.ObjectModel;

namespace Melmedex.ACT.Interfaces.UserObject
{
    /// <summary>
    /// Collection of Element given to an IPropertyGroup
    /// </summary>
    [Published]
    [PublishedApplication("All")]
    public interface IPropertyCollection : IList<ISimProperty>
    {
        /// <summary>
        /// Adds a new Element to the Collection
        /// </summary>
        /// <param name="property">element to add</param>
        void Add(ISimProperty property);

		/// <summary>
		/// Removes all elements from the collection
		/// </summary>
		void Clear();

		/// <summary>
		/// Contains redeclares the ICollection member with the Published attribute.
		/// </summary>
		[Published]
        bool Contains(ISimProperty property);

		/// <summary>
		/// Number of elements in the collection
		/// </summary>
		[Published]
		int Count { get;}

		/// <summary>
		/// Get SimProperty by property name in parameter
		/// </summary>
		/// <param name="name">The name of the property</param>
		/// <returns>An ISimProperty</returns>
		[Published]
        ISimProperty GetByName(string name);
        
		/// <summary>
		/// Get SimProperty by property name in Indexer
		/// </summary>
		/// <param name="name">The name of the property</param>
		/// <returns>An ISimProperty</returns>
		[Published]
        ISimProperty this[string name] { get; }
    }
}
