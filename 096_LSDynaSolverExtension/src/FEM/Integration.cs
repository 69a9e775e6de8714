namespace LSDynaSolverExtension.FEM
{
    /// <summary>
    /// Class to represnet a entity definede in the *integration section of an ls dyna file
    /// </summary>  
    public abstract class Integration : DatabaseEntity
    {
    } // end class
} // end namespace
