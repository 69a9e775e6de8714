namespace LSDynaSolverExtension.KeyWords.Database
{
    using global::LSDynaSolverExtension.FEM;

    /// <summary>
    /// Class that represents the *DATABASE_BINARY_FSIFOR keyword
    /// </summary>
    class DatabaseBinaryFsifor : DatabaseBinary
    {
        public DatabaseBinaryFsifor()
        {
            MainOption = "FSIFOR";
        }
    }
}
