// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    public partial class TemplatesData
    {
        /// <summary>The system types the templates file defines.</summary>
        public List<SystemClass> SystemClasses { get; } = new List<SystemClass>();

        /// <summary>The system type of that id; a type the file lacks has no extra inputs.</summary>
        public SystemClass GetSystem(string systemTypeName)
        {
            return SystemClasses.FirstOrDefault(s => s.Id == systemTypeName)
                ?? new SystemClass(systemTypeName, null, null, null, null, null, null, false, null, null);
        }

        /// <summary>Whether any system type takes the transfer type as an external input.</summary>
        public bool IsTransferTypeExternal(string transferType)
        {
            return SystemClasses.SelectMany(s => s.AdditionalInputs.Values).SelectMany(l => l)
                .Any(i => i.TransferType == transferType && i.IsExternal);
        }
    }
}
