/*
 * Gives one extension access to all extensions of an ApplicationContext and remembers which
 * extension the manager was created for.
 */
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core
{
    using Melmedex.ACT.Interfaces.Common;

    public class GenericExtensionManager : IExtensionManager
    {
        private readonly Extension _extension;
        private readonly ApplicationContext _context;

        internal GenericExtensionManager(ApplicationContext context, Extension extension)
        {
            _context = context;
            _extension = extension;
        }

        public IExtension CurrentExtension
        {
            get { return _extension; }
        }

        public IList<IExtension> Extensions
        {
            // Builds a new list on each read, so adding to or removing from it does not change the
            // context.
            get { return _context.Extensions.Cast<IExtension>().ToList(); }
        }

        public IExtension GetExtensionByName(string extensionName)
        {
            // Uses an exact, case-sensitive name match and returns the first hit, or null when
            // nothing matches.
            return _context.Extensions.FirstOrDefault(ext => ext.Name == extensionName);
        }
    }
}
