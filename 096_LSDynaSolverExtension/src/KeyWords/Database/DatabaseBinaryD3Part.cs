namespace LSDynaSolverExtension.KeyWords.Database
{
    using global::LSDynaSolverExtension.FEM;

    /// <summary>
    /// Class that represents the *DATABASE_BINARY_D3PART keyword
    /// </summary>
    class DatabaseBinaryD3Part:DatabaseBinary
    {
        public DatabaseBinaryD3Part()
        {
            MainOption = "D3PART";
        }
    }
}
