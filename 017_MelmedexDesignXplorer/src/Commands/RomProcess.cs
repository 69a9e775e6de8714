namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>The ROM production process of the ROM Builder cell.</summary>
    public static class RomProcess
    {
        /// <summary>The kinds of data the ROM Builder cell gives to the cells downstream (its output types).</summary>
        public enum RomDataCategory
        {
            ROModel
        }
    }
}
