namespace LSDynaSolverExtension.FEM
{

    /// <summary>
    /// Class that represent a coordinate in LSDYNA
    /// </summary>
    public abstract class Coordinate : DatabaseEntity
    {
    }
}
