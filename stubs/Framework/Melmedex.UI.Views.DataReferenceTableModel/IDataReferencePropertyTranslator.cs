// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views.DataReferenceTableModel
{
    /// <summary>
    /// Lets an add-in show and set some properties of its entities its own way in the properties view.
    /// Some add-ins name it in this namespace, others as DataReferenceTableModel.IDataReferencePropertyTranslator:
    /// it is that interface (its members are declared there).
    /// </summary>
    public interface IDataReferencePropertyTranslator : global::Melmedex.UI.DataReferenceTableModel.IDataReferencePropertyTranslator
    {
    }
}
