/*
 * Wraps a CLR type for completion. When given argument types it first closes an open generic
 * definition, then records the type's traits, recursively describes its generic arguments and, for
 * generic types, swaps the name for a prototype string. Visibility lets IronPython types through
 * and limits other types declared in the Melmedex namespace to published ones. Member listing
 * offers only public static members, including those inherited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.ReflectionExtension;

namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
   /// <summary>
   /// Describes a CLR type and its constructors, members and methods
   /// </summary>
   public class TypeDescriptor : SymbolDescriptor 
   {
       #region Private/protected/internal fields and methods
       private readonly bool _isFromAutomation;
       private readonly bool _isGeneric;
       private readonly bool _isInterface;
       private readonly bool _containsGenericParameters;
       private readonly bool _isAbstract;
       private readonly bool _isEnum;
       private readonly List<TypeDescriptor> _genericArguments;
       private readonly string _caption; 

       /// <summary>
       /// Closes the type only if arguments are given and it is an open generic definition; for
       /// example List&lt;&gt; with [int] becomes List&lt;int&gt;. Otherwise the type is returned
       /// as is.
       /// </summary>
       private static Type ConstructGenericType(Type type, List<Type> genericArguments)
       {
          if (genericArguments != null && type.ContainsGenericParameters && type.IsGenericTypeDefinition)
              type = type.MakeGenericType(genericArguments.ToArray());
          return type;
       }

      #endregion

       /// <summary>
       /// ConstructGenericType runs twice because the base initializer needs both the signature
       /// name and the type before the body can run; the body then reads the base Type, which is
       /// the constructed type.
       /// </summary>
       public TypeDescriptor(Type type, List<Type> genericArguments = null) :
           base(ConstructGenericType(type, genericArguments).GetTypeSignature(false, true), ConstructGenericType(type, genericArguments))
      {
        _isGeneric = Type.IsGenericType;
        _containsGenericParameters = Type.ContainsGenericParameters;
        // A plain prefix test on the namespace; types with no namespace count as not from
        // automation.
        _isFromAutomation = Type.Namespace != null && Type.Namespace.StartsWith("Melmedex.ACT.Automation");
        _isInterface = Type.IsInterface;
        _isAbstract = Type.IsAbstract;
        _isEnum = Type.IsEnum;
        _genericArguments = new List<TypeDescriptor>();
        _caption = "";

        // Each generic argument gets its own TypeDescriptor, so nested generics build a tree; for
        // an unclosed definition these are the generic parameters themselves.
        if (_isGeneric)
          foreach (var genericArgument in Type.GetGenericArguments())
            _genericArguments.Add(new TypeDescriptor(genericArgument));

        // For generic types the signature-based name from the base call is replaced by
        // GetPrototype(true).
        if (_isGeneric)
          Name = GetPrototype(true);
      }

    /// <summary>
    /// Checks whether the symbol is generic type or not
    /// </summary>
    /// <value>If the symbol is template, return true, otherwise false</value>
    public override bool ContainsGenericParameters
      {
         get { return _containsGenericParameters; }
      }

      public bool IsGeneric {
         get { return _isGeneric; }
      }

      public bool IsAbstract {
         get { return _isAbstract; }
      }

      public bool IsInterface {
         get { return _isInterface; }
      }

      public bool IsFromAutomation {
         get { return _isFromAutomation; }
      }

      public bool IsEnum {
         get { return _isEnum; }
      }

      public List<TypeDescriptor> GenericArguments {
         get { return _genericArguments; }
      }

      public string Caption {
         get { return _caption; }
      }


      #region SymbolDescriptor implementation

      /// <summary>
      /// Gets the category of symbol descriptor
      /// </summary>
      /// <value>The category</value>
      public override SymbolCategory Category 
      {
          get { return SymbolCategory.Type; }
      }


      public override bool IsVisible 
      {
          get
          {
              // IronPython types are always shown. Any other type is hidden only when it is
              // declared in the Melmedex namespace and not published.
              if (Type.Namespace != null && Type.Namespace.StartsWith("IronPython"))
                  return true;
              return !IsDeclaredInMelmedexNamespace || Type.IsPublished();
          }
      }

      protected override void PopulateMemberProposals(List<SymbolDescriptor> proposals)
      {
         // Lists static members only, since an entry reached through a type name exposes no
         // instance; FlattenHierarchy adds the public statics of base classes.
         var searchFlags = System.Reflection.BindingFlags.Static
                           | System.Reflection.BindingFlags.Public
                           | System.Reflection.BindingFlags.FlattenHierarchy;

         PopulateMemberProposalsOnType(Type, searchFlags, proposals);
      }


      #endregion
   }
}
