// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using Melmedex.EngineeringData.DataProvider;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>A file format Engineering Data reads or writes: its name, file extension and whether the file choosers
    /// offer it.</summary>
    public class ReaderWriterDescription
    {
        public ReaderWriterDescription()
        {
            ShowInUI = true;
        }

        public ReaderWriterDescription(FormatInformation format)
        {
            Name = format.FormatName;
            Format = format.FormatName;
            Extension = format.FileExtension;
            ShowInUI = !format.IsInternal;
        }

        public string Name { get; set; }

        public string Format { get; set; }

        public string Extension { get; set; }

        public bool ShowInUI { get; set; }
    }
}
