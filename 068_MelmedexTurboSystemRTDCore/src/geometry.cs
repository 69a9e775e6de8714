/*
 * Stores geometry inputs and the slots for geometry values derived from them. The constructor
 * copies the inputs and fixes the two draft values at 12 and 14. It resets seven hub and seven
 * shroud points and their control-point arrays to the origin. It creates one mdef and one adef per
 * span, and splits impellerThickness into hub and shroud thicknesses. Inputs are read-only
 * afterwards. Derived sizes, points, control arrays and span arrays have setters, and the array
 * properties hand out the stored arrays themselves so callers can fill them in place.
 */
using System;
using System.Drawing;
using Melmedex.TurboSystem.VistaCommonTools;
namespace Melmedex.TurboSystem.RTDCore
{
    internal class geometry
    {
        
        private float shroudRatio;
        private float hubRatio;
        private float nozzleArea;
        private int impellerNumber;
        private float impellerLengthUser;
        private float impellerThickness;
        private float draftInlet;
        private float draftExit;
        private float clearUser;
        private float clearRatioUser;
        private Boolean clearUserOpt;
        private float roughNess;
        private Boolean lengthUserOpt;
        private int spanwiseDistribution;
        /// <summary>
        /// Sets the length of spanMerCurve and spanAngCurve: zero gives empty arrays, and a
        /// negative value makes the constructor throw OverflowException.
        /// </summary>
        private int nSpan;

        private float r2;
        private float r3hub;
        private float r3shroud;
        private float r3rms;      
        private float a3;
        private float a2;
        private float h2;
        private float nozThtArea;
        private float impThtArea;
        private float effThtArea;
        private float nozExitDiameter;
        private float nozVlessRatio;
        private float clearRatio;
        private float impellerLength;
        private float h2sRadRatio;
        private float axOverR2;
        private float h2OverR2;
        private float clrOverR2;
        private float x1;
        private float x2;
        private float dhydOverLhyd;

        /// <summary>
        /// Created with length 7; the Hub setter can replace it with an array of any length, so
        /// indexing 0 to 6 relies on callers keeping that size.
        /// </summary>
        private PointF[] hub = new PointF[7];
        private PointF hubIntPnt;
        private PointF hubArcCentre;
        private float hubArcRadius;
        /// <summary>
        /// Hub control points in arrays of lengths 2, 4 and 4; the shroud set below has the same
        /// sizes.
        /// </summary>
        private PointF[] hubInCtrl = new PointF[2];
        private PointF[] hubCtrl = new PointF[4];
        private PointF[] hubOutCtrl = new PointF[4];

        private PointF[] shr = new PointF[7];
        private PointF shrIntPnt;
        private PointF shrArcCentre;
        private float shrArcRadius;
        private PointF[] shrInCtrl = new PointF[2];
        private PointF[] shrCtrl = new PointF[4];
        private PointF[] shrOutCtrl = new PointF[4];

        /// <summary>
        /// One entry per span, each filled by the constructor with a new instance.
        /// </summary>
        private mdef[] spanMerCurve;
        private adef[] spanAngCurve;

        /// <summary>
        /// Derived once in the constructor and read-only afterwards.
        /// </summary>
        private float hubImpThk;
        private float shrImpThk;


