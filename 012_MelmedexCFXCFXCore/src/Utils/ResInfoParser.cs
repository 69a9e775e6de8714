using Melmedex.CFX.CFXCore.Interfaces;
using System;
using System.IO;

namespace Melmedex.CFX.CFXCore.Utils
{
    /// <summary>
    /// Class to parse the RES_INFO (dimension and assembly control)
    /// </summary>
    public class ResInfoParser
    {
        private string[] _relatedFiles;

        /// <summary>
        /// Constructor that parses a RES_INFO
        /// </summary>
        /// <param name="provider">provider</param>
        public ResInfoParser(IResInfoProvider provider)
        {
            // Grab the RES_INFO from the file
            string resInfo = provider.GetResInfo();
            string pathToResInfo = provider.GetPath();
            if (resInfo.Length > 0)
            {
                StringReader myStringReader = new StringReader(resInfo);
                string line;
                int count = 0;
                int index = 0;
                char[] splitter = { ',' };

                // Read the file one line at a time
                line = myStringReader.ReadLine();
                // Convert.ToInt32 throws on a non-numeric first line and returns 0 for null; a
                // zero or negative count leaves the list empty.
                count = Convert.ToInt32(line);
                if (count > 0)
                {
                    _relatedFiles = new string[count];
                    line = myStringReader.ReadLine();
                    // An empty line ends the list early, which then fails the count check.
                    while (line != null && line.Length != 0)
                    {
                        if (index >= count)
                            throw new ApplicationException("RES_INFO contained too many entries");

                        // Empty fields are removed, so "a,,b,c,d" still gives four words but a
                        // blank field shifts the path position.
                        string[] words = line.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                        if (words.Length != 4)
                            throw new ApplicationException("Line in RES_INFO contained an invalid number of fields");

                        // Compute the absolute file path
                        string filepath = words[3];
                        if (!Path.IsPathRooted(filepath))
                            filepath = Path.Combine(pathToResInfo, filepath);

                        _relatedFiles[index] = filepath;
                        ++index;

                        // go to the next line
                        line = myStringReader.ReadLine();
                    }

                    // Check that we've got as many paths as we expected
                    if (index != count)
                        throw new ApplicationException("RES_INFO contained too few entries");
                }
            }
        }

        /// <summary>
        /// Gets the file count
        /// </summary>
        public int FileCount
        {
            get
            {
                if (_relatedFiles != null)
                    return _relatedFiles.Length;

                return 0;
            }
        }

        /// <summary>
        /// Gets the filepath with the supplied index
        /// </summary>
        /// <param name="index">index to retrieve path for</param>
        public string GetFilepath(int index)
        {
            // An out-of-range index returns an empty string instead of throwing.
            if (_relatedFiles != null && index >= 0 && index < _relatedFiles.Length)
                return _relatedFiles[index];

            return "";
        }
    }
}
