/*
 * Mutable list of simulation properties that also serves as a property collection with lookup by
 * name.
 */
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserObject;
using System.Linq;

namespace Melmedex.ACT.Core.Utilities
{
    public class PropertyCollectionWrapper : List<ISimProperty>, IPropertyCollection
    {       
        /// <summary>
        /// Both lookups return the first property whose name matches exactly, or null when none
        /// does.
        /// </summary>
        public ISimProperty this[string name] => this.FirstOrDefault(p => p.Name == name);
        public ISimProperty GetByName(string name) => this.FirstOrDefault(p => p.Name == name);
    }
}
