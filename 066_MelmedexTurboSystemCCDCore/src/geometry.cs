/*
 * Holds the inputs and derived results for an impeller's meridional view: blade counts, blade
 * angles, diameters, thicknesses, clearance, length, rake and draft values, hub and shroud profile
 * points with their control points, and per-span curve objects. The constructor copies the
 * caller's inputs, fixes the inlet draft at 15, and allocates every point array at a fixed size
 * with each entry at the origin. It also creates one mdef and one adef object per span. Input
 * values are read-only except BetaBlade3ShrUser, while derived values and geometry arrays have
 * setters and keep their defaults until assigned.
 */
using System;
using System.Drawing;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.CCDCore
{
    /// <summary>
    /// Define the meridional view
    /// </summary>
    internal  class geometry
    {

        #region Constant Value

        // Number of points and control points
        private const int hubShroudPoints = 7;
        /// <summary>
        /// Sets the length of hubInCtrl and shrInCtrl, the four inlet control points on each side.
        /// </summary>
        private const int  hubShroudInCtrlPoints = 4;
        /// <summary>
        /// Sets the length of six arrays: hubCtrl, shrCtrl, hubCtrlBspline, shrCtrlBspline,
        /// hubBetaCtrl, hubThetaCtrl and shrBetaCtrl share this count of five, so changing it
        /// resizes all of them together.
        /// </summary>
        private const int hubShroudCtrlPoints = 5;
        /// <summary>
        /// Sets the length of hubOutCtrl and shrOutCtrl, the two exit control points on each side.
        /// </summary>
        private const int hubShroudOutCtrlPoints = 2;

        #endregion

        #region Variables


        /// <summary>
        /// Number of Main Blades
        /// </summary>
        private int nMain;
        /// <summary>
        /// Number of Splitter Blades
        /// </summary>
        private int nSplit;

        /// <summary>
        /// Inputs copied once in the constructor; of these, only betaBlade3ShrUser can be changed
        /// afterwards, through its property setter.
        /// </summary>
        private float betaBlade5;
        private float d3Hub;
        private int stacking;
        private float betaBlade3HubUser;
        private int d3ShrOpt;
        private float d3ShrUser;
        private float betaBlade3ShrUser;
        private float thkHub;
        private float thkShr;

        /// <summary>
        /// The user's leading-edge inclination, kept apart from the leInclination field, which
        /// holds the value assigned later through LEInclination.
        /// </summary>
        private float leInclinationUser;

        /// <summary>
        /// The flag and the two clearance values are all stored together; nothing here chooses
        /// between clearRatioUser and clearUser, and ClearRatio starts at 0 until assigned.
        /// </summary>
        private bool clearUserOpt;
        private float clearRatioUser;
        private float clearUser;
        private float roughness;

        /// <summary>
        /// The length option flag and user length are stored side by side; ImpellerLength stays 0
        /// until something assigns it.
        /// </summary>
        private bool impellerLengthUserOpt;
        private float impellerLengthUser;
        
        private float rakeAngle;
        private float shrLEloc;
        
        /// <summary>
        /// draftInlet gets no constructor parameter and no setter, so it is always 15. draftExit is
        /// never assigned here and reads 0 until DraftExit is set.
        /// </summary>
        private float draftInlet;
        private float draftExit;
        
        private bool normalToHubLE;

        /// <summary>
        /// Derived results: the constructor leaves every field from here through leInclination at
        /// the float default of 0, so reading them before they are set yields zeros rather than an
        /// error.
        /// </summary>
        private float a3;
        private float d3rms;
        private float d3Shr;
        private float betaBlade3shr, betaBlade3rms, betaBlade3hub;
        private float s3shr, s3rms, s3hub;
        private float thkRms;
        private float throat3shr, throat3rms, throat3hub;
        private float throatArea;
        private float d5;
        private float b5;
        private float clearRatio;
        private float impellerLength;
        private float leInclination;


     
        // Hub profile points
        private PointF[] hub;
        /// <summary>
        /// Single hub profile values: intersection point, arc centre and arc radius, all zeroed in
        /// the constructor.
        /// </summary>
        private PointF hubIntPnt;
        private PointF hubArcCentre;
        private float hubArcRadius;
        private PointF[] hubInCtrl;
        private PointF[] hubCtrl;
        private PointF[] hubOutCtrl;
        private PointF[] hubCtrlBspline;

        /// <summary>
        /// Hub leading-edge point and angle; both start at zero.
        /// </summary>
        private PointF hubLE;
        private float hubThetaLE;

        // Shroud profile points
        private PointF[] shr;
        /// <summary>
        /// Shroud counterparts of the hub intersection point, arc centre and radius, zeroed the
        /// same way.
        /// </summary>
        private PointF shrIntPnt;
        private PointF shrArcCentre;
        private float shrArcRadius;
        private PointF[] shrInCtrl;
        private PointF[] shrCtrl;
        private PointF[] shrOutCtrl;
        private PointF[] shrCtrlBspline;


        /// <summary>
        /// Shroud leading-edge point and angle, initialised to zero like the hub pair.
        /// </summary>
        private PointF shrLE;
        private float shrThetaLE;

      
        /// <summary>
        /// Span count fixed at construction; it sizes spanMerCurve and spanAngCurve, and there is
        /// no setter to change it later.
        /// </summary>
        private int nSpan;
        private mdef[] spanMerCurve;
        private adef[] spanAngCurve;
        
        /// <summary>
        /// Beta and theta control point arrays, each of five entries; unlike the profile arrays
        /// they are filled with new PointF(), which is the same origin point.
        /// </summary>
        private PointF[] hubBetaCtrl;
        private PointF[] shrBetaCtrl;
        private PointF[] hubThetaCtrl;

        /// <summary>
        /// Splitter leading-edge points on hub and shroud, both starting at the origin.
        /// </summary>
        private PointF splitterHubLE;
        private PointF splitterShrLE;

        #endregion

        #region Constructor
        /// <summary>
        /// This method is used to initialize the variables
        /// </summary>
        internal geometry(int nMain, int nSplit, float betaBlade5, float d3Hub, int stacking, float betaBlade3HubUser, int d3ShrOpt, float d3ShrUser, 
            float betaBlade3ShrUser, float thkHub, float thkShr, float shrLEloc, bool normalToHubLE, float leInclinationUser,
            bool clearUserOpt, float clearRatioUser, float clearUser, float roughness, bool impellerLengthUserOpt, float impellerLengthUser, 
            float rakeAngle, int nSpan)
        {

            // Every constructor argument is stored as given, with no range or consistency check,
            // so negative counts or angles pass through unchanged.
            this.nMain = nMain;
            this.nSplit = nSplit;
            this.betaBlade5 = betaBlade5;
            this.d3Hub = d3Hub;
            this.stacking = stacking;
            this.betaBlade3HubUser = betaBlade3HubUser;
            this.d3ShrOpt = d3ShrOpt;
            this.d3ShrUser = d3ShrUser;
            this.betaBlade3ShrUser = betaBlade3ShrUser;
            this.thkHub = thkHub;
            this.thkShr = thkShr;
            this.shrLEloc = shrLEloc;
            this.normalToHubLE = normalToHubLE;
            this.leInclinationUser = leInclinationUser;

            this.clearUserOpt = clearUserOpt;
            this.clearRatioUser = clearRatioUser;
            this.clearUser = clearUser;
            this.roughness = roughness;

            this.impellerLengthUserOpt = impellerLengthUserOpt;
            this.impellerLengthUser = impellerLengthUser;

            this.rakeAngle = rakeAngle;

            // The inlet draft is hard-set to 15; it is not taken from the caller.
            this.draftInlet = 15;

            this.nSpan = nSpan;


            // The hub and shroud arrays each get seven entries. PointF is a value type, so each
            // slot already defaults to (0, 0), and the loop below only makes that explicit.
            hub = new PointF[hubShroudPoints];
            shr = new PointF[hubShroudPoints];

            for (int i = 0; i < hubShroudPoints; i++)
            {
                hub[i] = new PointF(0, 0);
                shr[i] = new PointF(0, 0);
            }

            hubIntPnt = new PointF(0, 0);
            hubArcCentre = new PointF(0, 0);
            hubArcRadius = 0;

            shrIntPnt = new PointF(0, 0);
            shrArcCentre = new PointF(0, 0);
            shrArcRadius = 0;

            // Inlet control arrays of four points per side, each set to the origin.
            hubInCtrl = new PointF[hubShroudInCtrlPoints];
            shrInCtrl = new PointF[hubShroudInCtrlPoints];

            for (int i = 0; i < hubShroudInCtrlPoints; i++)
            {
                hubInCtrl[i] = new PointF(0, 0);
                shrInCtrl[i] = new PointF(0, 0);
            }

            // The five central control points and their B-spline counterparts are allocated
            // together, so all four arrays share one length.
            hubCtrl = new PointF[hubShroudCtrlPoints];
            shrCtrl = new PointF[hubShroudCtrlPoints];

            hubCtrlBspline = new PointF[hubShroudCtrlPoints];
            shrCtrlBspline = new PointF[hubShroudCtrlPoints];
            
            for (int i = 0; i < hubShroudCtrlPoints; i++)
            {
                hubCtrl[i] = new PointF(0, 0);
                shrCtrl[i] = new PointF(0, 0);
                
                hubCtrlBspline[i] = new PointF(0, 0);
                shrCtrlBspline[i] = new PointF(0, 0);
            }

            // Exit control arrays of two points per side.
            hubOutCtrl = new PointF[hubShroudOutCtrlPoints];
            shrOutCtrl = new PointF[hubShroudOutCtrlPoints];

            for (int i = 0; i < hubShroudOutCtrlPoints; i++)
            {
                hubOutCtrl[i] = new PointF(0, 0);
                shrOutCtrl[i] = new PointF(0, 0);
            }


            // new PointF() yields (0, 0), matching the explicit zeros used for the other points.
            hubLE = new PointF();
            shrLE = new PointF();
            hubThetaLE = 0;
            shrThetaLE = 0;


            // Span Ctrl | Meridional | Angular
            spanMerCurve = new mdef[this.nSpan];
            spanAngCurve = new adef[this.nSpan];
            for (int i = 0; i < this.nSpan; i++)
            {
                spanMerCurve[i] = new mdef();
                spanAngCurve[i] = new adef();
            }
           
            // Same five-entry size as hubCtrl, so index i in these arrays lines up with index i in
            // the central control arrays.
            hubBetaCtrl = new PointF[hubShroudCtrlPoints];
            hubThetaCtrl = new PointF[hubShroudCtrlPoints];
            shrBetaCtrl = new PointF[hubShroudCtrlPoints];

            for (int i = 0; i < hubShroudCtrlPoints; i++)
            {
                hubBetaCtrl[i] = new PointF();
                hubThetaCtrl[i] = new PointF();
                shrBetaCtrl[i] = new PointF();
            }

            // Splitter points start at the origin until set.
            splitterHubLE = new PointF(0, 0);
            splitterShrLE = new PointF(0, 0);

        }
        #endregion

        #region Properties

        /// <summary>
        /// Input accessors from here are get-only, so the stored design inputs cannot be changed
        /// after construction.
        /// </summary>
        internal int NMain
        {
            get { return nMain; }
        }

        internal int NSplit
        {
            get { return nSplit; }
        }

        internal float BetaBlade5
        {
            get { return betaBlade5; }
        }

        internal float D3Hub
        {
            get { return d3Hub; }
        }

        internal int Stacking
        {
            get { return stacking; }
        }

        internal float BetaBlade3HubUser
        {
            get { return betaBlade3HubUser; }
        }

        internal int D3ShrOpt
        {
            get { return d3ShrOpt; }
        }

        internal float D3ShrUser
        {
            get { return d3ShrUser; }
        }

        internal float BetaBlade3ShrUser
        {
            get { return betaBlade3ShrUser; }
            // The one input with a setter, so the shroud blade-angle input can be overwritten
            // after construction; this does not touch BetaBlade3shr, which is a separate field.
            set { betaBlade3ShrUser = value; }
        }

        internal float ThkHub
        {
            get { return thkHub; }
        }

        internal float ThkShr
        {
            get { return thkShr; }
        }

        internal float LEInclinationUser
        {
            get { return leInclinationUser; }
        }

        internal bool ClearUserOpt
        {
            get { return clearUserOpt; }
        }
        internal float ClearRatioUser
        {
            get { return clearRatioUser; }
        }
        internal float ClearUser
        {
            get { return clearUser; }
        }
        internal float Roughness
        {
            get { return roughness; }
        }

        internal bool ImpellerLengthUserOpt
        {
            get { return impellerLengthUserOpt; }
        }

        internal float ImpellerLengthUser
        {
            get { return impellerLengthUser; }
        }

        internal float RakeAngle
        {
            get { return rakeAngle; }
        }
        internal float ShrLEloc
        {
            get { return shrLEloc; }
        }

        /// <summary>
        /// Always returns 15, because the constructor sets the field and nothing else writes to it.
        /// </summary>
        internal float DraftInlet
        {
            get { return draftInlet; }
        }

        internal bool NormalToHubLE
        {
            get { return normalToHubLE; }
        }
        /// <summary>
        /// Calculated Leading edge inclination.
        /// </summary>
        internal float LEInclination
        {
            // Derived values from here have both getter and setter; the getter returns whatever
            // was last assigned, or 0 if nothing was.
            get { return leInclination; }
            set { leInclination = value; }
        }
        /// <summary>
        /// Calculated A3.
        /// </summary>
        internal float A3
        {
            get { return a3; }
            set { a3 = value; }
        }
        /// <summary>
        /// Calculated D3rms which is Diameter at exit RMS.
        /// </summary>
        internal float D3rms
        {
            get { return d3rms; }
            set { d3rms = value; }
        }
        internal float D3Shr
        {
            get { return d3Shr; }
            set { d3Shr = value; }
        }
        /// <summary>
        /// Calculated Betablade3shr which is Blade angle at shroud side.
        /// </summary>
        internal float BetaBlade3shr
        {
            get { return betaBlade3shr; }
            set { betaBlade3shr = value; }
        }
        /// <summary>
        /// Calculated Betablade3rms which is Blade angle at Midspan.
        /// </summary>
        internal float BetaBlade3rms
        {
            get { return betaBlade3rms; }
            set { betaBlade3rms = value; }
        }
        /// <summary>
        /// Calculated Betablade3hub which is Blade angle at hub side.
        /// </summary>
        internal float BetaBlade3hub
        {
            get { return betaBlade3hub; }
            set { betaBlade3hub = value; }
        }
        /// <summary>
        /// Calculated S3shr at shroud side.
        /// </summary>
        internal float S3shr
        {
            get { return s3shr; }
            set { s3shr = value; }
        }
        /// <summary>
        /// Calculated S3rms at midspan.
        /// </summary>
        internal float S3rms
        {
            get { return s3rms; }
            set { s3rms = value; }
        }
        /// <summary>
        /// Calculated S3hub at hub side.
        /// </summary>
        internal float S3hub
        {
            get { return s3hub; }
            set { s3hub = value; }
        }
        /// <summary>
        /// Calculated ThkRms which is Thickness at midspan.
        /// </summary>
        internal float ThkRms
        {
            get { return thkRms; }
            set { thkRms = value; }
        }
        /// <summary>
        /// Calculated Throat3shr which is Throat at shroud side.
        /// </summary>
        internal float Throat3shr
        {
            get { return throat3shr; }
            set { throat3shr = value; }
        }
        /// <summary>
        /// Calculated Throat3rms which is Throat at midspan.
        /// </summary>
        internal float Throat3rms
        {
            get { return throat3rms; }
            set { throat3rms = value; }
        }
        /// <summary>
        /// Calculated Throat3hub which is Throat at hub side.
        /// </summary>
        internal float Throat3hub
        {
            get { return throat3hub; }
            set { throat3hub = value; }
        }
        /// <summary>
        /// Calculated ThroatArea.
        /// </summary>
        internal float ThroatArea
        {
            get { return throatArea; }
            set { throatArea = value; }
        }
        /// <summary>
        /// Calculated D5 which is Exit Diameter.
        /// </summary>
        internal float D5
        {
            get { return d5; }
            set { d5 = value; }
        }
        /// <summary>
        /// Calculated B5 which is Exit height.
        /// </summary>
        internal float B5
        {
            get { return b5; }
            set { b5 = value; }
        }
        /// <summary>
        /// Calculated Clear Ratio based on user choice.
        /// </summary>
        internal float ClearRatio
        {
            get { return clearRatio; }
            set { clearRatio = value; }
        }
        /// <summary>
        /// Calculated Impeller length based on user choice.
        /// </summary>
        internal float ImpellerLength
        {
            get { return impellerLength; }
            set { impellerLength = value; }
        }

        /// <summary>
        /// Calculated draft angle at the blade exit.
        /// </summary>
        internal float DraftExit
        {
            // The only draft value with a setter; it reads 0 until assigned.
            get { return draftExit; }
            set { draftExit = value; }
        }

        /// <summary>
        /// 2D Points Array for Hub 
        /// </summary>
        internal PointF[] Hub
        {
            // The getter returns the stored array itself, not a copy, so writing Hub[i] changes
            // this object's geometry directly. The setter accepts any array, including null or one
            // whose length is not seven, without checking.
            get { return hub; }
            set { hub = value; }
        }
        /// <summary>
        /// 2D Intersection points for Hub 
        /// </summary>
        internal PointF HubIntPnt
        {
            // PointF is a struct, so this getter returns a copy; changing a field of the returned
            // value does not alter the stored point, and the whole point must be assigned back
            // through the setter.
            get { return hubIntPnt; }
            set { hubIntPnt = value; }
        }
        /// <summary>
        /// 2D Arc Centre Point for Hubside Curve.
        /// </summary>
        internal PointF HubArcCentre
        {
            get { return hubArcCentre; }
            set { hubArcCentre = value; }
        }
        /// <summary>
        /// 2D Arc Radius for Hubside Curve.
        /// </summary>
        internal float HubArcRadius
        {
            get { return hubArcRadius; }
            set { hubArcRadius = value; }
        }
        /// <summary>
        /// 2D Hubside inlet four Control Points Array.
        /// </summary>
        internal PointF[] HubInCtrl
        {
            // Like Hub, this exposes the live array; a replacement array is not checked against
            // the four-point size.
            get { return hubInCtrl; }
            set { hubInCtrl = value; }
        }
        /// <summary>
        /// 2D Hubside Five Control Points Array.
        /// </summary>
        internal PointF[] HubCtrl
        {
            // Exposes the live five-point array; its length is not checked on assignment, so it
            // can drift from the size shared with the B-spline and beta/theta arrays.
            get { return hubCtrl; }
            set { hubCtrl = value; }
        }
        
        /// <summary>
        /// 2D Hubside Exit two Control Points Array.
        /// </summary>
        internal PointF[] HubOutCtrl
        {
            get { return hubOutCtrl; }
            set { hubOutCtrl = value; }
        }
        /// <summary>
        /// 2D Hubside Bspline Points.
        /// </summary>
        internal PointF[] HubCtrlBspline
        {
            // Holds the B-spline points separately from HubCtrl, so both sets can be kept; they
            // start as two independent arrays of zeroed points.
            get { return hubCtrlBspline; }
            set { hubCtrlBspline = value; }
        }
        /// <summary>
        /// 2D Bspline Leading Edge Point on the Hubside.
        /// </summary>
        internal PointF HubLE
        {
            // Returns a copy of the struct, so updates must assign a new PointF.
            get { return hubLE; }
            set { hubLE = value; }
        }

        internal float HubThetaLE
        {
            get { return hubThetaLE; }
            set { hubThetaLE = value; }
        }

        /// <summary>
        /// 2D Points Array for Shroud 
        /// </summary>
        internal PointF[] Shr
        {
            // Shroud array accessor with the same reference semantics as Hub: element writes
            // change the stored profile, and the setter does no length check.
            get { return shr; }
            set { shr = value; }
        }
        /// <summary>
        /// 2D Intersection points for Shroud 
        /// </summary>
        internal PointF ShrIntPnt
        {
            // Returns a copy of the struct, as with the hub intersection point.
            get { return shrIntPnt; }
            set { shrIntPnt = value; }
        }
        /// <summary>
        /// 2D Arc Centre Point for Shroudside Curve.
        /// </summary>
        internal PointF ShrArcCentre
        {
            get { return shrArcCentre; }
            set { shrArcCentre = value; }
        }
        /// <summary>
        /// 2D Arc Radius for Shroudside Curve.
        /// </summary>
        internal float ShrArcRadius
        {
            get { return shrArcRadius; }
            set { shrArcRadius = value; }
        }
        /// <summary>
        /// 2D Shroudside inlet four Control Points Array.
        /// </summary>
        internal PointF[] ShrInCtrl
        {
            get { return shrInCtrl; }
            set { shrInCtrl = value; }
        }
        /// <summary>
        /// 2D Shroudside Five Control Points Array.
        /// </summary>
        internal PointF[] ShrCtrl
        {
            get { return shrCtrl; }
            set { shrCtrl = value; }
        }
        /// <summary>
        /// 2D Shroudside Exit two Control Points Array.
        /// </summary>
        internal PointF[] ShrOutCtrl
        {
            get { return shrOutCtrl; }
            set { shrOutCtrl = value; }
        }
        /// <summary>
        /// 2D Shroudside Bspline Points.
        /// </summary>
        internal PointF[] ShrCtrlBspline
        {
            // Shroud B-spline points, kept as an array separate from ShrCtrl.
            get { return shrCtrlBspline; }
            set { shrCtrlBspline = value; }
        }

        /// <summary>
        /// 2D Bspline LeadingEdge Point on the Shroudside.
        /// </summary>
        internal PointF ShrLE
        {
            get { return shrLE; }
            set { shrLE = value; }
        }

        internal float ShrThetaLE
        {
            get { return shrThetaLE; }
            set { shrThetaLE = value; }
        }

       
        /// <summary>
        /// Reports the count given at construction. Because SpanMerCurve and SpanAngCurve can be
        /// replaced through their setters, it does not necessarily equal their current lengths.
        /// </summary>
        internal int NSpan
        {
            get { return nSpan; }
        }

        /// <summary>
        /// Returns the live array of span objects, so changes to an element's members are visible
        /// through this instance.
        /// </summary>
        internal mdef[] SpanMerCurve
        {
            get { return spanMerCurve; }
            set { spanMerCurve = value; }
        }

        internal adef[] SpanAngCurve
        {
            get { return spanAngCurve; }
            set { spanAngCurve = value; }
        }

        /// <summary>
        /// Live array references; assigning a new array replaces the five-entry default without any
        /// size check.
        /// </summary>
        internal PointF[] HubBetaCtrl
        {
            get { return hubBetaCtrl; }
            set { hubBetaCtrl = value; }
        }

        internal PointF[] HubThetaCtrl
        {
            get { return hubThetaCtrl; }
            set { hubThetaCtrl = value; }
        }

        internal PointF[] ShrBetaCtrl
        {
            get { return shrBetaCtrl; }
            set { shrBetaCtrl = value; }
        }

        /// <summary>
        /// Returns copies of the structs; assign a whole new PointF to change a splitter
        /// leading-edge point.
        /// </summary>
        internal PointF SplitterHubLE
        {
            get { return splitterHubLE; }
            set { splitterHubLE = value; }
        }
        internal PointF SplitterShrLE
        {
            get { return splitterShrLE; }
            set { splitterShrLE = value; }
        }
        #endregion
        
    }

}
