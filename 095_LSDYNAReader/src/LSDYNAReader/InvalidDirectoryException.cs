/*
 * Exception, derived from ApplicationException, whose message names the invalid directory.
 */
using System;

namespace LSDYNAReader
{
    public class InvalidDirectoryException : ApplicationException
    {
        public InvalidDirectoryException(string directory) : base("Invalid directory : " + directory)
        { }
    }
}
