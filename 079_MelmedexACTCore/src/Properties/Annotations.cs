using System;

namespace Melmedex.ACT.Core.Properties
{
	/// <summary>Specifies that an entity is implicitly used in the source or runtime</summary>
	/// <remarks>Applying this attribute means that an entity (Class, Method, Event, etc...)
	/// is considered as used even without any code references (it is instantiated by Reflection for example).</remarks>
	/// <example>
	/// <para>[UsedImplicitly]</para>
	/// <para>public class MyClass<br />&#32;&#32;&#32;&#32;{<br />&#32;&#32;&#32;&#32;&#32;&#32;&#32;&#32;[UsedImplicitly]<br />&#32;&#32;&#32;&#32;&#32;&#32;&#32;&#32;public int MyMethod(...) {...}<br />&#32;&#32;&#32;&#32;}
	/// </para>
	/// </example>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class UsedImplicitlyAttribute : Attribute
	{
		/// <summary>
		/// Chains to the two-argument constructor so every instance ends up with both flag sets
		/// assigned, here Default for each.
		/// </summary>
		[UsedImplicitly]
		public UsedImplicitlyAttribute()
			: this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default)
		{
		}

		[UsedImplicitly]
		public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
		{
			// Stored with a private setter, so the flags are fixed once the attribute is
			// constructed.
			UseKindFlags = useKindFlags;
			TargetFlags = targetFlags;
		}

		/// <summary>
		/// Leaves the targets at Default, which is Itself, so only the marked entity counts as
		/// used.
		/// </summary>
		[UsedImplicitly]
		public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags)
			: this(useKindFlags, ImplicitUseTargetFlags.Default)
		{
		}

		/// <summary>
		/// Leaves the use kind at Default, the combination of Access, Assign and fixed-signature
		/// instantiation.
		/// </summary>
		[UsedImplicitly]
		public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags)
			: this(ImplicitUseKindFlags.Default, targetFlags)
		{
		}

		[UsedImplicitly]
		public ImplicitUseKindFlags UseKindFlags { get; private set; }
		[UsedImplicitly]
		public ImplicitUseTargetFlags TargetFlags { get; private set; }
	}

	/// <summary>Should be used on attributes to indicate that they should be treated
	/// as implicit use when one of the constructor parameters is marked as such</summary>
	[AttributeUsage(
		AttributeTargets.Class,
		AllowMultiple = false,
		Inherited = true)]
	public sealed class MeansImplicitUseAttribute : Attribute
	{
		/// <summary>
		/// Mirrors UsedImplicitlyAttribute; placed on an attribute class, so that whatever carries
		/// that attribute is treated as used.
		/// </summary>
		[UsedImplicitly]
		public MeansImplicitUseAttribute()
			: this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default)
		{
		}

		/// <summary>
		/// Both flag values are kept as given; no combination is rejected or normalised.
		/// </summary>
		[UsedImplicitly]
		public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
		{
			UseKindFlags = useKindFlags;
			TargetFlags = targetFlags;
		}

		[UsedImplicitly]
		public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags)
			: this(useKindFlags, ImplicitUseTargetFlags.Default)
		{
		}

		[UsedImplicitly]
		public MeansImplicitUseAttribute(ImplicitUseTargetFlags targetFlags)
			: this(ImplicitUseKindFlags.Default, targetFlags)
		{
		}

		[UsedImplicitly]
		public ImplicitUseKindFlags UseKindFlags { get; private set; }
		[UsedImplicitly]
		public ImplicitUseTargetFlags TargetFlags { get; private set; }
	}

	/// <summary>
	/// Flags enum, so kinds can be ORed; each named member holds a single distinct bit.
	/// </summary>
	[Flags]
	public enum ImplicitUseKindFlags
	{
		/// <summary>
		/// Default combines 1 | 2 | 4 = 7; InstantiatedNoFixedConstructorSignature (8) is not part
		/// of it.
		/// </summary>
		Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
		/// <summary>Only entity marked with attribute considered used</summary>
		Access = 1,
		/// <summary>Indicates implicit assignment to a member</summary>
		Assign = 2,
		/// <summary>
		/// Indicates implicit instantiation of a type with fixed constructor signature.
		/// That means any unused constructor parameters won't be reported as such.
		/// </summary>
		InstantiatedWithFixedConstructorSignature = 4,
		/// <summary>Indicates implicit instantiation of a type</summary>
		InstantiatedNoFixedConstructorSignature = 8,
	}

	/// <summary>
	/// Specify what is considered to be used implicitly when marked
	/// with <see cref="MeansImplicitUseAttribute"/> or <see cref="UsedImplicitlyAttribute"/>
	/// </summary>
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		/// <summary>
		/// Default is declared before Itself but has the same value, 1, so the two compare equal.
		/// </summary>
		Default = Itself,
		Itself = 1,
		/// <summary>Members of entity marked with attribute are considered used</summary>
		Members = 2,
		/// <summary> Entity marked with attribute and its members are considered used </summary>
		WithMembers = Itself | Members
	}

	/// <summary>
	/// Marks publicly available API which should not be removed and so is treated as used
	/// </summary>
	[MeansImplicitUse]
	public sealed class PublicAPIAttribute : Attribute
	{
		/// <summary>
		/// Marked with MeansImplicitUse, so anything carrying PublicAPI is treated as used even
		/// with no references.
		/// </summary>
		public PublicAPIAttribute()
		{
		}

		/// <summary>
		/// The comment argument is neither stored nor exposed, so it has no effect at runtime.
		/// </summary>
		public PublicAPIAttribute(string comment)
		{
		}
	}

	/// <summary>
	/// Indicates that the marked parameter is completely handled while the invoked method is on the stack
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
	public sealed class InstantHandleAttribute : Attribute
	{
	}

	/// <summary>
	/// Indicates that the function is pure.
	/// When an expression that includes a call to such method is result unused, compiler will issue a warning
	/// </summary>
	/// <remarks>
	/// Methods decorated with this attribute MUST not have any side effects.
	/// </remarks>
	[AttributeUsage(AttributeTargets.Method, Inherited = true)]
	public sealed class PureAttribute : Attribute { }

	/// <summary>
	/// Indicates that marked parameter is a path to a file or a folder within a web project.
	/// Path can be relative or absolute, starting from web root (~).
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public class PathReferenceAttribute : Attribute
	{
		public PathReferenceAttribute() { }

		/// <summary>
		/// The parameter carries the attribute being declared, so the base path is itself treated
		/// as a path reference.
		/// </summary>
		[UsedImplicitly]
		public PathReferenceAttribute([PathReference] string basePath) => BasePath = basePath;

		[UsedImplicitly]
		public string BasePath { get; private set; }
	}
}
