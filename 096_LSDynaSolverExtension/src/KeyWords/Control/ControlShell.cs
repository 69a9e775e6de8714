using System;
using System.Collections.Generic;

using Melmedex.Core.Units;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Control
{
	/// <summary>
	/// <para>The shell element processing
	/// options.</para>
	/// KeyWord: CONTROL_SHELL
	/// <para>wrpang: Maximum warpage angle in degrees permitted in planar
	/// shells before a wrapage error message is printed. Since warpage
	/// is often not important in thick, stiff shells, one may avert
	/// echoing the message in such occasions by setting the input value
	/// to a value greater than 180.0</para>
	/// KeyWordValue: WRPANG
	/// <para>esort: Automatic sorting of triangular elements (applies to
	/// triangular shells also):</para>
	/// <para>EQ.0: no sorting,</para>
	/// <para>
	/// EQ.1: sort as necessary prior to initialization. This is a one-
	/// time sort which–once done–will not be repeated if the problem
	/// is restarted.
	/// </para>
	/// KeyWordValue: ESORT
	/// <para>irnxx: Includes rotational stiffness for *CONTACT, *FORCE_TRANSDUCER,
	/// *AIRBAG, and *TIED contact interface types.</para>
	/// <para>EQ.0: no rotational support, and</para>
	/// <para>
	/// EQ.1: added stiffnesses if support is into adjacent
	/// rotational degrees of freedom.
	/// </para>
	/// <para>Limited testing has shown that IRNXX = 1 is stable. However,
	/// problems may be encountered if at the edge of the contacting surface a
	/// node belongs only to shells. Therefore, this alternative should be
	/// used with caution.</para>
	/// KeyWordValue: IRNXX
	/// <para>istupd: Thickness change option for planar shell elements.</para>
	/// <para>EQ.0: no thickness updates,</para>
	/// <para>EQ.1: shell thickness change includes membrane straining.</para>
	/// KeyWordValue: ISTUPD
	/// <para>theory: Shell theory,¶</para>
	/// 
	/// <para>EQ.1: Hughes-Liu shell with exact one point integration
	/// and old style warpage check,</para>
	/// <para>EQ.2: BCIZ triangular shell,</para>
	/// <para>EQ.3: C0 triangular shell,</para>
	/// <para>EQ.4: Belytschko-Tsay shell,</para>
	/// <para>EQ.5: Belytschko-Wong-Chang shell,</para>
	/// <para>EQ.6: Fast (co-rotational) Hughes-Liu shell,</para>
	/// 
	/// <para>EQ.7: Belytschko-Leviathan shell,</para>
	/// <para>EQ.8: Fully integrated Belytschko-Tsay membrane shell,</para>
	/// <para>EQ.9: Fully integrated Belytschko-Wong-Chang shell
	/// with 4 through-thickness integration points,</para>
	/// <para>EQ.10: C0 linear shell with 8 through-thickness integration
	/// points,</para>
	/// <para>EQ.14: Belytschko-Tsay shell with over-integrated bending
	/// terms.</para>
	/// <para>EQ.15: Belytschko-Tsay shell without membrane term</para>
	/// <para>EQ.16: Fully integrated shell element (type 16)</para>
	/// <para>
	/// EQ.18: Belytschko-Tsay shell element with 8 integration points
	/// through thickness. The integration through the thickness does not
	/// use the thickness stress update, which is an exception.
	/// </para>
	/// 
	/// 
	/// <para>
	/// Negative values roughly correspond to *ELEMENT_SHELL_{OPTION}
	///  types. That is, THEORY = -NELFORM.
	/// EQ.-1: the default shell type is the same as the option selected by
	///  using the keyword *ELEMENT_SHELL_{OPTION}.
	/// EQ.-2: Hughes-Liu shell with 2x2 integration,
	/// EQ.-3: C0 triangle,
	/// EQ.-4: Belytschko-Tsay shell,
	/// EQ.-5: Belytschko-Wong-Chang shell,
	/// EQ.-6: fast (coused in general shells,-rotated) Hughes-Liu,shell,
	/// EQ.-7: Belytschko-Leviathan shell
	/// EQ.-8: : fully integrated Belytschko-Tsay membrane shell,
	/// EQ.-10: : fully integrated Belytschko-Tsay shell
	/// EQ.-12: : fully integrated linear 4-node shell
	///  element with Assumed Natural Strain which also allows
	///  through-thickness stretch a nodal drilling degree-of-freedom
	/// EQ.-13: corotational 4-node shell element with linear
	///  thickness variation.
	/// EQ.-14: BT-shell with over integration bending
	/// EQ.-16: : fully integrated bilinear shell
	/// </para>
	/// KeyWordValue: THEORY
	/// <para>bwc: Projection method for warping stiffness in
	/// Belytschko-Wong-Chang shell (only triangular Belytschko-Wong-Chang shells
	///  are currently available):</para>
	/// <para>EQ.1: direct projection,</para>
	/// <para>EQ.2: enhanced projection (default).</para>
	/// KeyWordValue: BWC
	/// <para>miter: Plane stress plasticity option:</para>
	/// <para>EQ.1: iterative plane stress plasticity,</para>
	/// <para>EQ.2: radial return (default),</para>
	/// <para>
	/// EQ 3: this option can be used to accelerate the convergence to the
	/// final solution as compared to the default method. A plane stress
	/// condition is maintained, that is the method is applicable only to
	/// shells. The "Z" stress component is set zero but then adjusted such
	/// that the yield surface is also satisfied.
	/// </para>
	/// KeyWordValue: MITER
	/// <para>proj: Stiffness for Belytschko-Tsay warping:</para>
	/// <para>EQ.1.0: direct,</para>
	/// <para>EQ.2.0: co-rotational.</para>
	/// KeyWordValue: PROJ
	/// <para>rotascl: Scale factor for artificial rotational stiffness
	/// which is used to eliminate rigid body rotational singularities.
	/// LS-Dyna performs a stiffness-based check to determine on a per
	/// shell basis if a rotational singularity exists; therefore scaling
	/// may be approprate. See notes below regarding shell and beam rotational
	/// resistance. This field is a numerical noise filter for these
	/// singularities. Note that this is quite distinct from the rotational
	/// stiffnesses which are added for contact as determined by parameter
	/// IRNXX.</para>
	/// KeyWordValue: ROTASCL
	/// <para>intgrd: Integration rule for eroding of flow boundaries:</para>
	/// <para>EQ.0: a shell or solid element erodes when all integration
	/// points have failed;</para>
	/// <para>EQ.1: a shell erodes when the number of failed integration points
	/// is greater than NFAIL or 1/2 the total number of points,
	/// whichever is greater, a solid element erodes when the
	/// number of failed integration points is greater than NFAIL
	/// NFAIL or one-half of the total number of points, whichever
	/// is greater.</para>
	/// KeyWordValue: INTGRD
	/// <para>lamsht: Laminated shell theory activation flag (see Remark 5)</para>
	/// <para>EQ.0: No</para>
	/// <para>EQ.1: Yes.</para>
	/// KeyWordValue: LAMSHT
	/// <para>cstyp6: Type 6 shell solver:</para>
	/// <para>EQ.0: LS-DYNA Implicit (default),</para>
	/// <para>EQ.1: MSC Nastran explicit.</para>
	/// KeyWordValue: CSTYP6
	/// <para>tshell: Include shell thickness effects for 3D material models, such
	/// as *MAT_ELASTIC:</para>
	/// <para>EQ.0: No,</para>
	/// <para>EQ.1: Yes.</para>
	/// KeyWordValue: TSHELL
	/// <para>nfail1: Number of failed shell integration points for shell element
	/// layer/point erosion. If zero, all points/layers (e.g., NIP = 3) must fail
	/// for deletion to occur. If between 1 and NIP, NFAIL deleted points/layers
	/// constitutes failure.</para>
	/// KeyWordValue: NFAIL1
	/// <para>nfail4: Number of failed shell integration points for <para>
	/// shell element layer/point erosion. If zero, all points/layers
	/// (i.e., the element) must fail (or be deleted) for element
	/// deletion to occur. If between one and NIP, NFAIL4 deleted
	/// points/layers constitute deletion.</para>
	/// </para>
	/// KeyWordValue: NFAIL4
	/// <para>psnfail: Time step estimates based on failed shell
	/// elements.</para>
	/// <para>EQ.0: current time step calculations based on failed
	/// elements are included.</para>
	/// <para>EQ.1: current time step calculations based on failed
	/// elements are excluded.</para>
	/// KeyWordValue: PSNFAIL
	/// <para>pstupd: Thickness updates for CST shell elements (IDs between
	/// 40,000,000 and 49,999,999) as well as BCIZ and shell spinneret
	/// EQ.0: off,</para>
	/// <para>EQ.1: on, processed as planar rectangular,</para>
	/// <para>EQ.2: on, processed as curved general shell.</para>
	/// KeyWordValue: PSTUPD
	/// <para>irquad: Shell formulation for quadratic (i.e., 8 node
	/// shell elements are second order triangles):</para>
	/// 
	/// <para>EQ.0: use subdivision into four bilinear elements,</para>
	/// <para>EQ.2: use second order Gaussian integration.</para>
	/// KeyWordValue: IRQUAD
	/// <para>cntco: Continuity correction option to insure solution
	/// continuity when nodes are shared between shell elements with
	/// differing thicknesses.</para>
	/// 
	/// <para>EQ.0: No action taken; this is the default.</para>
	/// <para>EQ.1: A nodal offset parameter is used to preserve solution
	/// continuity.</para>
	/// KeyWordValue: CNTCO
	/// <para>unused: None used</para>
	/// KeyWordValue: UNUSED
	/// </summary>
	public class ControlShell: FemControl, IKeyWord, IKeyWordSubset
	{
		/// <summary>
		/// Get the object definition. Used in Write Dyna. 
		/// The order of this definition is also the order in the file.
		/// Format contains a (.Net-) Type (e.g. typeof(string) and a formating information
		/// </summary>
public System.Collections.Generic.List<System.Tuple<System.Type, string, int>> GetDefinition() {return Mydef; }
		/// <summary>
		/// This list is static and shared by every ControlShell. GetDefinition hands out this same
		/// instance, so a change made through one object shows up for all of them. The entry order
		/// is the write order.
		/// </summary>
		private static readonly System.Collections.Generic.List<System.Tuple<Type, string, int>> Mydef =
    new System.Collections.Generic.List<Tuple<Type, string, int>>
	        {
            Tuple.Create(typeof(double),"wrpang",10) ,
            Tuple.Create(typeof(Int64),"esort",10) ,
            Tuple.Create(typeof(Int64),"irnxx",10) ,
            Tuple.Create(typeof(Int64),"istupd",10) ,
            Tuple.Create(typeof(Int64),"theory",10) ,
            Tuple.Create(typeof(Int64),"bwc",10) ,
            Tuple.Create(typeof(Int64),"miter",10) ,
            Tuple.Create(typeof(Int64),"proj",10) ,
            Tuple.Create(typeof(double),"rotascl",10) ,
            Tuple.Create(typeof(Int64),"intgrd",10) ,
            Tuple.Create(typeof(Int64),"lamsht",10) ,
            Tuple.Create(typeof(Int64),"cstyp6",10) ,
            Tuple.Create(typeof(Int64),"tshell",10) ,
            Tuple.Create(typeof(Int64),"nfail1",10) ,
            Tuple.Create(typeof(Int64),"nfail4",10) ,
            Tuple.Create(typeof(Int64),"psnfail",10) ,
            Tuple.Create(typeof(Int64),"pstupd",10) ,
            Tuple.Create(typeof(Int64),"irquad",10) ,
            Tuple.Create(typeof(Int64),"cntco",10) ,
            Tuple.Create(typeof(string),"unused",50) 
            };
        /// <summary>
        /// The widths total 240 columns, from 19 fields of 10 plus the 50-wide unused. That is
        /// three times an 80-column card.
        /// </summary>
        public double wrpang { get; set; }
        public Int64 esort { get; set; }
        public Int64 irnxx { get; set; }
        public Int64 istupd { get; set; }
        /// <summary>
        /// Negative values are meaningful for this field, per the class summary, so it must stay
        /// signed.
        /// </summary>
        public Int64 theory { get; set; }
        public Int64 bwc { get; set; }
        public Int64 miter { get; set; }
        public Int64 proj { get; set; }
        public double rotascl { get; set; }
        public Int64 intgrd { get; set; }
        public Int64 lamsht { get; set; }
        public Int64 cstyp6 { get; set; }
        public Int64 tshell { get; set; }
        public Int64 nfail1 { get; set; }
        public Int64 nfail4 { get; set; }
        public Int64 psnfail { get; set; }
        public Int64 pstupd { get; set; }
        public Int64 irquad { get; set; }
        public Int64 cntco { get; set; }
        /// <summary>
        /// Placeholder text field that is null by default. Its 50 width is the last entry of Mydef.
        /// </summary>
        public string unused { get; set; }

		/// <summary>
		/// Same instance on every call. It contains the header also written by ToString.
		/// </summary>
		public System.Collections.Generic.List<string> Names
		{
			get
			{
				return _names;
			}
		}

		/// <summary>
		/// The setter does not check for null and does not copy the list. The caller's list is
		/// stored as is.
		/// </summary>
		public System.Collections.Generic.List<string> Options
		{
			get
			{
				return _options;
			}
			set
			{
				_options = value;
			}
		}
		/// <summary>
		/// The header line comes first, then the fields written by writeDyna in Mydef order.
		/// </summary>
		public override string ToString()
		{
			String ls = "*CONTROL_SHELL\n";
			ls = ls + KeyWordExtensionMethodClass.writeDyna(this);
			return ls;
		}
		/// <summary>
		/// For UI
		/// </summary>
		public System.Collections.Generic.List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			// Each call returns a new list. The lambdas read the live property values of this
			// instance. The order and widths repeat Mydef.
			return new System.Collections.Generic.List<Tuple<System.Func<object>, string, int>>
			{
				Tuple.Create<System.Func<object>,string,int>(() => wrpang ,"wrpang",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => esort ,"esort",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => irnxx ,"irnxx",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => istupd ,"istupd",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => theory ,"theory",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => bwc ,"bwc",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => miter ,"miter",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => proj ,"proj",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => rotascl ,"rotascl",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => intgrd ,"intgrd",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => lamsht ,"lamsht",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => cstyp6 ,"cstyp6",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => tshell ,"tshell",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => nfail1 ,"nfail1",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => nfail4 ,"nfail4",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => psnfail ,"psnfail",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => pstupd ,"pstupd",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => irquad ,"irquad",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => cntco ,"cntco",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => unused ,"unused",50) 
			};
		}
		/// <summary>
		/// Initialised to an empty list so Options is never null unless a caller sets it that way.
		/// </summary>
		private System.Collections.Generic.List<System.String> _options = new System.Collections.Generic.List<System.String>();

		private readonly System.Collections.Generic.List<System.String> _names = new System.Collections.Generic.List<System.String>
		{
			"*CONTROL_SHELL"
		};
		/// <summary>
		/// Initializes a new instance of the <see cref="ControlShell"/> class.
		/// </summary>
		
    public ControlShell() {

        }
	}
}
