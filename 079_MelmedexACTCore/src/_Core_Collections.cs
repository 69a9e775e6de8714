using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Melmedex.ACT.Core.Messages;
using Melmedex.Core.Locale;
using System.IO;
namespace Melmedex.ACT.Core
{
  public static class ACTAppConfiguration
  {
    static ACTAppConfiguration()
    {
        // Get the install directory from the executing assembly location
        try {
          var act_file = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
          // Two directory levels above the folder holding this assembly. If this throws, the error
          // is swallowed and the folder stays null until someone sets it.
          ACTInstallFolder = act_file.Directory.Parent.Parent.FullName;
        } catch { }
    }
    public static string ACTInstallFolder {
      get;
      set;
    } 
    public static string HTMLInstallFolder {
      get {
        // Path.Combine throws ArgumentNullException while ACTInstallFolder is null, so set it
        // before reading this property.
        return Path.Combine(ACTInstallFolder,"html");
      }
    }
}

[Serializable]
internal sealed class InternalStringComparer : EqualityComparer<string>
{
    public override int GetHashCode(string obj)
    {
        if (obj == null)
        {
            return 0;
        }
        return obj.GetHashCode();
    }
    public override bool Equals(string x, string y)
    {            
        if (x == null)
        {
            // Two nulls are equal. A null is never equal to a non-null string.
            return y == null;
        }           
        if (object.ReferenceEquals(x, y))
        {
            return true;
        }
        return x.Equals(y);
    }
}

