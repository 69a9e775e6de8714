using System.Collections.Generic;

namespace Melmedex.DesignXplorer.ParameterManager
{
    public static class ParameterSetExtensions
    {
        /// <summary>The parameters of the set, in their order (017 calls it as the engine's GetParamVec).</summary>
        public static List<IParameterItf> GetParamVec(this IParameterSetItf parameterSet)
        {
            var parameters = new List<IParameterItf>(parameterSet.Count);
            for (int i = 0; i < parameterSet.Count; i++) parameters.Add(parameterSet[i]);
            return parameters;
        }
    }
}
