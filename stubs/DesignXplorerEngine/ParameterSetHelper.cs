// Stand-in of the native engine's parameter-set helper (see Engine.cs): counts and a cursor over the parameters of a
// set by filter bits (input 0x2, output 0x4: a parameter of one of the kinds asked; enabled 0x100, editable 0x200: all
// the states asked). Derived outputs are computed by the host's evaluator, not here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melviren.ComponentSystem;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("34605138-4629-4d95-8d0d-716e3c92ced4")]
    [Serializable]
    public class DXParameterSetHelper : IDXParameterSetHelper
    {
        private List<IParameterItf> _cursor = new List<IParameterItf>();
        private int _next;

        public IParameterSetItf ParameterSet { get; set; }
        public IDXSettings ParameterValues { get; set; }
        private IEnumerable<IParameterItf> All => Enumerable.Range(0, ParameterSet?.Count ?? 0).Select(i => ParameterSet[i]);
        private static bool IsInput(IParameterItf p) => p.Access == ParameterAccess.eInput;
        private IEnumerable<IParameterItf> Filtered(int filter) => All.Where(p =>
            ((filter & 0x6) == 0 || (filter & (IsInput(p) ? 0x2 : 0x4)) != 0)
            && ((filter & 0x100) == 0 || !p.Disabled) && ((filter & 0x200) == 0 || IsInput(p)));
        public void CalculateDerived(string bsParamId) => throw Unused();
        public void CalculateDerivedWithDesignSet(IDesignSet pDesignSet) => throw Unused();
        public void CalculateDerivedWithParameterValues(IDXSettings pParameterValues) => throw Unused();
        public int EnabledCount => All.Count(p => !p.Disabled);
        public int DisabledCount => All.Count(p => p.Disabled);
        public int DerivedCount => All.Count(p => p.Nature == ParameterNature.eNatureDerived);
        public int get_InputCount(bool vbEnabledOnly) => All.Count(p => IsInput(p) && (!vbEnabledOnly || !p.Disabled));
        public int OutputCount => All.Count(p => !IsInput(p));
        /// <summary>Every output is one of the engine's (no output is left out of the probabilistic analysis).</summary>
        public int PDSOutputCount => OutputCount;
        public int get_Count(bool vbEnabledOnly) => All.Count(p => !vbEnabledOnly || !p.Disabled);
        /// <summary>Inputs are design variables, none an uncertainty variable.</summary>
        public bool HasOnlyUncertaintyInputVariables => false;
        public IParameterItf First(int iFilter)
        {
            _cursor = Filtered(iFilter).ToList();
            _next = 0;
            return Next();
        }
        public IParameterItf Next() => _next < _cursor.Count ? _cursor[_next++] : null;
        public bool HasPDSInput => false;
        public bool HasPDSOutput => OutputCount > 0;
        public bool HasDesignVariableInput => get_InputCount(true) > 0;
        public bool HasDesignVariableOutput => OutputCount > 0;
        public int get_FilteredCount(int iFilter) => Filtered(iFilter).Count();
        public void CopyToParameterValues(IDXSettings pValues) => throw Unused();
        public bool IsParetoGAAvailable => false;
        public IListCpp CalculateDerivedWithDesignSetList() => throw Unused();
    }
}
