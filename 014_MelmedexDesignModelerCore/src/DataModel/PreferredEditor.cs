/*
 * Pairs two enumModeler choices, a primary and a secondary editor.
 */
namespace Melmedex.DesignModeler.Core.DataModel
{
    public struct PreferredEditor
    {
        public enumModeler primary;
        public enumModeler secondary;
    }
}
