using Melmedex.ACT.Interfaces.Analysis;

namespace MechanicalTools
{
    /// <summary>Break-away conditions of a contact: by stress (IStressBreakability) or by force (IForceBreakability).</summary>
    public interface IContactBreakability
    {
    }

    /// <summary>A contact scoped on one selection (body interactions).</summary>
    public interface ISingleScopedContactDataObject : ISingleScopedDataObject, IDataObject, IContactDataObject
    {
        /// <summary>Determines if the object is suppressed.</summary>
        bool Suppressed { get; }
    }

    /// <summary>An orientation type entry of a ply group.</summary>
    public interface IPlyOrientationTypeInfo
    {
    }
}
