using System;
using System.Diagnostics.CodeAnalysis;

using Melmedex.EngineeringData.DataProvider.Attributes;


namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// This class describes a file that is supported by one or more readers. It is used for the file selection dialog
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Reviewed. Suppression is OK here."),
    SuppressMessage ( "StyleCop.CSharp.ReadabilityRules", "SA1600:ElementsMustBeDocumented", Justification = "MetaData is internal " )]
    public class FormatInformation
    {
        /// <summary>
        /// Name of the format, usually the name of the expected root element of the format that will be written.
        /// </summary>
        public readonly string FormatName;

        /// <summary>
        /// Name of the file type, e.g. "Microsoft Office Excel Comma Separated File"
        /// </summary>
        public readonly string FileTypeName;

        /// <summary>
        /// File extensions that this format supports e.g "ENG" for writer.ENG files.
        /// </summary>
        public readonly string FileExtension;

        /// <summary>
        /// True if the reader is internal (will not be offered to the user) , false if the reader can be selected by the user.
        /// </summary>
        public readonly bool IsInternal;

        /// <summary>
        /// Type of the reader; used to create an instance of the reader when it is selected for a format.
        /// </summary>
        public readonly Type SupportedByReader;

        /// <summary>
        /// The optional description of the format.
        /// </summary>
        public readonly string Description;

        /// <summary>
        /// Standard constructor which uses the given <paramref name="attr"/> argument to initialize the format information.
        /// </summary>
        /// <param name="readerType">The reader type.</param>
        /// <param name="attr">The attribute object providing the necessary information.</param>
        public FormatInformation(Type readerType, SupportedFormatAttribute attr)
            : this ( readerType, attr.FormatName, attr.FileTypeName, attr.FileExtension, attr.Description, attr.IsInternal )
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="FormatInformation" /> class.
        /// </summary>
        /// <param name="readerType">Type of the reader.</param>
        /// <param name="formatName">Name of the format.</param>
        /// <param name="fileTypeName">Name of the file type.</param>
        /// <param name="fileExtension">The file extension.</param>
        /// <param name="description">The description.</param>
        /// <param name="isInternal">if set to <c>true</c> [internal].</param>
        public FormatInformation ( Type readerType, String formatName, String fileTypeName, String fileExtension, String description, bool isInternal ) {
            // Every value is stored exactly as passed, with no null or empty check, so a missing
            // extension or name reaches the file selection dialog unchanged. The attribute
            // overload dereferences its attribute, so a null attribute throws before this body
            // runs.
            SupportedByReader = readerType;
            FormatName = formatName;
            FileTypeName = fileTypeName;
            FileExtension = fileExtension;
            // IsInternal decides whether the format is offered to the user; internal formats stay
            // registered but are hidden from selection, so flipping it changes what the dialog
            // lists, not what can be read.
            IsInternal = isInternal;
            // Description is optional and may be null; consumers showing it should allow for that.
            // All fields are readonly, so a format entry cannot change after construction and can
            // be shared between lists.
            Description = description;
        }
    }
}
