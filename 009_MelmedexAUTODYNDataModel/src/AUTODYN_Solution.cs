namespace Melmedex.AUTODYN.DataModel
{
    /// <summary>
    /// Names the setup's document container type (Addin:AUTODYN_Solution); CloneSetup passes its
    /// name when it adds and reads containers.
    /// </summary>
    public class AUTODYN_Solution
    {
    }
}
