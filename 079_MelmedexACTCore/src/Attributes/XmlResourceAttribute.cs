/*
 * Property attribute that limits resource files by MIME type. IsFileOk accepts any file when no
 * filter is set.
 */
using System;
using System.Linq;
using Melmedex.ACT.Core.Utilities;

namespace Melmedex.ACT.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class XmlResourceAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        /// <value>
        /// The file filter.
        /// </value>
        public string MimeTypeFilter { get; set; }

        public XmlResourceAttribute()
        {
            this.MimeTypeFilter = null;
        }

        public bool IsFileOk(string filename)
        {
            // Substring test: a filter "image" passes any file whose MIME type is "image/png".
            return (string.IsNullOrEmpty(this.MimeTypeFilter) || MimeType.GetMimeType(filename).Contains(this.MimeTypeFilter));
        }
    }
}