        /// <summary>
        /// The roughness parameter is stored in roughNess. draftInlet, draftExit and shrImpThk are
        /// not parameters but are fixed here.
        /// </summary>
        internal geometry(float shroudRatio, float hubRatio, float nozzleArea, int impellerNumber, float impellerLengthUser, float impellerThickness, int nSpan, float clearUser, float clearRatioUser, Boolean clearUserOpt, float roughness, bool lengthUserOpt, int spanwiseDistribution)
        {
            this.shroudRatio = shroudRatio;
            this.hubRatio = hubRatio;
            this.nozzleArea = nozzleArea;
            this.impellerNumber = impellerNumber;
            this.impellerLengthUser = impellerLengthUser;
            this.impellerThickness = impellerThickness;
            this.nSpan = nSpan;
            // Fixed values; no parameter or setter changes them.
            this.draftInlet = 12.0f;
            this.draftExit = 14.0f;
            this.clearUser = clearUser;
            this.clearRatioUser = clearRatioUser;
            this.clearUserOpt = clearUserOpt;
            this.roughNess = roughness;
            this.spanwiseDistribution = spanwiseDistribution;
            this.lengthUserOpt = lengthUserOpt;
            // PointF is a value type, so each slot holds its own point. These loops set all points
            // and both arc centres to the origin and both radii to 0 before any derived geometry
            // is written.
            for (int i = 0; i < 7; i++)
            {
                this.hub[i] = new PointF(0f, 0f);
                this.shr[i] = new PointF(0f, 0f);
            }
            this.hubIntPnt = new PointF(0f, 0f);
            this.hubArcCentre = new PointF(0f, 0f);
            this.hubArcRadius = 0;
            this.shrIntPnt = new PointF(0f, 0f);
            this.shrArcCentre = new PointF(0f, 0f);
            this.shrArcRadius = 0;
            for (int i = 0; i < 2; i++)
            {
                this.hubInCtrl[i] = new PointF(0f, 0f);
                this.shrInCtrl[i] = new PointF(0f, 0f);
            }
            for (int i = 0; i < 4; i++)
            {
                this.hubCtrl[i] = new PointF(0f, 0f);
                this.hubOutCtrl[i] = new PointF(0f, 0f);
                this.shrCtrl[i] = new PointF(0f, 0f);
                this.shrOutCtrl[i] = new PointF(0f, 0f);
            }
            // Each slot gets a fresh object, so no two spans share an mdef or adef instance.
            this.spanMerCurve = new mdef[this.nSpan];
            this.spanAngCurve = new adef[this.nSpan];
            for (int i = 0; i < this.nSpan; i++)
            {
                this.spanMerCurve[i] = new mdef();
                this.spanAngCurve[i] = new adef();
            }
            // Shroud thickness is a fixed 0.0005, and hub thickness is chosen so the two average
            // to impellerThickness. Example: impellerThickness 0.001 gives hub = 0.002 - 0.0005 =
            // 0.0015, and (0.0015 + 0.0005)/2 = 0.001. Hub thickness is positive only when
            // impellerThickness exceeds 0.00025.
            this.shrImpThk = 0.0005F;
            this.hubImpThk = this.impellerThickness * 2f - this.shrImpThk;

        }
        
        internal float ShroudRatio
        {
            get { return shroudRatio; }
        }
        
        internal float HubRatio
        {
            get { return hubRatio; }
        }
        
        internal float NozzleArea
        {
            get { return nozzleArea; }
        }
        
        internal int ImpellerNumber
        {
            get { return impellerNumber; }
        }
        
        internal float ImpellerLengthUser
        {
            get { return impellerLengthUser; }
        }
        
        internal float ImpellerThickness
        {
            get { return impellerThickness; }
        }
        
        internal int NSpan
        {
            get { return nSpan; }
        }
        
        internal float DraftInlet
        {
            get { return draftInlet; }
        }
        
        internal float DraftExit
        {
            get { return draftExit; }
        }
        
        internal int SpanwiseDistribution
        {
            get { return spanwiseDistribution; }
        }

        internal float ClearUser
        {
            get { return clearUser; }
        }

        internal float ClearRatioUser
        {
            get { return clearRatioUser; }
        }

        internal Boolean ClearUserOpt
        {
            get { return clearUserOpt; }
        }

        internal float RoughNess
        {
            get { return roughNess; }
        }

        internal Boolean LengthUserOpt
        {
            get { return lengthUserOpt; }
        }
        
        /// <summary>
        /// Derived values from here on start at 0 and are set from outside; no method in this class
        /// computes them.
        /// </summary>
        internal float R2
        {
            get { return r2; }
            set { r2 = value; }
        }
        
        internal float R3hub
        {
            get { return r3hub; }
            set { r3hub = value; }
        }
        
        internal float R3shroud
        {
            get { return r3shroud; }
            set { r3shroud = value; }
        }
        
        internal float R3rms
        {
            get { return r3rms; }
            set { r3rms = value; }
        }
                
        internal float A3
        {
            get { return a3; }
            set { a3 = value; }
        }
        
        internal float A2
        {
            get { return a2; }
            set { a2 = value; }

        }
        
