namespace LSDynaSolverExtension.KeyWords.Database
{
    using global::LSDynaSolverExtension.FEM;

    /// <summary>
    /// Class that represents the *DATABASE_BINARY_RUNRSF keyword
    /// </summary>
    class DatabaseBinaryRunrsf : DatabaseBinary
    {
        public DatabaseBinaryRunrsf()
        {
            MainOption = "RUNRSF";
        }
    }
}
