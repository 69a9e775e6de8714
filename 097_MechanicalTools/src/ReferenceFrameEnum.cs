
namespace MechanicalTools
{
    public enum ReferenceFrameEnum
    {        
        /// <summary>
        /// Zero means unknown; Lagrangian is 1 and Eulerian is 2.
        /// </summary>
        Unknown = 0,
        Lagrangian,
        Eulerian
    }
}
