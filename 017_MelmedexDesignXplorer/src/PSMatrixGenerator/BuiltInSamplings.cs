using Melmedex.DesignXplorer.API.Sampling;

namespace Melmedex.DesignXplorer.PSMatrixGenerator
{
    /// <summary>
    /// The built-in sampling "MELMEDEX_LHS" (Latin Hypercube Sampling) that the sampling factory hands to the engine for that method id.
    /// The engine places the points; nothing calls members of the sampling object itself yet.
    /// </summary>
    public class LHSSampling : ISamplingMethod
    {
    }

    /// <summary>
    /// The built-in sampling "MELMEDEX_OSFD" (Optimal Space-Filling Design) that the sampling factory hands to the engine for that method id.
    /// The engine places the points; nothing calls members of the sampling object itself yet.
    /// </summary>
    public class OSFSampling : ISamplingMethod
    {
    }

    /// <summary>
    /// The built-in sampling "MELMEDEX_BBD" (Box-Behnken Design) that the sampling factory hands to the engine for that method id.
    /// The engine places the points; nothing calls members of the sampling object itself yet.
    /// </summary>
    public class BBDSampling : ISamplingMethod
    {
    }

    /// <summary>
    /// The built-in sampling "MELMEDEX_SPARSEGRID" (Sparse Grid Initialization) that the sampling factory hands to the engine for that method id.
    /// The engine places the points; nothing calls members of the sampling object itself yet.
    /// </summary>
    public class SPGSampling : ISamplingMethod
    {
    }

    /// <summary>
    /// The built-in sampling "MELMEDEX_CCD" (Central Composite Design) that the sampling factory hands to the engine for that method id.
    /// The engine places the points; nothing calls members of the sampling object itself yet.
    /// </summary>
    public class CCDSampling : ISamplingMethod
    {
    }

    /// <summary>
    /// The built-in sampling "MELMEDEX_CUSTOMOSFD" (Custom + Sampling (custom points completed by an optimal space-filling design)) that the sampling factory hands to the engine for that method id.
    /// The engine places the points; nothing calls members of the sampling object itself yet.
    /// </summary>
    public class CustomPlusSampling : ISamplingMethod
    {
    }
}
