/*
 * Builds a solid part from a geometry body and writes its section and hourglass cards.
 * RegisterElement sorts mesh elements into per-type lists, and those counts drive the default
 * element formulation used when no explicit one is set. Per-axis translational and rotational fix
 * flags are collapsed into single numeric codes for constraint output. WriteSection either writes
 * an assigned Section as-is or builds a solid or ALE solid section from the part's formulation and
 * secid. Subclasses override element registration, the default formulation and section writing for
 * shell and thick-shell parts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Math;
using LSDynaSolverExtension;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords.Hourglass;
using LSDynaSolverExtension.KeyWords.Section;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.Core.Units;
using System.Windows.Forms;

namespace LSDynaSolverExtension
{
    public class LsDynaPart : KeyWords.Part.Part
    {
        private readonly IGeoBody _body;
        /// <summary>
        /// The hex8, tet4, wedge6 and tet10 counts decide the default formulation. The hex20,
        /// wedge15 and pyramid13 lists feed HasInvalidHighOrderElements. The pyramid5 list is only
        /// collected.
        /// </summary>
        private readonly List<PartElement> _hex8S = new List<PartElement>();
        private readonly List<PartElement> _tet4S = new List<PartElement>();
        private readonly List<PartElement> _wedge6S = new List<PartElement>();
        private readonly List<PartElement> _tet10S = new List<PartElement>();
        private readonly List<PartElement> _hex20S = new List<PartElement>();
        private readonly List<PartElement> _pyramid13S = new List<PartElement>();
        private readonly List<PartElement> _pyramid5S = new List<PartElement>();
        private readonly List<PartElement> _wedge15S = new List<PartElement>();
        private bool _isfixed;
        private bool _xComponentisfixed;
        private bool _yComponentisfixed;
        private bool _zComponentisfixed;
        private bool _rxComponentisfixed;
        private bool _ryComponentisfixed;
        private bool _rzComponentisfixed;
        /// <summary>
        /// A value of 0 means no explicit formulation has been set; Formulation then derives one
        /// from the registered elements.
        /// </summary>
        private long _elform = 0;
        private long _ihq = 0;
        private long _nip = 0;
        private StiffnessTypeEnum _stiffnessbehavior = StiffnessTypeEnum.Membrane;
        private ReferenceFrameEnum _referenceframe = ReferenceFrameEnum.Lagrange;
        private AleDefinition _aledefinition;
        private Behavior2DTypeEnum _behavior2D = Behavior2DTypeEnum.NoBehavior;

        /// <summary>
        /// For example, with _elform at 0, a non-ALE part holding only tet4 elements reports 10;
        /// after Formulation = 2 it reports 2 regardless of its elements. Because the default is
        /// computed on each read, it reflects the elements registered up to that moment.
        /// </summary>
        public long Formulation
        {
            get
            {
                if (_elform!=0)
                    return _elform ;
                else
                {
                    return GetDefaultElementFormulation();
                   
                }
            }
            set { _elform = value; }
        }

        public long HourglassType
        {
            get { return this._ihq; }
            // Setting a hourglass type also points hgid at the part's own ID, which makes
            // WriteHourglass emit a card with that ID. Until then, hgid stays at 0 from the
            // constructor.
            set
            {
                this._ihq = value;
                this.hgid = this.ID;
            }
        }

      

        public long AdaptivityType
        {
            get { return adopt; }
            set { this.adopt = value; }

           
        }
        public AleDefinition ALE 
        {
            get { return this._aledefinition; }
            set { this._aledefinition = value; }
        }
        public HourglassDefinition HourglassDef { get; set; }

        public long Nip
        {
            get { return _nip; }
            set { _nip = value; }
        }

        public bool IsALE { get; set; }

        public bool IsInertia { get; set; }

        /// <summary>
        /// The section and material IDs both start equal to the part ID, so the matching cards must
        /// use that same ID. The hourglass and equation-of-state IDs start at 0. The body must be
        /// non-null because its name is read here.
        /// </summary>
        public LsDynaPart(IGeoBody body, int id)
        {
            CustomizedSection = null;
            _body = body;
            this.ID = id;
            this.secid = id;
            this.mid = id;
            this.hgid = 0;
            this.eosid = 0;
            this.partname = body.Name;
        }

        public string Name
        {
            get
            {
                if(_body!=null)
                return _body.Name;
                return "";
            }
        }

        public int RefId
        {
            get
            {
                if (_body != null)
                    return ((IBaseGeoEntity)_body).Id;
                return 0;
            }
        }

        public object WBMaterial
        {
            get
            {
                if (_body != null)
                    return _body.Material;
                return null;
            }
        }
        
        public StiffnessTypeEnum StiffnessBehavior
        {
            get { return _stiffnessbehavior; }
            internal set { _stiffnessbehavior = value; }
        }
        public ReferenceFrameEnum ReferenceFrame
        {
            get { return _referenceframe; }
            internal set { _referenceframe = value; }
        }

        public Behavior2DTypeEnum Behavior2D
        {
            get { return _behavior2D; }
            internal set { _behavior2D = value; }
        }

        public bool IsFixed
        {
            get { return _isfixed; }
        }

        public IGeoBody Body
        {
            get { return _body; }
        }


        public bool IsCustomized { get; set; }
        public IUserLoad CustomizedSection { get; set; }
        public Inertia Inertia { get; set; }
        public bool Is2D { get; set; }



       

        /// <summary>
        /// Sets every axis flag as well as IsFixed. Only this method sets IsFixed and nothing here
        /// clears it, so the per-axis UnFix methods leave IsFixed true.
        /// </summary>
        internal void FixPart()
        {
            _isfixed = true;
            _xComponentisfixed = true;
            _yComponentisfixed = true;
            _zComponentisfixed = true;
            _rxComponentisfixed = true;
            _ryComponentisfixed = true;
            _rzComponentisfixed = true;
        }

        internal void FixXComponent()
        {
            _xComponentisfixed = true;
        }

        internal void UnFixXComponent()
        {
            _xComponentisfixed = false;
        }

        internal void FixYComponent()
        {
            _yComponentisfixed = true;
        }

        internal void UnFixYComponent()
        {
            _yComponentisfixed = false;
        }

        internal void FixZComponent()
        {
            _zComponentisfixed = true;
        }

        internal void UnFixZComponent()
        {
            _zComponentisfixed = false;
        }

        internal void FixRxComponent()
        {
            _rxComponentisfixed = true;
        }

        internal void UnFixRxComponent()
        {
            _rxComponentisfixed = false;
        }

        internal void FixRyComponent()
        {
            _ryComponentisfixed = true;
        }

        internal void UnFixRyComponent()
        {
            _ryComponentisfixed = false;
        }

        internal void FixRzComponent()
        {
            _rzComponentisfixed = true;
        }

        internal void UnFixRzComponent()
        {
            _rzComponentisfixed = false;
        }


        /// <summary>
        /// Encodes the three translational flags as one code: x alone 1, y alone 2, z alone 3, x
        /// and y 4, y and z 5, x and z 6, all three 7, none 0. For example, after FixXComponent and
        /// FixZComponent only, the second test matches and 6 is returned.
        /// </summary>
        internal long GetTranslationalConstraint()
        {
            if (_xComponentisfixed && _yComponentisfixed && _zComponentisfixed)return 7;
            if (_xComponentisfixed && !_yComponentisfixed && _zComponentisfixed)return 6;
            if (!_xComponentisfixed && _yComponentisfixed && _zComponentisfixed)return 5;
            if (_xComponentisfixed && _yComponentisfixed && !_zComponentisfixed)return 4;
            if (!_xComponentisfixed && !_yComponentisfixed && _zComponentisfixed)return 3;
            if (!_xComponentisfixed && _yComponentisfixed && !_zComponentisfixed)return 2;
            if (_xComponentisfixed && !_yComponentisfixed && !_zComponentisfixed)return 1;
            
            return 0 ;
        }

        /// <summary>
        /// Uses the same coding as the translational constraint, applied to the rx, ry and rz
        /// flags.
        /// </summary>
        internal long GetRotationalConstraint()
        {
            if (_rxComponentisfixed && _ryComponentisfixed && _rzComponentisfixed) return 7;
            if (_rxComponentisfixed && !_ryComponentisfixed && _rzComponentisfixed) return 6;
            if (!_rxComponentisfixed && _ryComponentisfixed && _rzComponentisfixed) return 5;
            if (_rxComponentisfixed && _ryComponentisfixed && !_rzComponentisfixed) return 4;
            if (!_rxComponentisfixed && !_ryComponentisfixed && _rzComponentisfixed) return 3;
            if (!_rxComponentisfixed && _ryComponentisfixed && !_rzComponentisfixed) return 2;
            if (_rxComponentisfixed && !_ryComponentisfixed && !_rzComponentisfixed) return 1;

            return 0;
        }

        /// <summary>
        /// An assigned Section takes precedence and is written unchanged through its ToString
        /// output. Otherwise a new section is built from Formulation and given secid as its ID.
        /// </summary>
        public virtual void WriteSection(StreamWriter file)
        {
            if (Section != null)
            {
                file.Write(Section);
                return;
            }
           
            Property section;
            // IsALE selects the ALE section and reads its factors from ALE, so ALE must be
            // assigned before this runs when IsALE is true. IsALE is independent of
            // ReferenceFrame, which only affects the default formulation.
            if (IsALE)
            {
                section = new SectionSolidALE();
                ((SectionSolidALE) section).elform = Formulation;
                ((SectionSolidALE) section).afac = this._aledefinition.Afac;
                ((SectionSolidALE) section).bfac = this._aledefinition.Bfac;
                ((SectionSolidALE) section).cfac = this._aledefinition.Cfac;
                ((SectionSolidALE) section).dfac = this._aledefinition.Dfac;
                ((SectionSolidALE) section).start = this._aledefinition.Start;
                ((SectionSolidALE) section).end = this._aledefinition.End;
            }
            else
            {
                section = new SectionSolid();
                ((SectionSolid)section).elform = Formulation;
            }

            section.ID = secid;
 
            file.Write(section);



        }

        public void WriteHourglass(StreamWriter file)
        {
            // No card is written while hgid is 0. When a card is written, HourglassDef supplies
            // qm, q1 and q2 and must be non-null, and ibq is always 1.
            if (hgid != 0)
            {
                var hglass = new KeyWords.Hourglass.Hourglass
                {
                    ID = hgid,
                     ihq = HourglassType,
                     qm = HourglassDef.Qm,
                     ibq = 1,
                     q1 = HourglassDef.Q1,
                     q2 = HourglassDef.Q2
                    
                    
                };
                file.Write(hglass);
            }

        }

        /// <summary>
        /// Element types other than the eight listed are ignored. Adding the same element twice
        /// stores it twice, and UnRegisterElement removes one occurrence per call.
        /// </summary>
        public virtual void RegisterElement(PartElement element)
        {
            switch (element.Type)
            {
                case ElementTypeEnum.kHex8:
                    _hex8S.Add(element);
                    break;
                case ElementTypeEnum.kWedge6:
                    _wedge6S.Add(element);
                    break;
                case ElementTypeEnum.kTet4:
                    _tet4S.Add(element);
                    break;
                case ElementTypeEnum.kTet10:
                    _tet10S.Add(element);
                    break;
                case ElementTypeEnum.kHex20:
                    _hex20S.Add(element);
                    break;
                case ElementTypeEnum.kPyramid13:
                    _pyramid13S.Add(element);
                    break;
                case ElementTypeEnum.kPyramid5:
                    _pyramid5S.Add(element);
                    break;
                case ElementTypeEnum.kWedge15:
                    _wedge15S.Add(element);
                    break;
            }
        }

        public virtual void UnRegisterElement(PartElement element)
        {
            switch (element.Type)
            {
                case ElementTypeEnum.kHex8:
                    _hex8S.Remove(element);
                    break;
                case ElementTypeEnum.kWedge6:
                    _wedge6S.Remove(element);
                    break;
                case ElementTypeEnum.kTet4:
                    _tet4S.Remove(element);
                    break;
                case ElementTypeEnum.kTet10:
                    _tet10S.Remove(element);
                    break;
                case ElementTypeEnum.kHex20:
                    _hex20S.Remove(element);
                    break;
                case ElementTypeEnum.kPyramid13:
                    _pyramid13S.Remove(element);
                    break;
                case ElementTypeEnum.kPyramid5:
                    _pyramid5S.Remove(element);
                    break;
                case ElementTypeEnum.kWedge15:
                    _wedge15S.Remove(element);
                    break;
            }
        }



        /// <summary>
        /// An ALE reference frame returns 11 before any count is checked. Otherwise the result
        /// starts at 1, and each test requires the other three of hex8, wedge6, tet4 and tet10 to
        /// be empty, so at most one test can match. Only tet4 gives 10, only wedge6 gives 15, only
        /// tet10 gives 16, and any mix of two counted types gives 1. Pyramid and high-order lists
        /// are not consulted, so 50 tet4 plus 3 pyramid5 elements still give 10.
        /// </summary>
        protected virtual int GetDefaultElementFormulation()
        {
            var result = 1;
            if (_referenceframe == ReferenceFrameEnum.ALE) return 11;
            
                
            if ((_tet4S.Count> 0) && (_hex8S.Count == 0) && (_wedge6S.Count == 0) && (_tet10S.Count == 0))
            {
                result = 10;
            }

            if ((_wedge6S.Count > 0) && (_hex8S.Count == 0) && (_tet4S.Count == 0) && (_tet10S.Count == 0))
            {
                result = 15;
            }

            if ((_tet10S.Count > 0) && (_hex8S.Count == 0) && (_wedge6S.Count == 0) && (_tet4S.Count == 0))
            {
                result = 16;
            }
            return result;

        }

        protected double GetValue(ISimPropertyGroup group, string valueName)
        {
            if (group != null)
            {
                ISimProperty prop = group.Properties.GetByName(valueName);
                if (prop != null)
                {
                    var s = prop.Value.ToString();
                    
                    var u = prop.UnitString;
                    var d = Convert.ToDouble(s);
                    var q = new Quantity(d, u);
                    return UnitConverter.ConvertToUserUnitSystem(q);
                }
            }
            return 0;
        }

        /// <summary>
        /// True when any hex20, wedge15 or pyramid13 element is registered. Registered tet10 and
        /// pyramid5 elements do not count.
        /// </summary>
        public bool HasInvalidHighOrderElements
        {
            get { return _hex20S.Any() || _wedge15S.Any() || _pyramid13S.Any(); }
        }


        
    }
}
