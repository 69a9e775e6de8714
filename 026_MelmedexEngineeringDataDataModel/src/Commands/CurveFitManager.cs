// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;
using Melviren.ComponentSystem;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The curve-fit engines known to Engineering Data, by property type and definition.</summary>
    public class CurveFitManager
    {
        private static readonly CurveFitManager _instance = new CurveFitManager();
        private readonly List<CurveFitRegistry> _registry = new List<CurveFitRegistry>();

        public static CurveFitManager Instance { get { return _instance; } }

        /// <summary>Held by callers while they list and compare the registered fits.</summary>
        public static readonly object ClassLock = new object();

        public void Register(CurveFitRegistry registry)
        {
            lock (_registry) _registry.Add(registry);
        }

        /// <summary>The engine registered for the type and definition of the property data, or null.</summary>
        public CurveFitRegistry GetRegisteredCurveFitter(DataReference propertyData)
        {
            IVariableTable table = CurrentContext.AsQueryContext.Project.TryBind<IVariableTable>(propertyData);
            if (table == null)
                return null;
            lock (_registry)
                return _registry.FirstOrDefault(r => r.Option.Type == table.TypeName && (r.Option.Definition ?? "") == (table.DefinitionMethod ?? ""));
        }

        /// <summary>The fits the registered engines can make of the property data: one option for each type and
        /// definition an engine names, with the test-data property types it reads.</summary>
        public IEnumerable<CurveFitOption> GetAvailableFits(IProtectedContext context, DataReference property, DataReference propertyData)
        {
            List<ICurveFit> engines;
            lock (_registry)
                engines = _registry.Select(r => r.Option.CurveFit).Distinct().ToList();
            List<CurveFitOption> fits = new List<CurveFitOption>();
            foreach (ICurveFit engine in engines)
            {
                IListCpp dependencies, types, definitions;
                bool canFixSeeds;
                if (!engine.CanFitData(context, property, propertyData, out dependencies, out types, out definitions, out canFixSeeds))
                    continue;
                for (int i = 0; i < types.Count; i++)
                {
                    if (fits.Any(f => f.Type == (string)types[i] && f.Definition == (string)definitions[i]))
                        continue;
                    CurveFitOption option = new CurveFitOption { Type = (string)types[i], Definition = (string)definitions[i], CurveFit = engine };
                    for (int d = 0; d < dependencies.Count; d++)
                        option.Dependencies.Add((string)dependencies[d]);
                    fits.Add(option);
                }
            }
            return fits;
        }

        /// <summary>The engine registered under that name and kind (such as "MELMEDEX", "hyper"), or null.</summary>
        public ICurveFit GetCurveFit(string name, string kind)
        {
            lock (_registry)
                return _registry.Where(r => r.Option.Type == name && r.Option.Definition == kind).Select(r => r.Option.CurveFit).FirstOrDefault();
        }

        /// <summary>The property data a curve fit was made for.</summary>
        public DataReference GetSourceDataFromCurveFit(DataReference curveFit)
        {
            return DataModel.Addin.GetParentRelation(curveFit);
        }

        /// <summary>Whether the sheet is a kinematic hardening of the Chaboche definition.</summary>
        public static bool IsChabocheKinematicHardening(ISheetInfo sheet)
        {
            IQualifier definition = sheet == null ? null : TabularDataHelper.GetQualifier(sheet.QualifierList, "Definition");
            return sheet != null && sheet.Name == "Kinematic Hardening" && definition != null && definition.Qualification == "Chaboche";
        }

        /// <summary>Whether the sheet is a Prony series.</summary>
        public static bool IsPronySeries(ISheetInfo sheet)
        {
            return sheet != null && sheet.Name == "Prony";
        }

        /// <summary>Whether the fit of the sheet starts from seed values: the forms whose seeds can be fixed.</summary>
        public static bool IsSeedValueValid(ISheetInfo sheet)
        {
            return sheet != null && (sheet.Name == "Ogden" || sheet.Name == "Gent" || IsPronySeries(sheet) || IsChabocheKinematicHardening(sheet));
        }
    }
}
