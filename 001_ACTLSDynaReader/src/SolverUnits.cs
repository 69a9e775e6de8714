namespace ACTLSDynaReader
{
    /// <summary>
    /// The unit systems a solver run can name in file.actunits.
    /// </summary>
    public enum SolverUnits
    {
        SOLV_MPA,
        SOLV_UMKS,
        SOLV_BFT,
        SOLV_BIN,
        SOLV_CGS,
        SOLV_MKS
    }
}
