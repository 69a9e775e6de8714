/*
 * A generic member that exposes a data model object whose type each host API chooses.
 */
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Common
{
    public interface IDataModelExtAPI<T>
    {
        [Published]
        T DataModel { get; }
    }
}
