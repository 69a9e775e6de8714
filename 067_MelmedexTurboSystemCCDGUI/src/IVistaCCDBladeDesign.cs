namespace Melmedex.TurboSystem.CCDInterface
{
    /// <summary>
    /// The compressor blade design data model that the compressor designer form edits. The object
    /// that implements it is also the form's IWorkbenchOperations.
    /// </summary>
    public interface IVistaCCDBladeDesign
    {
        bool SIunits { get; set; }
    }
}
