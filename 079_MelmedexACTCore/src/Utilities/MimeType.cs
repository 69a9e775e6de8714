/*
 * Maps a file name to a MIME type through a fixed table keyed by lowercased extension. Any
 * extension not in the table gives application/octet-stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Melmedex.ACT.Core.Utilities
{
    /// <summary>
    /// The MIME type of a file, from its extension.
    /// </summary>
    public static class MimeType
    {
        /// <summary>
        /// Keys include the leading dot and are lowercase, matching the lowercased output of
        /// Path.GetExtension.
        /// </summary>
        private static readonly Dictionary<string, string> _types = new Dictionary<string, string>
        {
            { ".png", "image/png" }, { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" }, { ".gif", "image/gif" },
            { ".bmp", "image/bmp" }, { ".svg", "image/svg+xml" }, { ".ico", "image/x-icon" },
            { ".html", "text/html" }, { ".htm", "text/html" }, { ".css", "text/css" }, { ".js", "application/javascript" },
            { ".json", "application/json" }, { ".xml", "text/xml" }, { ".txt", "text/plain" }, { ".py", "text/x-python" },
            { ".pdf", "application/pdf" }, { ".zip", "application/zip" }
        };

        public static string GetMimeType(string filename)
        {
            string type;
            // "Logo.PNG" gives ".PNG", then ".png", then "image/png". "README" gives "" and a null
            // name gives null, which becomes "", so both return octet-stream. "a.tar.gz" uses only
            // ".gz", which is not in the table.
            return _types.TryGetValue((Path.GetExtension(filename) ?? "").ToLowerInvariant(), out type) ? type : "application/octet-stream";
        }
    }
}
