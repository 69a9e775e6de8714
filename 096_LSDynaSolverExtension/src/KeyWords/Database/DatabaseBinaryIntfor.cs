namespace LSDynaSolverExtension.KeyWords.Database
{
    using System;
    using global::LSDynaSolverExtension.FEM;

    /// <summary>
    /// Class that represents the *DATABASE_BINARY_INTFOR keyword
    /// </summary>
    class DatabaseBinaryIntfor:DatabaseBinary
    {
        
    /// <summary>
    /// Override the ToString method to return the Melmedex
    /// standard for writing the keyword
    /// </summary>
    /// <returns>The keyword as String</returns>
    public override string ToString()
    {
        // This class writes its own header line. The field cards come from whatever writeDyna
        // produces for the inherited DatabaseBinary fields.
        return "*DATABASE_BINARY_INTFOR\n"+KeyWordExtensionMethodClass.writeDyna(this);
    }
    }
}