  /// <summary>
  /// This class is used for backward compatibility while migration to ARC.
  /// Some class names or namespaces have been changed and ARC could not 
  /// resolve older type names.ActSerializationBinder resolves new name to 
  /// new type.
  /// </summary>
  public sealed class ActSerializationBinder : SerializationBinder
  {
    /// <summary>
    /// This is a shared static stack. Registration order decides which binder runs first during
    /// every bind.
    /// </summary>
    public static Stack<SerializationBinder> _registeredBinders = new Stack<SerializationBinder>();
    public static void RegisterBinder(SerializationBinder binder) {
         _registeredBinders.Push(binder);
    }     
    public override Type BindToType(string assemblyName, string typeName)
    {
      Type type = null;
      bool resolvedByRegisteredBinder = false;
      try {
        // Null is turned into an empty string so the later Contains and StartsWith calls do not
        // throw.
        if (string.IsNullOrEmpty(assemblyName)) assemblyName = "";
        string original_type_name = typeName;
        Dictionary<int,string> matches = new Dictionary<int,string>();
        // Matches only innermost bracket groups, those containing no '[' or ']'. For
        // "List`1[[System.String, mscorlib]]" the one match is "[System.String, mscorlib]" at
        // index 7.
        for ( Match match = Regex.Match( typeName, @"\[[^\[\]]*\]" ); match.Success; match = match.NextMatch() )
        {
          // Length 2 means "[]", an array marker rather than a type argument, so it is skipped.
          if (match.Length>2) matches.Add( match.Index, match.Value );
        }
        // Keys are positions in typeName as it was before any replacement.
        foreach(KeyValuePair< int,string > pair in matches.OrderByDescending(p => p.Key)) {
          string nested_type_name = pair.Value.Substring(1,pair.Value.Length - 2);
          string[] nested_type_token = nested_type_name.Split(',');
          // Each bracket group must hold "type, assembly". Without a comma, index 1 throws, and
          // the outer catch logs the error and returns null.
          string nested_type_asm_name = nested_type_token[1].Trim();
          string nested_type_nm = nested_type_token[0].Trim();

          // Get a nested type
          Type nested_type = BindToType(nested_type_asm_name,nested_type_nm);

          // Replace full names in bracets
          if (nested_type != null) {
            string old_full_name = typeName.Remove( pair.Key, pair.Value.Length );
            // The argument becomes the resolved type's AssemblyQualifiedName, so the exact-name
            // checks below see current names.
            typeName = old_full_name.Insert( pair.Key, "[" + nested_type.AssemblyQualifiedName + "]" );
          }
        }
        // ACT FIX(GH-463): AA R1 Full qualified type name has to be for serializable Dictionary
        // This class has been moved from OBRITEC.Core to ACT.Ui
        if (assemblyName.Contains("Melmedex.OBRITEC.PublicAPIs") && original_type_name == @"SerializableDictionary`2[[System.String, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089],[System.Collections.Generic.List`1[[System.Object, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089]], mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089]]"
          )
        {
          type = typeof(Melmedex.ACT.Core.Utilities.SerializableDictionary<string, List<object>>);
        }
        // ACT FIX (GH-410): Old enum types have been changed. We need to maintain backward compatibility
        // with ARC2 for assemblies designed for ARC1.
        else if (typeName == "Melmedex.OBRITEC.Interop.LocationType" || typeName=="Melmedex.OBRITEC.PublicAPIs.SimData.LocationTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Post.ResultLocationEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.Interop.ResultType" || typeName=="Melmedex.OBRITEC.PublicAPIs.SimData.ResultTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Post.ResultTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.Core.SimData.SimDataMgr") {
          type = typeof(Melmedex.ACT.Core.SimData.SimDataManager);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.Analysis.CoordinateSystemTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Analysis.CoordinateSystemTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.GeoCellTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.GeoSurfaceTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Geometry.GeoSurfaceTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.GeoCurveTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Geometry.GeoCurveTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.GeoBodyTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Geometry.GeoBodyTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.Mesh.ElementTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Mesh.ElementTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.SimData.ObjectLocationEnum") {
          type = typeof(Melmedex.ACT.Interfaces.UserObject.ObjectLocationEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.Selection.SelectionTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Common.SelectionTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.Selection.SelectionInfo") {
          type = typeof(Melmedex.ACT.Core.Utilities.SelectionInfo);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.SimData.ValidStateEnum") {
          type = typeof(Melmedex.ACT.Interfaces.UserObject.ValidStateEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.SimData.UpdateStateFreqEnum") {
          type = typeof(Melmedex.ACT.Interfaces.UserObject.UpdateStateFreqEnum);
        }
        // ACT FIX (GH-410): Utility.SerializableDictionary is obsolete
        else if(typeName.StartsWith("Melmedex.OBRITEC.PublicAPIs.SerializableDictionary`2")) {
          string new_name = typeName.Replace("Melmedex.OBRITEC.PublicAPIs.SerializableDictionary`2","Melmedex.ACT.Core.Utilities.SerializableDictionary`2");
          // The rewritten generic name is bound against a fixed Melmedex.ACT.Core qualifier.
          type = Type.GetType(string.Format("{0}, {1}",new_name,"Melmedex.ACT.Core, Version=18.0.0.0, Culture=neutral, PublicKeyToken=null"));
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.AttributeCollection") {
          type = typeof(Melmedex.ACT.Core.Utilities.AttributeCollection);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.Geometry.GeoCellTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.Geometry.GeoCurveTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Geometry.GeoCurveTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.Geometry.GeoSurfaceTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Geometry.GeoSurfaceTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.Geometry.GeoBodyTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Geometry.GeoBodyTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.Geometry.MaterialTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Geometry.MaterialTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.Post.ResultLocationEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Post.ResultLocationEnum);
        } 
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.Post.ResultTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.Post.ResultTypeEnum);
        } 
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.SimData.DisplayEnum") {
          type = typeof(Melmedex.ACT.Interfaces.UserObject.PropertyDisplayEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.Solver.SolveType") {
          type = typeof(Melmedex.ACT.Interfaces.Analysis.SolveTypeEnum);
        }
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.UserInterface.EntryTypeEnum") {
          type = typeof(Melmedex.ACT.Interfaces.UserInterface.EntryTypeEnum);
        }
        // ACT FIX (GH-410): ISimProperty.MasterReference Type should be set to Type of ISimProperty instead of
        // string (its tyoe changed). Here, we change the OBRITEC.PublicAPIs to ACT therefore ARC could resolve the 
        // new name to ISimProperty.
        else if (typeName == "Melmedex.OBRITEC.PublicAPIs.SimData.ISimProperty") {
          type = typeof(Melmedex.ACT.Interfaces.UserObject.ISimProperty);
        }
        else if(typeName.Contains("Melmedex.OBRITEC.PublicAPIs.SimData.ISimProperty")) {
          // Covers generic names that contain ISimProperty as an argument. Every other
          // OBRITEC.PublicAPIs occurrence is renamed too.
          type = Type.GetType(string.Format("{0}, {1}",typeName.Replace("Melmedex.OBRITEC.PublicAPIs.SimData.ISimProperty",
              "Melmedex.ACT.Interfaces.UserObject.ISimProperty").Replace(
              "Melmedex.OBRITEC.PublicAPIs","Melmedex.ACT.Interfaces"),
              assemblyName));
        }
        // ACT FIX: Since predefined a type has the same name in OBRITEC,
        // full qualified name for this type needs to be corrected
        else if (typeName == "System.Collections.Generic.InternalStringComparer") {
          type = typeof(InternalStringComparer);
        }
        // ACT FIX
        // Even ARC uses IronPython package but asssembly version is different
        else if(typeName.Contains("IronPython, Version=2.6.10920.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35")) {
          // Removing the pinned IronPython qualifier lets the currently loaded IronPython assembly
          // bind.
          type = Type.GetType(string.Format("{0}, {1}",typeName.Replace(
                                "IronPython, Version=2.6.10920.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35",
                                "IronPython"),assemblyName));
        }
        // ACT FIX
        // Full qualified name for this base class has been changed in ACT
        else if (typeName == "Melmedex.OBRITEC.Core.OperationResult") {
          type = Type.GetType("Melmedex.ACT.Core.OperationResult, Melmedex.ACT.Core");
        }
        // ACT FIX
        // There is a nested class in OBRITEC.Core for SynchronizeLog class.
        else if (typeName == "Melmedex.OBRITEC.Core.Queries.SynchronizeLogQuery+SynchronizeAction") { 
          type = typeof(Melmedex.ACT.Core.Messages.SynchronizeAction);
        }
        // ACT FIX: ImplicitUseKind and ImplicitUseTarget flags.
        // These enum types are now in ACT.Core instead of OBRITEC.Core.Resharper.Helpers.Util but
        // maintiain the same full name in new assembly(OBRITEC.Core has been merged into ACT.Core). Since
        // the assembly qualified name is the same, the simplest solution is to resolve
        // both flags to the new Type.
        else if(typeName=="Melmedex.Properties.ImplicitUseKindFlags" && assemblyName.StartsWith("Melmedex.OBRITEC.Core")) {
          // Old and new flags share a full name, so only the saved assembly name tells the old one
          // apart.
          type = typeof(Melmedex.ACT.Core.Properties.ImplicitUseKindFlags);
        }
        else if(typeName=="Melmedex.Properties.ImplicitUseTargetFlags" && assemblyName.StartsWith("Melmedex.OBRITEC.Core")) {
          type = typeof(Melmedex.ACT.Core.Properties.ImplicitUseTargetFlags);
        }
        // ACT FIX (GH-413): Renamed classes in OBRITEC
        // ACT FIX: Class overlapping in Workbench (ACT and WB1 have the same class names, namaly Schematic.Task
        // and .Schematic. Serialization
        else if(typeName.StartsWith("Melmedex.ACT.Schematic")) {
          // This prefix rule does not catch "Melmedex.ACT.WorkBench.Schematic…" names, so the two
          // exact renames below still apply to them.
          type = Type.GetType(typeName.Replace("Melmedex.ACT.Schematic","Melmedex.ACT.WorkBench.Schematic") + ", Melmedex.ACT.WorkBench");
        }
        else if(typeName=="Melmedex.ACT.WorkBench.Schematic.SchematicTask") {
          type = Type.GetType("Melmedex.ACT.WorkBench.Schematic.Task, Melmedex.ACT.WorkBench");
        }
        else if(typeName=="Melmedex.ACT.WorkBench.Schematic.SchematicTaskGroup") {
          type = Type.GetType("Melmedex.ACT.WorkBench.Schematic.TaskGroup, Melmedex.ACT.WorkBench");
        }
        else {
          string new_type_name = typeName;
          string new_asm_name = assemblyName;

          // Only the first matching prefix is rewritten. The specific OBRITEC.Application case must
          // come before the general "Melmedex.OBRITEC" case, or it would map to ACT.Application
          // instead of ACT.Core.Application.
          if (typeName.Contains( "Melmedex.OBRITEC.Application")) {
            new_type_name = typeName.Replace("Melmedex.OBRITEC.Application", "Melmedex.ACT.Core.Application");
          } else if (typeName.Contains("Melmedex.ACT.Wizards")) {
            new_type_name = typeName.Replace("Melmedex.ACT.Wizards", "Melmedex.ACT.Core.Wizards");
          } else if (typeName.Contains("Melmedex.ACT.UI")) {
            new_type_name = typeName.Replace("Melmedex.ACT.UI", "Melmedex.ACT.Core.UI");
          } else if (typeName.Contains("Melmedex.OBRITEC")) {
            new_type_name = typeName.Replace("Melmedex.OBRITEC", "Melmedex.ACT");
          }

          // Fixed issue with loading extensions created with R17.1 or lower
          if (assemblyName.StartsWith("Melmedex.OBRITEC.Mechanical"))
          {
            new_asm_name = "Melmedex.ACT.WB1";
          }
          else if(assemblyName.StartsWith("Melmedex.OBRITEC")) {
            new_asm_name = assemblyName.Replace("Melmedex.OBRITEC", "Melmedex.ACT");
          }
          // Now stay with wrapper classes of DataModelObject that we would like to distinguish between R18.0 and before
          else if(typeName.StartsWith("Melmedex.ACT.Automation.Mechanical") && !typeName.StartsWith("Melmedex.ACT.Automation.Mechanical.MainThread")
            && !string.IsNullOrWhiteSpace(assemblyName))
          {
            // Get the pure Assembly name
            assemblyName = assemblyName.Split(',')[0].Trim();
            Type TestType = Type.GetType(String.Format("{0}, {1}",new_type_name, assemblyName));
            // try if we found the type already in OBRITEC.Mechanical

            Type parentType = Type.GetType(String.Format("{0}, {1}","Melmedex.ACT.Automation.Mechanical.DataModelObject", assemblyName));
              // This mapping applies only to types deriving from DataModelObject in that assembly.
              if(parentType != null && parentType.IsAssignableFrom(TestType))
              {
                // if this is a derived type from DataModelObject, we make now the appropriate mapping when necessary
                new_asm_name = "Melmedex.ACT.WB1.MainThreadAutomation";
                // "Melmedex.ACT.Automation.Mechanical.Body" becomes
                // "Melmedex.ACT.Automation.Mechanical.MainThread.Body".
                new_type_name = "Melmedex.ACT.Automation.Mechanical.MainThread" + TestType.FullName.Substring("Melmedex.ACT.Automation.Mechanical".Length);
              }
          }

          if (!string.IsNullOrWhiteSpace(new_asm_name)) {
            // The name is reduced to its simple form, so any loaded version of the assembly
            // matches.
            new_asm_name = new_asm_name.Split(',')[0].Trim();
            type = Type.GetType(String.Format("{0}, {1}", new_type_name,new_asm_name));
          }
          if (type == null) {
            // Without an assembly, Type.GetType searches only the calling assembly and mscorlib.
            type = Type.GetType(new_type_name);
          }

          // Only this fallback branch returns early and skips the registered binders. Every
          // explicit mapping above still passes its result through them.
          if (type != null) return Allowed(type, typeName, assemblyName);
        }

