using System;
using System.IO;
using System.IO.Packaging;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace Melmedex.ACT.Core.Utilities.Packaging
{
    /// <summary>
    /// Class containing utilities to manipulate OPC files, containers and parts.
    /// </summary>
    public static class PackagingUtils
    {
        /// <summary>
        /// Gets a valid uri from provided filenames, optionnaly providing a base path to use.
        /// </summary>
        /// <param name="filenames">The filename to convert.</param>
        /// <returns>A valid <see cref="Uri"/> to use in OPC packages.</returns>
        public static Uri GetUriFromFilename(params string[] filenames)
        {
            // Path.Combine uses '\' on Windows; CreatePartUri then turns the relative Uri into an
            // absolute part name that starts with '/'.
            string relFile = Path.Combine(filenames);
            return PackUriHelper.CreatePartUri(new Uri(relFile, UriKind.Relative));
        }

        /// <summary>
        /// Gets a byte array containing the encoding with the provided str encoded.
        /// </summary>
        /// <param name="str">The string to encode.</param>
        /// <param name="encoding">The encoding to use, UTF8 by default.</param>
        /// <returns>An array containing the encoded data.</returns>
        public static byte[] GetBytesFromString(string str, Encoding encoding = null)
        {
            if (encoding == null)
                encoding = Encoding.UTF8;
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// The preamble is stripped only when the bytes start with this encoding's BOM. An encoding
        /// without a preamble has a zero-length one, so found stays true and the whole array is
        /// decoded.
        /// </summary>
        private static string RemoveBOM(byte[] content, Encoding e)
        {
            var preamble = e.GetPreamble();
            var found = true;
            // Content shorter than the BOM cannot carry one and is decoded as it is.
            if (content.Length < preamble.Length)
                found = false;
            else
            {
                for (var i = 0; i < preamble.Length; i++)
                {
                    if (preamble[i] != content[i])
                    {
                        found = false;
                        break;
                    }
                }
            }
            if (found)
                return e.GetString(content, preamble.Length, content.Length - preamble.Length);
            return e.GetString(content);
        }

        /// <summary>
        /// Gets a string containing the decoded data in the provided encode.
        /// </summary>
        /// <param name="bytes">The byte data to decode.</param>
        /// <param name="encoding">The encoding to use., UTF8 by default.</param>
        public static string GetStringFromBytes(byte[] bytes, Encoding encoding = null)
        {
            if (encoding == null)
                encoding = Encoding.UTF8;
            return RemoveBOM(bytes, encoding);
        }

        /// <summary>
        /// Reads a zip file and extracts one particular file within to obtain a <see cref="MemoryFile"/>.
        /// </summary>
        /// <param name="zipfilepath">Path of the zip file to open.</param>
        /// <param name="path">Path within the zip file to extract as <see cref="MemoryFile"/>.</param>
        public static MemoryFile ReadFile(string zipfilepath, string path)
        {
            using (var zf = new ZipFile(zipfilepath))
            {
                // GetEntry returns null when no entry has this name, which is reported as a
                // missing file.
                var ze = zf.GetEntry(ZipEntry.CleanName(path));
                if (ze == null)
                    throw new FileNotFoundException("Entry not found in zip file.", path);
                using (Stream zs = zf.GetInputStream(ze))
                {
                    using (var ms = new MemoryStream())
                    {
                        zs.CopyTo(ms);
                        byte[] data = ms.ToArray();
                        // The file keeps the path as given, separators included, as its name.
                        return new MemoryFile(path, data);
                    }
                }
            }
        }
    }
}
