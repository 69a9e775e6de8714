// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;
using System.Linq;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {

        /// <summary>Whether the design point is the one the project works in.</summary>
        public bool IsActiveDesignPoint(string designPointName)
        {
            return designPointName == DesignPointWorkDirectoryName;
        }
    }
}
