/*
 * Holds what is known about one reader/writer type: its display text, engineering data type,
 * supported formats, the file it came from and a test flag, and creates instances of it on demand.
 * Values come either from an ImportReaderAttribute or from explicit arguments.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// Metadata entry for read/write objects.
    /// </summary>
    internal class ReaderMetadata
    {
        internal readonly Type ReaderType;
        internal readonly string DisplayName;
        internal readonly string Description;
        internal readonly string AssemblyFile;

        /// <summary>
        /// Collection of supported formats.
        /// </summary>
        internal readonly List<FormatInformation> SupportedFormats;
        internal readonly EngineeringDataType EngDataType;
        internal readonly bool IsTestObject = false;

        /// <summary>
        /// The chained constructor runs first and sets IsTestObject to false; this body then
        /// overwrites it with the attribute's flag.
        /// </summary>
        internal ReaderMetadata(Type readerType, string assemblyFile, ImportReaderAttribute attr, IEnumerable<FormatInformation> supportedFormats)
            : this(readerType, assemblyFile, attr.DisplayName, attr.Description, supportedFormats, attr.EngDataType)
        {
            this.IsTestObject = attr.IsTestObject;
        }

        internal ReaderMetadata(Type readerType, string assemblyFile, string displayName, string description, IEnumerable<FormatInformation> supportedFormats, EngineeringDataType engDataType)
        {
            this.ReaderType = readerType;
            this.AssemblyFile = assemblyFile;
            this.DisplayName = displayName;
            this.Description = description;
            // Copies the formats into a new list, so later changes to the caller's sequence do not
            // reach this entry.
            this.SupportedFormats = new List<FormatInformation>(supportedFormats);
            this.EngDataType = engDataType;
            this.IsTestObject = false;
        }

        /// <summary>
        /// Calls the type's public parameterless constructor; returns null if construction throws
        /// or the object is not an IReaderWriterItf, so callers must check for null.
        /// </summary>
        internal IReaderWriterItf CreateInstance()
        {
            try
            {
                return this.ReaderType.InvokeMember(null, System.Reflection.BindingFlags.DeclaredOnly |
                                            System.Reflection.BindingFlags.Public |
                                            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.CreateInstance, null, null, null) as IReaderWriterItf;
            }
            catch (Exception) { return null; }
        }
    }
}
