using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.DesignXplorer.Commands
{
  /// <summary>
  /// Set the value of a given key of the property named "Attributes" of all non-parametric system. A KeyValuePair is added to the attributes property if the given key does not allready exist.
  /// </summary>
  [Command("SetSystemAttribute", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
  public class SetSystemAttributeCommand : ICommand
  {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, System.String Key, System.String Value)
        {
            SetSystemAttributeInvoker.InvokeAndWait(context, Key, Value);
        }

    /// <summary>Attribute key</summary>
    [Parameter]
    public string Key;
    /// <summary>Attribute value</summary>
    [Parameter]
    public string Value;
    

    public void Execute(IFullContext context)
    {
      var systems = GetAllSystemsQuery.InvokeAndWait(context);
      foreach (var system in systems)
      {
        // The unboxing cast throws if IsParametric is null or not a bool.
        bool IsParametric = (bool)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, system, "IsParametric");
        if (!IsParametric)
        {
          // Systems whose Attributes value is null or not a Dictionary<string, string> are skipped
          // silently rather than given a new dictionary.
          var dict = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, system, "Attributes") as Dictionary<string, string>;
          if (dict != null)
          {
            // A null Key makes the Dictionary calls throw ArgumentNullException, which stops the
            // loop partway through the systems.
            if (dict.ContainsKey(this.Key))
              dict[this.Key] = this.Value;
            else
              dict.Add(this.Key, this.Value); 
            // The edited dictionary is written back through the set command, so the change does
            // not depend on the query returning the instance the entity holds.
            Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(context, system, "Attributes", dict);
          }
        }
      }
    }
  }
}
