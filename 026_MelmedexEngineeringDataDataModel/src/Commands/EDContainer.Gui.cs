// Missing from the first commit (the EngineeringData command assembly): the rest of the Engineering Data container,
// written from the calls of the GUI add-in (031): where a library's materials come from and how it is edited.
namespace Melmedex.EngineeringData.Commands
{
    public partial class EDContainer
    {
        /// <summary>The data source (file) the container's materials were read from; empty for the project's own.</summary>
        public string Source { get; set; }

        /// <summary>The format of the data source (the data provider's format name).</summary>
        public string Format { get; set; }

        /// <summary>The name the Engineering Data sources show for the container.</summary>
        public string DisplayName { get; set; }

        /// <summary>Whether the user edits the library (its materials may be changed and saved to its source).</summary>
        public bool InEditeMode { get; set; }

        /// <summary>Whether the materials of the source have been read into the container.</summary>
        public bool Populated { get; set; }

        /// <summary>The data transfer ID of the material models take as their solid, and as their fluid, by default.</summary>
        public string DefaultSolidMaterial { get; set; }

        public string DefaultFluidMaterial { get; set; }
    }
}
