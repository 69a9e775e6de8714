namespace LSDynaSolverExtension.KeyWords.Database
{
    using LSDynaSolverExtension.FEM;

    /// <summary>
    /// Class that represents the *DATABASE_BINARY_FSIFOR keyword
    /// </summary>
    class DatabaseBinaryFsifor : DatabaseBinary
    {
       
    }
}
