using System.Collections.Generic;
using Melmedex.Core.Analysis.Schema;

namespace Melmedex.CFX.CFXCore.OutputVariables
{
  /// <summary>
  /// Makes the output variables of a CFX solution: one variable prototype for each CCL object
  /// variable of the session, numbered from a counter, and from them the object variables at each
  /// location.
  /// </summary>
  internal static class OutputVariableFactory
  {
    private static readonly List<KeyValuePair<int, string>> prototypes = new List<KeyValuePair<int, string>>();

    /// <summary>The names of the CCL object variables the session holds.</summary>
    internal static readonly List<string> CCLObjectVariableNames = new List<string>();

    /// <summary>The object variables made last.</summary>
    internal static AnalysisInformationSchema ObjectVariablesSchema { get; set; }

    /// <summary>Makes a prototype for each CCL object variable, numbering them from the counter on.</summary>
    internal static void CreateCCLObjectVariablePrototypes(ref int counter)
    {
      prototypes.Clear();
      foreach (string name in CCLObjectVariableNames)
      {
        prototypes.Add(new KeyValuePair<int, string>(counter++, name));
      }
    }

    /// <summary>The object variables: each prototype at each location.</summary>
    internal static AnalysisInformationSchema GetObjectVariables(IList<LocationInformationSchema> locations)
    {
      AnalysisInformationSchema schema = new AnalysisInformationSchema();
      foreach (LocationInformationSchema location in locations)
      {
        foreach (KeyValuePair<int, string> prototype in prototypes)
        {
          schema.Variables.Add(new VariableInformation(prototype.Value, location));
        }
      }
      return schema;
    }
  }
}
