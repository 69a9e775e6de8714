// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The curve-fit engines known to Engineering Data, by property type and definition.</summary>
    public class CurveFitManager
    {
        private static readonly CurveFitManager _instance = new CurveFitManager();
        private readonly List<CurveFitRegistry> _registry = new List<CurveFitRegistry>();

        public static CurveFitManager Instance { get { return _instance; } }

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
    }
}