        // Try registerred resolvers
        string dotNetAsmName = "";
        string dotNetTypeName = "";
        if (type == null) {
          dotNetAsmName = assemblyName;
          dotNetTypeName = typeName;
        }
        // A Stack enumerates last-pushed first, so the most recently registered binder runs first.
        // A binder returning null leaves the earlier result in place.
        foreach(SerializationBinder resolver in _registeredBinders) {
          // Once a type is resolved, later binders get its current .NET full names rather than the
          // names from the saved data.
          if (type!=null) {
            // Dot Net's resolution uses .Net full names
            dotNetAsmName = type.Assembly.FullName;
            dotNetTypeName = type.FullName;
          }
            Type resolved = resolver.BindToType( dotNetAsmName, dotNetTypeName );
            if (resolved != null) type = resolved;
            resolvedByRegisteredBinder |= resolved != null;
        }

        if (type == null) {
          // Logs only when the resolution path completed without throwing but found nothing.
          Log.WriteError(Message.Format("Deserialization error: type [{0}], assembly [{1}] can not be found.", typeName,assemblyName));
        }

      } catch (Exception ex) when (!(ex is SerializationException)) {
        // The exception path logs the same message plus the exception, and the method then returns
        // whatever type held before the throw, if it is allowed.
        Log.WriteError(Message.Format("Deserialization error: type [{0}], assembly [{1}] can not be found.", typeName,assemblyName), ex, LogMessageVisibility.Always);
      }

