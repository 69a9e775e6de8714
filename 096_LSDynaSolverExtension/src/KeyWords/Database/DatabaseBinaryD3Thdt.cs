namespace LSDynaSolverExtension.KeyWords.Database
{
    using global::LSDynaSolverExtension.FEM;

    /// <summary>
    /// Class that represents the *DATABASE_BINARY_D3THDT keyword
    /// </summary>
    class DatabaseBinaryD3Thdt:DatabaseBinary
    {
        public DatabaseBinaryD3Thdt()
        {
            MainOption = "D3THDT";
        }
    }
}
