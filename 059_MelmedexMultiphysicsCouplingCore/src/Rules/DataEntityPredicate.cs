/*
 * Two delegate shapes over a DataReference: a rule that returns nothing, and a true/false test.
 */
namespace Melmedex.MultiphysicsCoupling.Core.Rules
{

    using Melmedex.Core.DataModel;
    internal delegate void ValidationRule(DataReference itemRef);

    internal delegate bool DataEntityPredicate(DataReference itemRef);
}
