namespace Melmedex.ICEngine.Commands.Enums
{
    /// <summary>Named-selection lists of GetNSList: the whole mesh, or the zones.</summary>
    public enum ICInitBCEnums
    {
        mesh = 0,
        zone = 1
    }
}
