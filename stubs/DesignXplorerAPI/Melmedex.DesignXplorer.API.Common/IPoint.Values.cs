// Stand-in of the design exploration extension API (see README): the members 017 calls on a point.
namespace Melmedex.DesignXplorer.API.Common
{
    public partial interface IPoint
    {
        /// <summary>The value of a parameter of the point, by the parameter's id (null where the point has none).</summary>
        object get_Value(string parameterId);

        void put_Value(string parameterId, object value);
    }
}
