namespace Melmedex.DesignXplorer.ParameterManager
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// <para>
  /// ParameterTemplateItf Interface//
  /// 
  /// </para>
  /// <para>
  /// This is the interface from which to instantiate Templates for resuming PD State files.
  /// </para>
  /// </summary>
  [GuidAttribute("ca5d290a-7d18-4e20-8bfa-e8b7edf7d124")]
  [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
  [ComImport()]
  public interface IParameterTemplateItf
  {
    /// <summary>
    /// <para>
    /// Returns/Sets the value of the Double 'LowerBound' //
    /// 
    /// </para>
    /// <para>
    /// This is the method signature for getting and setting property 'LowerBound' // Returns/Sets the value of the Double 'LowerBound'
    /// </para>
    /// </summary>
    [DispIdAttribute(1)]
    double LowerBound { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(1)]
    get;[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(1)]
    [param: InAttribute()]
    set; }

    /// <summary>
    /// <para>
    /// Returns/Sets the value of the Double 'UpperBound' //
    /// 
    /// </para>
    /// <para>
    /// This is the method signature for getting and setting property 'UpperBound' // Returns/Sets the value of the Double 'UpperBound'
    /// </para>
    /// </summary>
    [DispIdAttribute(2)]
    double UpperBound { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(2)]
    get;[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(2)]
    [param: InAttribute()]
    set; }

    /// <summary>
    /// <para>
    /// Returns/Sets the value of the PMTEnum ParameterAccess //
    /// 
    /// </para>
    /// <para>
    /// This is the method signature for getting and setting property 'ParameterAccess' // Returns/Sets the value of the PMTEnum ParameterAccess
    /// </para>
    /// </summary>
    [DispIdAttribute(3)]
    ParameterAccess ParameterAccess { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(3)]
    get;[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(3)]
    [param: InAttribute()]
    set; }

    /// <summary>
    /// <para>
    /// Returns the BSTR holding the 'ID' of this //
    /// </para>
    /// <para>
    /// This is the method signature for getting property 'ID' // Returns the BSTR holding the 'ID' of this
    /// </para>
    /// </summary>
    [DispIdAttribute(4)]
    string ID { [return: MarshalAsAttribute(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(4)]
    get; }

    /// <summary>
    /// Returns a BSTR containing the XML string of this.
    /// BSTR get_XML()
    /// 
    /// </summary>
    [DispIdAttribute(5)]
    [return: MarshalAsAttribute(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    string get_XML();
  }

  /// <summary>
  /// <para>
  /// ParameterTemplatesItf Interface//
  /// 
  /// </para>
  /// <para>
  /// This is the interface defined for Managing Param Template objects. 
  ///  These are used for resuming PM State files.
  /// </para>
  /// </summary>
  [GuidAttribute("ffd18f04-f283-48eb-91a8-adecbba40833")]
  [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
  [ComImport()]
  public interface IParameterTemplatesItf
  {
    /// <summary>
    /// Returns a single Template managed by this collection.
    /// IParameterTemplateItf get_Item(VARIANT vt0BasedIdxOrId)
    /// 
    /// </summary>
    [DispIdAttribute(0)]
    IParameterTemplateItf this[[InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object vt0BasedIdxOrId] { [return: MarshalAsAttribute(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(0)]
    get; }

    /// <summary>
    /// Creates a new Template holder object and adds to this Collection.
    /// IParameterTemplateItf AddTemplate()
    /// 
    /// </summary>
    [DispIdAttribute(1)]
    [return: MarshalAsAttribute(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    IParameterTemplateItf AddTemplate();

    /// <summary>
    /// Clears this collection of all managed references.
    /// void Clear()
    /// 
    /// </summary>
    [DispIdAttribute(2)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void Clear();

    /// <summary>
    /// Removes a Template holder from this collection.
    /// void Remove(VARIANT vt0BasedIdxOrId)
    /// 
    /// </summary>
    [DispIdAttribute(3)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void Remove([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object vt0BasedIdxOrId);

    /// <summary>
    /// Returns the count of this collection in LONG.
    /// </summary>
    [DispIdAttribute(4)]
    int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(4)]
    get; }

    /// <summary>
    /// Returns a new Template object when provided an IUnknown of an open file.
    /// IParameterTemplateItf ResumeTemplate([In] IUnknown* pUnk)
    /// 
    /// </summary>
    [DispIdAttribute(5)]
    [return: MarshalAsAttribute(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    IParameterTemplateItf ResumeTemplate([InAttribute()] [MarshalAsAttribute(UnmanagedType.IUnknown)] object pUnk);

    /// <summary>
    /// Returns a new Template object when provided an XML formatted BSTR.
    /// IParameterTemplateItf ResumeTemplateXML(BSTR bsXMLStr)
    /// 
    /// </summary>
    [DispIdAttribute(6)]
    [return: MarshalAsAttribute(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    IParameterTemplateItf ResumeTemplateXML([InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string bsXMLStr);
  }

  /// <summary>
  /// <para>
  /// IPointerTypeItf Interface//
  /// 
  /// </para>
  /// <para>
  /// This is the interface on the PointerType portion of an Attribute.
  /// </para>
  /// </summary>
  [GuidAttribute("c83475e8-b32d-4162-8451-d6b09bb7fdd2")]
  [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
  [ComImport()]
  public interface IPointerTypeItf
  {
    /// <summary>
    /// <para>
    /// Returns/Sets the value of the IUnknown* 'UnknownValue' //
    /// 
    /// </para>
    /// <para>
    /// This is the method signature for getting and setting property 'UnknownValue'
    /// </para>
    /// </summary>
    [DispIdAttribute(1)]
    object UnknownValue { [return: MarshalAsAttribute(UnmanagedType.IUnknown)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(1)]
    get;[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(1)]
    [param: InAttribute()]
    [param: MarshalAsAttribute(UnmanagedType.IUnknown)]
    set; }

    /// <summary>
    /// <para>
    /// Returns the value of the Types Enum AttributeValueType //
    /// 
    /// </para>
    /// <para>
    /// This is the method signature for getting property 'AttributeValueType' // Returns the value of the Types Enum AttributeValueType
    /// </para>
    /// </summary>
    [DispIdAttribute(2)]
    Types AttributeValueType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(2)]
    get; }
  }

  /// <summary>
  /// <para>
  /// IStringTypeItf Interface//
  /// 
  /// </para>
  /// <para>
  /// This is the interface on the StringType portion of the Attribute.
  /// </para>
  /// </summary>
  [GuidAttribute("3de4ba0c-aee6-48b1-bcb8-b4689f0f6d96")]
  [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
  [ComImport()]
  public interface IStringTypeItf
  {
    /// <summary>
    /// <para>
    /// Returns/Sets the value of the BSTR 'StringValue' //
    /// 
    /// </para>
    /// <para>
    /// This is the method signature for getting and setting property 'StringValue'
    /// </para>
    /// </summary>
    [DispIdAttribute(1)]
    string StringValue { [return: MarshalAsAttribute(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(1)]
    get;[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(1)]
    [param: InAttribute()]
    [param: MarshalAsAttribute(UnmanagedType.BStr)]
    set; }

    /// <summary>
    /// <para>
    /// Returns the value of the Types Enum AttributeValueType //
    /// 
    /// </para>
    /// <para>
    /// This is the method signature for getting property 'AttributeValueType' // Returns the value of the Types Enum AttributeValueType
    /// </para>
    /// </summary>
    [DispIdAttribute(2)]
    Types AttributeValueType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(2)]
    get; }
  }

  /// <summary>
  /// <para>
  /// IVectorOutputItf Interface//
  /// 
  /// </para>
  /// <para>
  /// This is the interface on a VectorOutput attribute.
  /// </para>
  /// </summary>
  [GuidAttribute("bd626418-f9ed-4220-ae53-5cff5e480120")]
  [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
  [ComImport()]
  public interface IVectorOutputItf
  {
    /// <summary>
    /// <para>
    /// Returns/Sets the value of the IArrayItf* 'Array' //
    /// 
    /// </para>
    /// <para>
    /// This is the method signature for getting and setting property 'Array'
    /// </para>
    /// </summary>
    [DispIdAttribute(1)]
    IArrayItf Array { [return: MarshalAsAttribute(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(1)]
    get;[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(1)]
    [param: InAttribute()]
    [param: MarshalAsAttribute(UnmanagedType.Interface)]
    set; }

    /// <summary>
    /// <para>
    /// Returns the value of the PMTEnum ParameterNature //
    /// 
    /// </para>
    /// <para>
    /// This is the method signature for getting property 'Nature' // Returns the value of the PMTEnum ParameterNature
    /// </para>
    /// </summary>
    [DispIdAttribute(2)]
    ParameterNature Nature { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(2)]
    get; }

    /// <summary>
    /// <para>
    /// Returns the value of the PMTEnum ParameterAccess //
    /// 
    /// </para>
    /// <para>
    /// This is the method signature for getting property 'Access' // Returns the value of the PMTEnum ParameterAccess
    /// </para>
    /// </summary>
    [DispIdAttribute(3)]
    ParameterAccess Access { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispIdAttribute(3)]
    get; }
  }

  /// <summary>
  /// <para>
  /// ParameterAccess ENUM//
  /// 
  /// </para>
  /// <para>
  /// Parameter access enums.
  /// </para>
  /// </summary>
  public enum ParameterAccess
  {
    /// <summary>
    /// <para>
    /// eInput -- Input Parameters
    /// 
    /// </para>
    /// <para>
    /// Access type for input parameters.
    /// </para>
    /// </summary>
    eInput,
    /// <summary>
    /// <para>
    /// eOutput -- Output Parameters
    /// 
    /// </para>
    /// <para>
    /// Access type for output parameters.
    /// </para>
    /// </summary>
    eOutput,
		// Other spellings of these members that 017 names.
		Input = eInput,
		PA_Input = eInput,
		eAssignable = eInput,
		ePA_Editable = eInput,
		Output = eOutput,
		ParameterOutput = eOutput,
		PA_Calculation = eOutput,
  }

  /// <summary>
  /// <para>
  /// ParameterNature ENUM
  /// 
  /// </para>
  /// <para>
  /// Parameter nature enums.
  /// </para>
  /// </summary>
  public enum ParameterNature
  {
    /// <summary>
    /// <para>
    /// eNatureContinuous -- Continuous
    /// 
    /// </para>
    /// <para>
    /// Continuous parameter type.
    /// </para>
    /// </summary>
    eNatureContinuous,
    /// <summary>
    /// <para>
    /// eNatureUsability -- Usability
    /// 
    /// </para>
    /// <para>
    /// Usability parameter type.
    /// </para>
    /// </summary>
    eNatureUsability,
    /// <summary>
    /// <para>
    /// eNatureDiscrete -- Discrete
    /// 
    /// </para>
    /// <para>
    /// Discrete parameter type.
    /// </para>
    /// </summary>
    eNatureDiscrete,
    /// <summary>
    /// <para>
    /// eNatureBoolean -- Boolean
    /// 
    /// </para>
    /// <para>
    /// Boolean parameter type.
    /// </para>
    /// </summary>
    eNatureBoolean,
    /// <summary>
    /// <para>
    /// eNatureArrayBased -- Array
    /// 
    /// </para>
    /// <para>
    /// Array based parameter type.
    /// </para>
    /// </summary>
    eNatureArrayBased,
    /// <summary>
    /// <para>
    /// eNatureDerived -- Derived
    /// 
    /// </para>
    /// <para>
    /// Derived continuous parameter type.
    /// </para>
    /// </summary>
    eNatureDerived,
		// Other spellings of these members that 017 names.
		Continuous = eNatureContinuous,
		ContinuousParameter = eNatureContinuous,
		PN_Continuous = eNatureContinuous,
		ePN_Continuous = eNatureContinuous,
		Discrete = eNatureDiscrete,
		DiscreteParameter = eNatureDiscrete,
		PN_Discrete = eNatureDiscrete,
		DISCRETE = eNatureDiscrete,
		IntegerDiscrete = eNatureDiscrete,
		ContinuousWithLevels = eNatureUsability,
		Level = eNatureUsability,
		DerivedParameter = eNatureDerived,
		BooleanParameter = eNatureBoolean,
  }

  /// <summary>
  /// <para>
  /// StepDefinition ENUM
  /// 
  /// </para>
  /// <para>
  /// Step definitions for usability type paramters.
  /// </para>
  /// </summary>
  public enum StepDefinition
  {
    /// <summary>
    /// <para>
    /// eByValue
    /// 
    /// </para>
    /// <para>
    /// Define step by number of steps.
    /// </para>
    /// </summary>
    eByValue,
    /// <summary>
    /// <para>
    /// eByStep
    /// 
    /// </para>
    /// <para>
    /// Define steps by step size.
    /// </para>
    /// </summary>
    eByStep,
    /// <summary>
    /// <para>
    /// eByEquation
    /// 
    /// </para>
    /// <para>
    /// Define steps by equation.
    /// </para>
    /// </summary>
    eByEquation
  }

  /// <summary>
  /// <para>
  /// Types ENUM
  /// 
  /// </para>
  /// <para>
  /// Basic types. When dumped for xml compatibility are 0-based.
  /// </para>
  /// </summary>
  public enum Types
  {
    /// <summary>
    /// <para>
    /// eIntegerType -- Integer
    /// 
    /// </para>
    /// <para>
    /// Type int.
    /// </para>
    /// </summary>
    eIntegerType,
    /// <summary>
    /// <para>
    /// eDoubleType -- Double
    /// 
    /// </para>
    /// <para>
    /// Type double.
    /// </para>
    /// </summary>
    eDoubleType,
    /// <summary>
    /// <para>
    /// eStringType -- String
    /// 
    /// </para>
    /// <para>
    /// Type string.
    /// </para>
    /// </summary>
    eStringType,
    /// <summary>
    /// <para>
    /// eArrayType -- Array
    /// 
    /// </para>
    /// <para>
    /// Type array.
    /// </para>
    /// </summary>
    eArrayType,
    /// <summary>
    /// <para>
    /// ePointerType -- PointerType
    /// 
    /// </para>
    /// <para>
    /// Pointer type.
    /// </para>
    /// </summary>
    ePointerType,
    eInteger = eIntegerType, // the spellings 017 uses
    eDouble = eDoubleType,
    eString = eStringType
  }
}
