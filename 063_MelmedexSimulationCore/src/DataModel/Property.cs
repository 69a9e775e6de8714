
/*
 * Holds a name fixed at construction and a value that internal code can replace.
 */
namespace Melmedex.Simulation.Core.DataModel
{
    /// <exclude/>
    public class Property 
    {
        internal string Name { get; private set; }
        internal object Value { get; set; }

        internal Property(string name)
        {
            Name = name;
        }
    }
}
