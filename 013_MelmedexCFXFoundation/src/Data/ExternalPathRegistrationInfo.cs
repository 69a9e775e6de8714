/*
 * Holds the archive option, downstream-input flag, directory flag and path of one external path
 * entry, and gives it value equality so entries can be compared or used as hash keys. Equals and
 * GetHashCode both run the path through NormalizePath, so two spellings that resolve to the same
 * full path against the current directory count as one entry. From builds an instance from a data
 * object and marks it as a directory only when that object is an ExternalDirectoryDataObject.
 */
using System;

namespace Melmedex.CFX.Foundation.Data
{
    // This class is used internally for the sake of ease of initialization
    // of the hash provider. in can also be considered to be a
    // place holder for any future info that needs to be generated for an item
    // in the external paths collection.
    internal class ExternalPathRegistrationInfo : IEquatable<ExternalPathRegistrationInfo>
    {
        /// <summary>
        /// Default entry: archive option Always, both flags false, empty path.
        /// </summary>
        internal ExternalPathRegistrationInfo()
            : this( ExternalPathArchiveOption.Always, false, false, string.Empty )
        {
        }

        internal ExternalPathRegistrationInfo( ExternalPathArchiveOption archiveOption, bool requiredForDownstreamInput, bool isDirectory, string path )
        {
            this.ArchiveOption = archiveOption;
            this.RequiredForDownstreamInput = requiredForDownstreamInput;
            this.IsDirectory = isDirectory;
            this.Path = path;
        }

        #region Properties

        internal ExternalPathArchiveOption ArchiveOption { get; set; }

        internal bool RequiredForDownstreamInput { get; set; }

        internal bool IsDirectory { get; set; }

        internal string Path { get; set; }

        #endregion Properties

        #region IEquatable members

        public bool Equals( ExternalPathRegistrationInfo other )
        {
            if(other == null )
            {
                return false;
            }

            // Got to normalize the path for proper comparison
            string fullPath = NormalizePath( this.Path );
            string otherFullPath = NormalizePath( other.Path );

            // The string comparison is ordinal, so full paths that differ only in letter case are
            // unequal; two null paths compare equal.
            return ( (this.ArchiveOption == other.ArchiveOption) &&
                ( this.RequiredForDownstreamInput == other.RequiredForDownstreamInput ) &&
                ( this.IsDirectory == other.IsDirectory ) &&
                ( fullPath == otherFullPath ) );
        }

        public override bool Equals( object obj )
        {
            // The runtime types must match exactly, so an instance of a derived type is never
            // equal to a base instance.
            if ((obj == null) || (this.GetType() != obj.GetType()))
            {
                return false;
            }
            return ((object.ReferenceEquals(this, obj)) || (this.Equals(obj as ExternalPathRegistrationInfo)));
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Fields are folded in by multiplying by 397 and XORing, with unchecked letting
                // the product wrap on overflow; a null path hashes as the empty string, matching
                // Equals, which treats two null paths as equal.
                int hash = this.ArchiveOption.GetHashCode();
                hash = ( hash * 397 ) ^ this.RequiredForDownstreamInput.GetHashCode();
                hash = ( hash * 397 ) ^ this.IsDirectory.GetHashCode();
                hash = ( hash * 397 ) ^ ( NormalizePath( this.Path ) ?? string.Empty ).GetHashCode();
                return hash;
            }
        }

        private static string NormalizePath( string path )
        {
            // Null and empty paths pass through unchanged because GetFullPath throws on them; any
            // other path is resolved against the current directory.
            return string.IsNullOrEmpty( path ) ? path : System.IO.Path.GetFullPath( path );
        }

        #endregion IEquatable members

        #region Static Methods

        internal static ExternalPathRegistrationInfo From( ExternalPathDataObject externalPathDataObject )
        {
            // IsDirectory is taken from the object's runtime type, not from any stored flag.
            ExternalPathRegistrationInfo registrationInfo = new ExternalPathRegistrationInfo
            {
                ArchiveOption = externalPathDataObject.ArchiveOption,
                RequiredForDownstreamInput = externalPathDataObject.RequiredForDownstreamInput,
                IsDirectory = (externalPathDataObject is ExternalDirectoryDataObject),
                Path = externalPathDataObject.Path
            };

            return ( registrationInfo );
        }

        #endregion Static Methods
    }
}