        internal float H2
        {
            get { return h2; }
            set { h2 = value; }
        }
        
        internal float NozThtArea
        {
            get { return nozThtArea; }
            set { nozThtArea = value; }
        }
        
        internal float ImpThtArea
        {
            get { return impThtArea; }
            set { impThtArea = value; }
        }
        
        internal float EffThtArea
        {
            get { return effThtArea; }
            set { effThtArea = value; }
        }
        
        internal float NozExitDiameter
        {
            get { return nozExitDiameter; }
            set { nozExitDiameter = value; }
        }
        
        internal float NozVlessRatio
        {
            get { return nozVlessRatio; }
            set { nozVlessRatio = value; }
        }
        
        internal float ClearRatio
        {
            get { return clearRatio; }
            set { clearRatio = value; }
        }
        
        internal float ImpellerLength
        {
            get { return impellerLength; }
            set { impellerLength = value; }
        }
        
        internal float H2SRadRatio
        {
            get { return h2sRadRatio; }
            set { h2sRadRatio = value; }
        }
        
        internal float AxOverR2
        {
            get { return axOverR2; }
            set { axOverR2 = value; }
        }
        
        internal float H2OverR2
        {
            get { return h2OverR2; }
            set { h2OverR2 = value; }
        }
        
        internal float ClrOverR2
        {
            get { return clrOverR2; }
            set { clrOverR2 = value; }
        }
        
        internal float X1
        {
            get { return x1; }
            set { x1 = value; }
        }
        
        internal float X2
        {
            get { return x2; }
            set { x2 = value; }
        }
        
        internal float DhydOverLhyd
        {
            get { return dhydOverLhyd; }
            set { dhydOverLhyd = value; }
        }
        
        /// <summary>
        /// Returns the stored array itself, so writing Hub[i] changes this object's points without
        /// going through the setter; the other array properties behave the same way.
        /// </summary>
        internal PointF[] Hub
        {
            get { return hub; }
            set { hub = value; }
        }
        
        /// <summary>
        /// PointF is a struct, so the getter returns a copy; to change the stored point, assign a
        /// whole new PointF to the property.
        /// </summary>
        internal PointF HubIntPnt
        {
            get { return hubIntPnt; }
            set { hubIntPnt = value; }
        }
        
        internal PointF HubArcCentre
        {
            get { return hubArcCentre; }
            set { hubArcCentre = value; }
        }
        
        internal float HubArcRadius
        {
            get { return hubArcRadius; }
            set { hubArcRadius = value; }
        }
        
        internal PointF[] HubInCtrl
        {
            get { return hubInCtrl; }
            set { hubInCtrl = value; }
        }
        
        internal PointF[] HubCtrl
        {
            get { return hubCtrl; }
            set { hubCtrl = value; }
        }
        
        internal PointF[] HubOutCtrl
        {
            get { return hubOutCtrl; }
            set { hubOutCtrl = value; }
        }
        
        internal PointF[] Shr
        {
            get { return shr; }
            set { shr = value; }
        }
        
        internal PointF ShrIntPnt
        {
            get { return shrIntPnt; }
            set { shrIntPnt = value; }
        }
        
        internal PointF ShrArcCentre
        {
            get { return shrArcCentre; }
            set { shrArcCentre = value; }
        }
        
        internal float ShrArcRadius
        {
            get { return shrArcRadius; }
            set { shrArcRadius = value; }
        }
        
        internal PointF[] ShrInCtrl
        {
            get { return shrInCtrl; }
            set { shrInCtrl = value; }
        }
        
        internal PointF[] ShrCtrl
        {
            get { return shrCtrl; }
            set { shrCtrl = value; }
        }
        
        internal PointF[] ShrOutCtrl
        {
            get { return shrOutCtrl; }
            set { shrOutCtrl = value; }
        }
        
        /// <summary>
        /// The setter replaces the array without checking its length, so after a set NSpan and the
        /// array length can differ.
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
        /// Read-only; holds the constructor's thickness split.
        /// </summary>
        internal float HubImpThk
        {
            get { return hubImpThk; }
        }
        
        internal float ShrImpThk
        {
            get { return shrImpThk; }
        }

    }
}
