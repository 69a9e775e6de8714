namespace LSDynaSolverExtension.KeyWords.Database
{
    using global::LSDynaSolverExtension.FEM;

    /// <summary>
    /// Class that represents the *DATABASE_BINARY_D3DUMP keyword
    /// </summary>
    class DatabaseBinaryD3Dump:DatabaseBinary
    {
        public DatabaseBinaryD3Dump()
        {
            MainOption = "D3DUMP";
        }
    }
}