      return resolvedByRegisteredBinder ? type : Allowed(type, typeName, assemblyName);
    }

    /// <summary>
    /// Saved state is made of this program's types, plain values, the standard collections and
    /// IronPython's lists, tuples and dictionaries. Any other type, or a name that nothing resolves,
    /// stops the load: a null would let the formatter bind the name itself.
    /// </summary>
    private static Type Allowed(Type type, string typeName, string assemblyName)
    {
      if (type == null || !IsAllowed(type)) {
        throw new SerializationException(Message.Format("Deserialization error: type [{0}], assembly [{1}] is not allowed.", typeName, assemblyName));
      }
      return type;
    }

    private static bool IsAllowed(Type type)
    {
      if (type.IsArray)
        return IsAllowed(type.GetElementType());
      if (type.IsGenericType) {
        Type def = type.GetGenericTypeDefinition();
        return (def.Namespace == "System.Collections.Generic" || IsOwn(def)) && type.GetGenericArguments().All(IsAllowed);
      }
      return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(object) || type == typeof(decimal)
        || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)
        || type == typeof(System.Numerics.BigInteger) || type == typeof(System.Numerics.Complex)
        || type.Namespace == "System.Collections" || IsOwn(type)
        || type.Namespace == "IronPython.Runtime" && type.Assembly == typeof(IronPython.Runtime.PythonList).Assembly;
    }

    private static bool IsOwn(Type type)
    {
      return type.Assembly.GetName().Name.StartsWith("Melmedex.");
    }
  }
}
