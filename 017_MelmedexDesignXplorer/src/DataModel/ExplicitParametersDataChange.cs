/*
 * Two data-change payloads for derived parameters. One carries the added parameter objects and the
 * other only the strings of those deleted. Each stores the list reference it is given without
 * copying it.
 */
using Melmedex.Core.DataModel;
using System.Collections.Generic;
using Melmedex.DesignXplorer.ParameterManager;

namespace Melmedex.DesignXplorer.DataModel
{
    class AddedDerivedParameterDataChange : IDataChange
    {
        public AddedDerivedParameterDataChange(List<IParameterItf> addedDerived)
        {
            AddedDerived = addedDerived;
        }

        public List<IParameterItf> AddedDerived { get; private set; }
    }

    class DeletedDerivedParameterDataChange : IDataChange
    {
        public DeletedDerivedParameterDataChange(List<string> deletedDerived)
        {
            DeletedDerived = deletedDerived;
        }

        public List<string> DeletedDerived { get; private set; }
    }
}
