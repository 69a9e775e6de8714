/*
 * Holds the inputs and results of an external throughflow computation for up to three blade rows,
 * and moves them between memory and the text files that computation reads and writes.
 * WriteFilFile, WriteGeoFile and WriteAirFile produce the input files. In design mode the air data
 * is derived from geometry; otherwise it is copied from fields that ReadAorFile loads.
 * RunThroughflow hands a directory to the native routine on its own thread with a time limit,
 * while RunSC90 starts an executable there instead. ReadPltFile parses twelve result planes
 * through the per-plane readers and derives power, torque, efficiencies and flow coefficients from
 * them. All parsing and formatting use the en-US culture, so decimals always use a dot.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

namespace Melmedex.TurboSystem.AFDCore
{
    /// <summary>
    /// Every method shares one instance state. The air fields are filled by ReadAorFile or by
    /// design-mode WriteAirFile, and the plt fields are filled by ReadPltFile and read back through
    /// the properties. Nothing is reset between calls, so values from an earlier read or write stay
    /// until a later call overwrites them.
    /// </summary>
    class throughflow
    {
        /// <summary>
        /// File Name: Filename.air
        /// Purpose: Defines aerodynamic onditions around blade rows. Also defines velocity diagram.
        /// Note: Memory is allocated for four blade rows, Mach<= 5
        /// </summary>
        private string airTitle;				// Title
        // NB_EQL    TD: ON LINE 2. the line C* * * * * * * is skipped.
        private float airRevs;					// Rotational speed (rpm)
        private float airStagT;					// Inlet stagnation temperature (Celcius)
        private float airStagP;					// Inlet stagnation pressure (Bars)
        private float airAlphaIn;				// Inlet flow angle
        private float airTurb1;					// turbulence level through stator
        private float airTurb2;					// turbulence level through rotor
        private float airCp;					// Specific heat capacity (J/kgK)
        private float airRgas;					// Specific gas constant (J/kgK)
        private float airQ;						// Heat transfer value
        private int airIbleed;					// Leading-edge bleed. SC90C allows a max of 3, but min 1
        private int airJbleed;					// Trailing-edge bleed. SC90C allows a max of 3, 0 means no bleed
        private float airGal;					// Factor used in initial set-up of rotor row. SC90C suggested value 0.66
        private float airCf;					// Tangential component of the frictional stress at hub and shroud
        private int airNtype;					// 1=all rotating, 2=if last row rotating (airBplane(4)>0)
        private int airIangle;					// Designate; 1=airAlphaIn is inlet angle, 2=it's angle into inlet guide vanes
        /// <summary>
        /// Row type codes in row order, with a 0 marking the end of the rows. Both layouts of
        /// WriteAirFile and ReadAorFile stop at that 0. With three rows the fourth slot holds the
        /// 0, which is why this array has four slots while the per-row arrays below have three.
        /// </summary>
        private int[] airBplane = new int[4];	// Plane type, corresponding to a row in the geometry and control file.
        private int[] airNloss = new int[3];	// If zero, MIL formula is used to calculate loss; if positive, number of loss coeff
        private int[] airNdm = new int[3];      // Deviation based on 0 = C4 (Recommended), 1= Lieblein 
        private float[] airAwb = new float[3];	// 0=zero incidence is datum, -1=middle of datum, +1=design incidence is datum 
        private float[] airAddev = new float[3];// Correction to deviation angle
        private float[] airPldFac = new float[3];// Profile loss correction factor
        private int[] airNbldes = new int[3];	// Number of blades
        private float[] airTcbySp = new float[3]; // Tip clearance as a fraction of span (small test case says 1)
        /// <summary>
        /// ReadAorFile sets each of the twelve entries to 1, and the analysis layout of
        /// WriteAirFile emits all twelve on one tab-separated line.
        /// </summary>
        private float[] airCH = new float[12];  // This array holds display information for results screen
        // Profiles are defined by 5 set of values, corresponding to sections; 0 at hub, 1 at shroud
        private float[,] airRatLE = new float[3, 5];
        /// <summary>
        /// The per-section arrays are indexed [row, section]. Rows follow the order of airBplane,
        /// and sections run 0 to 4 from hub to shroud.
        /// </summary>
        private float[,] airRatTE = new float[3, 5];
        private float[,] airBet1B = new float[3, 5];
        private float[,] airBet2B = new float[3, 5];
        private float[,] airChord = new float[3, 5];
        private float[,] airToverC = new float[3, 5];
        /// <summary>
        /// ReadAorFile and design mode both set this to 0.3; it is never taken from a file.
        /// </summary>
        private float[,] airXfChrd = new float[3, 5];
        private float[,] airRLE = new float[3, 5];
        private float[,] airBIncSS = new float[3, 5];
        /// <summary>
        /// Design-mode WriteAirFile zeroes this for each section, and only the design layout writes
        /// it.
        /// </summary>
        private float[,] airDInc = new float[3, 5];
        /// <summary>
        /// No method here assigns these values. Design mode writes whatever has been stored through
        /// the AirRela property.
        /// </summary>
        private float[,] airRela = new float[3, 5];
        /// <summary>
        /// Only design mode computes and writes this; its formula negates blade height over ratio.
        /// </summary>
        private float[,] airAxChrd = new float[3, 5];
		// Meridional field
		private float airFmtot;					// Critical flow at which dissection occurs
		// Relaxation passes and throttling
		private float airIQ1;					// Throttle area through hub and shroud (0=no)
		/// <summary>
		/// Both IQ fields are floats, but ReadAorFile parses them with int.Parse, so the file must
		/// hold whole numbers in those columns or parsing throws a FormatException.
		/// </summary>
		private float airIQ2;					// Throttle area along hub and shroud (from meridional flow)
		//  = 0 QFUNC is mass flow/axial velocity
		//  = 1 QFUNC is mass flow/meridional velocity**2
		private float airQfunc;					// Selects above flow as required
		private float airQrelax;					// Relaxation of current solution with last
		// Loading Parameters
		private float[] airLoadParam = new float[5];// An array of loading parameters to fit the rotor.

        /// <summary>
        /// The control object passed to the constructor, kept only so that Ctrl can return it.
        /// </summary>
        private control ctrl;

        /// <summary>
        /// File name: Fil.plt
        /// Purpose: Results file containing data for each blade row
        /// </summary>
        private float[,] pltXF;
        /// <summary>
        /// The plane result arrays are indexed [plane, line]. Planes 0 to 11 follow file order,
        /// with up to six radial lines each. Which arrays a plane fills depends on its type code,
        /// as the Read methods below show.
        /// </summary>
        private float[,] pltRF;
        private float[,] pltFspan;
        private float[,] pltC;
        private float[,] pltCax;
        private float[,] pltCrad;
        private float[,] pltCw;
        private float[,] pltMn;
        private float[,] pltAlpha;
        private float[,] pltPt;
        private float[,] pltPs;
        private float[,] pltTt;
        private float[,] pltTs;
        private float[,] pltBetaBlade;
        private float[,] pltInc;
        private float[,] pltU;
        private float[,] pltPrel;
        private float[,] pltTrel;
        private float[,] pltBeta;
        private float[,] pltMrel;
        private float[,] pltDeHal;
        private float[,] pltDeq;
        private float[,] pltDf;
        private float[,] pltDevn;
        private float[,] pltLoss;
        private float[,] pltLoad;
        private float[,] pltPhi;
        private float[,] pltEta;
        /// <summary>
        /// pltFlow, pltPrc, pltEtaAd, pltEtaPol and the four force and torque fields come from the
        /// plot file; ReadPltFile derives the rest. pltPower is parsed first and then overwritten
        /// by the derived value.
        /// </summary>
        private float pltFlow;
        private float pltPrc;
        private float pltEtaAd;
        private float pltEtaPol;
        private float pltEtaTT;
        private float pltEtaTS;
        private float pltEtaTSPipe;
        private float pltPower;
        private float pltTorque;
        private float pltPdyn;
        private float pltPdynPipe;
        private float pltPhiMean;
        private float pltPhiHub;
        private float pltForceRot;
        private float pltTorqueRot;
        private float pltForceOGV;
        private float pltTorqueOGV;

        /// <summary>
        /// The array properties return the field itself, not a copy, so a caller that changes an
        /// element changes this object's state.
        /// </summary>
        internal int[] AirNbldes
        {
            get
            {
                return airNbldes;
            }
        }
        internal float[,] AirBet1B
        {
            get
            {
                return airBet1B;
            }
        }
        internal float[,] AirBet2B
        {
            get
            {
                return airBet2B;
            }
        }
        internal float[,] AirRLE
        {
            get
            {
                return airRLE;
            }
        }
        internal float[,] AirChord
        {
            get
            {
                return airChord;
            }
        }
        internal float[,] AirToverC
        {
            get
            {
                return airToverC;
            }
        }
        /// <summary>
        /// The setter replaces the whole array. Design-mode WriteAirFile reads it at [row, 0..4]
        /// for each row it writes, so an assigned array must be at least that large.
        /// </summary>
        internal float[,] AirRela
        {
            get
            {
                return airRela;
            }

            set
            {
                airRela = value;
            }
        }
        /// <summary>
        /// Stored and exposed here only; no method in this class reads it.
        /// </summary>
        internal float[] AirLoadParam
        {
            get
            {
                return airLoadParam;
            }

            set
            {
                airLoadParam = value;
            }
        }
        /// <summary>
        /// The folder holding the native library and the executable. RunThroughflow adds it to the
        /// DLL search path, and RunSC90 builds the executable path from it.
        /// </summary>
        private string appPath;

        /// <summary>
        /// Win32 call that adds a directory to the loader's DLL search path, so later loads can
        /// find sc90c68.dll in appPath.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern bool SetDllDirectory(string pathName);

        /// <summary>
        /// Native entry point. The first argument is the path length, the second points at the path
        /// stored as one int per character, and the third points at a two-element options array. LU
        /// is passed by reference, and the routine sets ZCODE on return.
        /// </summary>
        [DllImport("sc90c68.dll")]
        internal static extern unsafe void VB_SC90CDU(ref int IFP, int* LFP, int* UOptions, ref int LU, out int ZCODE);

        /// <summary>
        /// Sets every scalar to zero or an empty string and gives every array a fresh zeroed
        /// instance, so each property returns a non-null array before any file is read.
        /// </summary>
        internal throughflow(control ctrl, string appPath)
        {
            this.ctrl = ctrl;
            this.appPath = appPath;
            airTitle = "";
            airRevs = 0;
            airStagT = 0;
            airStagP = 0;
            airAlphaIn = 0;
            airTurb1 = 0;
            airTurb2 = 0;
            airCp = 0;
            airRgas = 0;
            airQ = 0;
            airIbleed = 0;
            airJbleed = 0;                 // must be 0 for airNtype = 1
            airGal = 0;
            airCf = 0;
            airNtype = 0;
            airIangle = 0;
            // Replaces the arrays made by the field initializers with new ones of the same shape:
            // four plane slots and three rows.
            this.airBplane = new int[4];
            this.airNloss = new int[3];
            this.airNdm = new int[3];         // Deviation based on 0 = C4 (Recommended), 1= Lieblein 
            this.airAwb = new float[3];
            this.airAddev = new float[3];
            this.airPldFac = new float[3];
            this.airNbldes = new int[3];
            this.airTcbySp = new float[3];
            this.airCH = new float[12];  // This array holds display information for results screen

            // Profiles are defined by 5 set of values, corresponding to sections; 0 at hub, 1 at shroud
            this.airRatLE = new float[3, 5];
            this.airRatTE = new float[3, 5];
            this.airBet1B = new float[3, 5];
            this.airBet2B = new float[3, 5];
            this.airChord = new float[3, 5];
            this.airToverC = new float[3, 5];
            this.airXfChrd = new float[3, 5];
            this.airRLE = new float[3, 5];
            this.airBIncSS = new float[3, 5];
            this.airDInc = new float[3, 5];
            this.airRela = new float[3, 5];
            this.airAxChrd = new float[3, 5];
            // Meridional field
            airFmtot = 0;                   // Critical flow at which dissection occurs
            // Relaxation passes and throttling
            airIQ1 = 0;                   // Throttle area through hub and shroud (0=no)
            airIQ2 = 0;                   // Throttle area along hub and shroud (from meridional flow)
            //  = 0 QFUNC is mass flow/axial velocity
            //  = 1 QFUNC is mass flow/meridional velocity**2
            airQfunc = 0;                   // Selects above flow as required
            airQrelax = 0;                   // Relaxation of current solution with last

            this.airLoadParam = new float[5];// An array of loading parameters to fit the rotor.

            // Plane results: 12 planes with up to 6 lines each
            this.pltXF = new float[12, 6];
            // Twelve planes matches the fixed loop in ReadPltFile. Six lines matches ReadDuct, the
            // only reader that fills index 5.
            this.pltRF = new float[12, 6];
            this.pltFspan = new float[12, 6];
            this.pltC = new float[12, 6];
            this.pltCax = new float[12, 6];
            this.pltCrad = new float[12, 6];
            this.pltCw = new float[12, 6];
            this.pltMn = new float[12, 6];
            this.pltAlpha = new float[12, 6];
            this.pltPt = new float[12, 6];
            this.pltPs = new float[12, 6];
            this.pltTt = new float[12, 6];
            this.pltTs = new float[12, 6];
            this.pltBetaBlade = new float[12, 6];
            this.pltInc = new float[12, 6];
            this.pltU = new float[12, 6];
            this.pltPrel = new float[12, 6];
            this.pltTrel = new float[12, 6];
            this.pltBeta = new float[12, 6];
            this.pltMrel = new float[12, 6];
            this.pltDeHal = new float[12, 6];
            this.pltDeq = new float[12, 6];
            this.pltDf = new float[12, 6];
            this.pltDevn = new float[12, 6];
            this.pltLoss = new float[12, 6];
            this.pltLoad = new float[12, 6];
            this.pltPhi = new float[12, 6];
            this.pltEta = new float[12, 6];

            // initialize all arrays to zero
            for (int rows = 0; rows < 12; rows++)
            {
                // Zeroes every plane entry, so planes or lines that a later read does not fill
                // read back as zero.
                for (int columns = 0; columns < 6; columns++)
                {
                    pltXF[rows, columns] = 0;
                    pltRF[rows, columns] = 0;
                    pltFspan[rows, columns] = 0;
                    pltC[rows, columns] = 0;
                    pltCax[rows, columns] = 0;
                    pltCrad[rows, columns] = 0;
                    pltCw[rows, columns] = 0;
                    pltMn[rows, columns] = 0;
                    pltAlpha[rows, columns] = 0;
                    pltPt[rows, columns] = 0;
                    pltPs[rows, columns] = 0;
                    pltTt[rows, columns] = 0;
                    pltTs[rows, columns] = 0;
                    pltBetaBlade[rows, columns] = 0;
                    pltInc[rows, columns] = 0;
                    pltU[rows, columns] = 0;
                    pltPrel[rows, columns] = 0;
                    pltTrel[rows, columns] = 0;
                    pltBeta[rows, columns] = 0;
                    pltMrel[rows, columns] = 0;
                    pltDeHal[rows, columns] = 0;
                    pltDeq[rows, columns] = 0;
                    pltDf[rows, columns] = 0;
                    pltDevn[rows, columns] = 0;
                    pltLoss[rows, columns] = 0;
                    pltLoad[rows, columns] = 0;
                    pltPhi[rows, columns] = 0;
                    pltEta[rows, columns] = 0;
                }
            }
            // The derived results also start at zero, so the getters return 0 until ReadPltFile
            // has run.
            pltFlow = 0;				// Specific Mass Flow
            pltPrc = 0;					// Stagn. press. ratio
            pltEtaAd = 0;				// Adiabatic efficiency
            pltEtaPol = 0;			// Polytropic efficiency
            pltEtaTT = 0;
            pltEtaTS = 0;
            pltEtaTSPipe = 0;		// Adapted efficiency, because of kinetic energy being lost as pipe leaves exit
            pltPower = 0;				// Power required
            pltTorque = 0;			// Rotational torque
            pltPdyn = 0;
            pltPdynPipe = 0;
            pltPhiMean = 0;
            pltPhiHub = 0;
            pltForceRot = 0;
            pltTorqueRot = 0;
            pltForceOGV = 0;
            pltTorqueOGV = 0;
        }

        /// <summary>
        /// Loads the air fields from a file in the layout that WriteAirFile writes when
        /// analysisMode is true: a title, then alternating header and data lines. Header lines are
        /// read and discarded without checking, so only line positions matter. A missing line makes
        /// Split fail on the null that ReadLine returns. A short line makes the ArrayList index
        /// throw. The finally block closes the streams in both cases.
        /// </summary>
        internal void ReadAorFile(string filename)
        {
            // The file is opened before the try, so a missing file throws before the finally block
            // is reached.
            FileStream aorFile = new FileStream(filename, FileMode.Open, FileAccess.Read);
            StreamReader aorStream = new StreamReader(aorFile);
            try
            {
            // With the en-US culture, "1.5" parses as one and a half whatever the machine's
            // locale; a comma as the decimal separator would fail.
            IFormatProvider aorFormatter = new CultureInfo("en-US");
            string aorLine;
            string[] aorValues;
            ArrayList aorArrlist = new ArrayList();

            airTitle = aorStream.ReadLine();
            // Discards the header line; the next line holds thirteen values in header order.
            aorLine = aorStream.ReadLine();
            aorLine = aorStream.ReadLine();
            // Split(null) splits on any whitespace, so tabs and runs of spaces both work. The
            // length check drops the empty strings that leading or repeated separators produce.
            // For example, "\t1500\t20" splits into "", "1500" and "20", and two tokens are kept.
            aorValues = aorLine.Split(null);
            aorArrlist.Clear();
            foreach (string val in aorValues)
            {
                if (val.Length > 0)
                {
                    aorArrlist.Add(val);
                }
            }
            // Token positions follow the header, REVS at 0 through CF at 12. Tokens beyond index
            // 12 are ignored.
            airRevs = float.Parse((string)aorArrlist[0], aorFormatter);
            airStagT = float.Parse((string)aorArrlist[1], aorFormatter);
            airStagP = float.Parse((string)aorArrlist[2], aorFormatter);
            airAlphaIn = float.Parse((string)aorArrlist[3], aorFormatter);
            airTurb1 = float.Parse((string)aorArrlist[4], aorFormatter);
            airTurb2 = float.Parse((string)aorArrlist[5], aorFormatter);
            airCp = float.Parse((string)aorArrlist[6], aorFormatter);
            airRgas = float.Parse((string)aorArrlist[7], aorFormatter);
            airQ = float.Parse((string)aorArrlist[8], aorFormatter);
            airIbleed = int.Parse((string)aorArrlist[9], aorFormatter);
            airJbleed = int.Parse((string)aorArrlist[10], aorFormatter);
            airGal = float.Parse((string)aorArrlist[11], aorFormatter);
            airCf = float.Parse((string)aorArrlist[12], aorFormatter);

            aorLine = aorStream.ReadLine();
            aorLine = aorStream.ReadLine();
            aorValues = aorLine.Split(null);
            aorArrlist.Clear();
            foreach (string val in aorValues)
            {
                if (val.Length > 0)
                {
                    aorArrlist.Add(val);
                }
            }
            // NTYPE at token 0 and IANGLE at token 1, both integers.
            airNtype = int.Parse((string)aorArrlist[0], aorFormatter);
            airIangle = int.Parse((string)aorArrlist[1], aorFormatter);

            // Up to four plane entries, each a header line followed by a single plane code.
            for (int p = 0; p < 4; p++)
            {
                aorLine = aorStream.ReadLine();
                aorLine = aorStream.ReadLine();
                aorValues = aorLine.Split(null);
                aorArrlist.Clear();
                foreach (string val in aorValues)
                {
                    if (val.Length > 0)
                    {
                        aorArrlist.Add(val);
                    }
                }
                // The index p also addresses the three-slot per-row arrays below, so only a 0 can
                // be read as the fourth code.
                airBplane[p] = int.Parse((string)aorArrlist[0], aorFormatter);
                if (airBplane[p] == 0)										// Stop reading inner loop as no more blades
                    break;
                aorLine = aorStream.ReadLine();
                aorLine = aorStream.ReadLine();
                aorValues = aorLine.Split(null);
                aorArrlist.Clear();
                foreach (string val in aorValues)
                {
                    if (val.Length > 0)
                    {
                        aorArrlist.Add(val);
                    }
                }
                // NLOSS and NDM are integers; AWB, ADDEV and PLDFAC follow as floats.
                airNloss[p] = int.Parse((string)aorArrlist[0], aorFormatter);
                airNdm[p] = int.Parse((string)aorArrlist[1], aorFormatter);
                airAwb[p] = float.Parse((string)aorArrlist[2], aorFormatter);
                airAddev[p] = float.Parse((string)aorArrlist[3], aorFormatter);
                airPldFac[p] = float.Parse((string)aorArrlist[4], aorFormatter);

                aorLine = aorStream.ReadLine();
                aorLine = aorStream.ReadLine();
                aorValues = aorLine.Split(null);
                aorArrlist.Clear();
                foreach (string val in aorValues)
                {
                    if (val.Length > 0)
                    {
                        aorArrlist.Add(val);
                    }
                }
                // Blade count as an integer, tip clearance ratio as a float.
                airNbldes[p] = int.Parse((string)aorArrlist[0], aorFormatter);
                airTcbySp[p] = float.Parse((string)aorArrlist[1], aorFormatter);

                aorLine = aorStream.ReadLine();														// Skip useless line between values
                // Always reads 5 sections, matching the writer and the 5-entry section arrays.
                for (int l = 0; l < 5; l++)
                {
                    // Each section line carries nine columns. Column 6 is not parsed, but it must
                    // still be present, because RLE and BINCSS are taken by position from columns
                    // 7 and 8.
                    aorLine = aorStream.ReadLine();
                    aorValues = aorLine.Split(null);
                    aorArrlist.Clear();
                    foreach (string val in aorValues)
                    {
                        if (val.Length > 0)
                        {
                            aorArrlist.Add(val);
                        }
                    }
                    airRatLE[p, l] = float.Parse((string)aorArrlist[0], aorFormatter);
                    airRatTE[p, l] = float.Parse((string)aorArrlist[1], aorFormatter);
                    airBet1B[p, l] = float.Parse((string)aorArrlist[2], aorFormatter);
                    airBet2B[p, l] = float.Parse((string)aorArrlist[3], aorFormatter);
                    airChord[p, l] = float.Parse((string)aorArrlist[4], aorFormatter);
                    airToverC[p, l] = float.Parse((string)aorArrlist[5], aorFormatter);
                    airXfChrd[p, l] = 0.3F;
                    airRLE[p, l] = float.Parse((string)aorArrlist[7], aorFormatter);
                    airBIncSS[p, l] = float.Parse((string)aorArrlist[8], aorFormatter);
                }
            }

            // The flow header and values follow directly after the last row read, whether the loop
            // ended at a 0 code or after four entries.
            aorLine = aorStream.ReadLine();
            aorLine = aorStream.ReadLine();
            aorValues = aorLine.Split(null);
            aorArrlist.Clear();
            foreach (string val in aorValues)
            {
                if (val.Length > 0)
                {
                    aorArrlist.Add(val);
                }
            }
            airFmtot = float.Parse((string)aorArrlist[0], aorFormatter);
            // Integer parses into float fields, as noted at the field declarations.
            airIQ1 = int.Parse((string)aorArrlist[1], aorFormatter);
            airIQ2 = int.Parse((string)aorArrlist[2], aorFormatter);
            airQfunc = float.Parse((string)aorArrlist[3], aorFormatter);
            airQrelax = float.Parse((string)aorArrlist[4], aorFormatter);
            // The CH line that the analysis writer emits after this is never read; all twelve
            // display values are set to 1 instead.
            for (int k = 0; k < 12; k++)
            {
                airCH[k] = 1;
            }
            }
            finally
            {
                // The reader is closed before its file stream; closing an already closed stream
                // has no effect.
                aorStream.Close();
                aorFile.Close();
            }
        }

        /// <summary>
        /// Writes the air input file in one of two layouts. With analysisMode true, the stored
        /// fields are written as they stand, in the order ReadAorFile reads them back. Otherwise
        /// the blade-row sections are derived from geom, the header values come from aero or fixed
        /// literals, and the section columns change: DINC, RELA and AXCHRD appear and BET1B, BET2B
        /// and CHORD do not. Only design mode uses aero and geom.
        /// </summary>
        internal void WriteAirFile(string filename, aerodynamics aero, geometry geom, bool analysisMode)
        {
            IFormatProvider airFormatter = new CultureInfo("en-US");
            if (analysisMode)
            {
                // FileMode.Create truncates an existing file, so an earlier air file is replaced
                // completely.
                FileStream airFileA = new FileStream(filename, FileMode.Create, FileAccess.Write);
                StreamWriter airStreamA = new StreamWriter(airFileA);
                airStreamA.WriteLine(airTitle);
                // ReadAorFile skips this header by position, so changing its text is harmless, but
                // adding or removing a line would shift every value read after it.
                airStreamA.WriteLine("C REVS   STAGT    STAGP  ALPHA1 TURB1 TURB2   CP   Rgas     Q IBLEED JBLEED GAL   CF");
                // The "0.###" format keeps at most three decimals. For example, 1500.12345 is
                // written as "1500.123" and 2.5 as "2.5", so these scalars lose precision on a
                // write and read round trip, while section values keep eight decimals.
                airStreamA.WriteLine(String.Format(airFormatter, "{0:0.###}", airRevs)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airStagT)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airStagP)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airAlphaIn)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airTurb1)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airTurb2)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airCp)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airRgas)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airQ)
                    + "\t" + String.Format(airFormatter, "{0:0}", airIbleed)
                    + "\t" + String.Format(airFormatter, "{0:0}", airJbleed)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airGal)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airCf));
                airStreamA.WriteLine("C NTYPE IANGLE");
                airStreamA.WriteLine(String.Format(airFormatter, "{0:0}", airNtype) + "\t" + String.Format(airFormatter, "{0:0}", airIangle));
                // Stops right after writing the first 0 code, so the file's row list ends where
                // ReadAorFile will stop reading.
                for (int p = 0; p < 4; p++)
                {
                    airStreamA.WriteLine("C I");
                    airStreamA.WriteLine(String.Format(airFormatter, "{0:0}", airBplane[p]));
                    if (airBplane[p] == 0)										// Stop writing as no more blades
                        break;
                    airStreamA.WriteLine("C NLOSS  NDM   AWB     ADDEV   PLDFAC");
                    airStreamA.WriteLine(String.Format(airFormatter, "{0:0}", airNloss[p])
                        + "\t" + String.Format(airFormatter, "{0:0}", airNdm[p])
                        + "\t" + String.Format(airFormatter, "{0:0.###}", airAwb[p])
                        + "\t" + String.Format(airFormatter, "{0:0.###}", airAddev[p])
                        + "\t" + String.Format(airFormatter, "{0:0.###}", airPldFac[p]));
                    airStreamA.WriteLine("C NBLDES TCBYSP");
                    airStreamA.WriteLine(String.Format(airFormatter, "{0:0}", airNbldes[p]) + "\t" + String.Format(airFormatter, "{0:0.###}", airTcbySp[p]));
                    // Nine columns per section in this header's order; ReadAorFile depends on this
                    // exact column order.
                    airStreamA.WriteLine("C RATLE   RATTE   BET1B   BET2B   CHORD    TOVERC    XFCHRD    RLE     BINCSS");
                    // Always writes 5 sections, whatever NLOSS says, as ReadAorFile reads them.
                    for (int l = 0; l < 5; l++)
                    {
                        airStreamA.WriteLine(
                            String.Format(airFormatter, "{0:0.########}", airRatLE[p, l])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", airRatTE[p, l])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", airBet1B[p, l])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", airBet2B[p, l])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", airChord[p, l])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", airToverC[p, l])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", airXfChrd[p, l])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", airRLE[p, l])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", airBIncSS[p, l]));
                    }
                }
                // QFUNC and QRELAX are written with three decimals, and IQ1 and IQ2 as whole
                // numbers when they hold whole values, which ReadAorFile needs for its int.Parse.
                airStreamA.WriteLine("C  FLOW  IQ1 IQ2 QFUNC QRELAX");
                airStreamA.WriteLine(String.Format(airFormatter, "{0:0.###}", airFmtot)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airIQ1)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airIQ2)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airQfunc)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", airQrelax));
                airStreamA.WriteLine("C CH VALUES");
                // Eleven values each followed by a tab, then the twelfth ends the line: twelve
                // tab-separated values in all.
                for (int p = 0; p < 11; p++)
                {
                    airStreamA.Write(String.Format(airFormatter, "{0:0}", airCH[p]) + "\t");
                }
                airStreamA.WriteLine(String.Format(airFormatter, "{0:0}", airCH[11]));
                // Flush moves the StreamWriter's buffered text into the file. Closing only the
                // FileStream afterwards would not write that buffer out.
                airStreamA.Flush();
                airFileA.Close();
            }
            else
            {
                FileStream airFileD = new FileStream(filename, FileMode.Create, FileAccess.Write);
                StreamWriter airStreamD = new StreamWriter(airFileD);
                // Counts rows as they are added: an optional IGV, the rotor, then an optional OGV.
                // It ends at 1, 2 or 3 and then indexes the slot for the 0 terminator.
                int bladeIndex = 0;

                // Hub and shroud radii
                double radiusHub = geom.OuterDiameter * geom.HTRInlet / 2d;
                // Hub radius uses the inlet hub-to-tip ratio, radiusShr the outlet ratio, and both
                // scale OuterDiameter. OuterDiameter 1.0, HTRInlet 0.4 and HTROutlet 0.5 give 0.2,
                // 0.25 and a tip of 0.5.
                double radiusShr = geom.OuterDiameter * geom.HTROutlet / 2d;
                double radiusTip = geom.OuterDiameter / 2d;

                // The IGV row takes code 5 and occupies row 0 when present.
                if (geom.IGV)
                {
                    airBplane[bladeIndex] = 5;
                    airNbldes[bladeIndex] = geom.VanesIGV;
                    for (int i = 0; i < 5; i++)
                    {
                        this.airDInc[bladeIndex, i] = 0.0F;
                        this.airBIncSS[bladeIndex, i] = 0.0F;
                        // Five sections spaced evenly in radius by i/4. With hub 0.2 and tip 0.5
                        // they are 0.2, 0.275, 0.35, 0.425 and 0.5. Leading and trailing edges get
                        // the same radii for this row.
                        this.airRatLE[bladeIndex, i] = (float)(radiusHub + (radiusTip - radiusHub) * i / 4d);
                        this.airRatTE[bladeIndex, i] = (float)(radiusHub + (radiusTip - radiusHub) * i / 4d);
                        // A fixed thickness ratio of 0.08 at every section of this row.
                        this.airToverC[bladeIndex, i] = 0.08F;
                        this.airXfChrd[bladeIndex, i] = 0.3F;
                        // Axial chord is -(BladeHtIGV/RatioIGV) at section 0 and scales linearly
                        // to TrimIGV times that at section 4. A ratio of 0.1 with TrimIGV 0.8
                        // gives -0.1, -0.095, -0.09, -0.085 and -0.08.
                        this.airAxChrd[bladeIndex, i] = -(geom.BladeHtIGV / geom.RatioIGV) * (1.0F + 0.25F * i * (geom.TrimIGV - 1.0F));
                        // The extra negation makes leading-edge radius positive when axial chord
                        // is negative. For example, 0.1 × 0.08 × 0.06 = 0.00048.
                        this.airRLE[bladeIndex, i] = -this.airAxChrd[bladeIndex, i] * this.airToverC[bladeIndex, i] * 0.06F;
                    }
                    // Advancing here puts the rotor in row 1 when an IGV exists, and in row 0
                    // otherwise.
                    bladeIndex++;
                }
                // The rotor takes code 7 and is added on every design run.
                airBplane[bladeIndex] = 7;
                airNbldes[bladeIndex] = geom.VanesRotor;
                for (int i = 0; i < 5; i++)
                {
                    this.airDInc[bladeIndex, i] = 0.0F;
                    this.airBIncSS[bladeIndex, i] = 0.0F;
                    this.airRatLE[bladeIndex, i] = (float)(radiusHub + (radiusTip - radiusHub) * i / 4d);
                    // The rotor's leading-edge sections start from the inlet hub radius and its
                    // trailing-edge sections from radiusShr, so the row spans the change between
                    // inlet and outlet ratio.
                    this.airRatTE[bladeIndex, i] = (float)(radiusShr + (radiusTip - radiusShr) * i / 4d);
                    // Blends thickness ratio linearly with leading-edge radius. With OuterDiameter
                    // 1.0 and HTRInlet 0.4, hub r 0.2 gives 0.08 × 0.6 = 0.048 and tip r 0.5 gives
                    // 0.03 × 0.6 = 0.018, before the division below.
                    this.airToverC[bladeIndex, i] = 0.03F * (2.0F * this.airRatLE[bladeIndex, i] / geom.OuterDiameter - geom.HTRInlet) + 0.08F * (1.0F - 2.0F * this.airRatLE[bladeIndex, i] / geom.OuterDiameter);
                    // Dividing by 1 − HTRInlet turns those into 0.08 at the hub and 0.03 at the
                    // tip. An HTRInlet of 1 makes this a float division by zero, which yields
                    // Infinity or NaN rather than an exception.
                    this.airToverC[bladeIndex, i] = this.airToverC[bladeIndex, i] / (1.0F - geom.HTRInlet);
                    this.airXfChrd[bladeIndex, i] = 0.3F;
                    // Same axial chord pattern as the IGV, using the rotor's blade height, ratio
                    // and trim.
                    this.airAxChrd[bladeIndex, i] = -(geom.BladeHt / geom.RatioRotor) * (1.0F + 0.25F * i * (geom.TrimRotor - 1.0F));
                    this.airRLE[bladeIndex, i] = -this.airAxChrd[bladeIndex, i] * this.airToverC[bladeIndex, i] * 0.06F;
                }
                // Advancing after the rotor gives the OGV row 1 or 2, or leaves the index on the
                // terminator slot.
                bladeIndex++;
                // The OGV takes code 9, with both edges placed from radiusShr to the tip.
                if (geom.OGV)
                {
                    airBplane[bladeIndex] = 9;
                    airNbldes[bladeIndex] = geom.VanesOGV;
                    for (int i = 0; i < 5; i++)
                    {
                        this.airDInc[bladeIndex, i] = 0.0F;
                        this.airBIncSS[bladeIndex, i] = 0.0F;
                        this.airRatLE[bladeIndex, i] = (float)(radiusShr + (radiusTip - radiusShr) * i / 4d);
                        this.airRatTE[bladeIndex, i] = (float)(radiusShr + (radiusTip - radiusShr) * i / 4d);
                        this.airToverC[bladeIndex, i] = 0.08F;
                        this.airXfChrd[bladeIndex, i] = 0.3F;
                        this.airAxChrd[bladeIndex, i] = -(geom.BladeHtOGV / geom.RatioOGV) * (1.0F + 0.25F * i * (geom.TrimOGV - 1.0F));
                        this.airRLE[bladeIndex, i] = -this.airAxChrd[bladeIndex, i] * this.airToverC[bladeIndex, i] * 0.06F;
                    }
                    bladeIndex++;
                }
                // The terminator goes after the last row. bladeIndex is at most 3 here, which fits
                // the four-slot array.
                airBplane[bladeIndex] = 0;
                airStreamD.BaseStream.Seek(0, SeekOrigin.Begin);
                // This layout writes a fixed title instead of airTitle.
                airStreamD.WriteLine("Fan Design using Miller and Wright correlations");

                // The header is tab-separated. Data lines begin with a tab so values sit under the
                // names that follow the leading C, and readers that drop empty tokens see the
                // first value as token 0.
                airStreamD.WriteLine("C\tREVS\tSTAGT\tSTAGP\tALPHA1\tTURB1\tTURB2\tCP\tRgas\tQ\tIBLEED\tJBLEED\tGAL\tCF");
                // REVS comes from aero.Omega and STAGT from Tin. STAGP is Pin divided by 1000, so
                // 101325 is written as 101.325. Literals fill ALPHA1, TURB1 and TURB2 with 0, 5
                // and 5, and Q, IBLEED, JBLEED, GAL and CF with 0.
                airStreamD.WriteLine("\t" + String.Format(airFormatter, "{0:0.###}", aero.Omega)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", aero.Tin)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", aero.Pin / 1000d)
                    + "\t0\t5\t5\t"
                    + String.Format(airFormatter, "{0:0.###}", aero.Cp)
                    + "\t" + String.Format(airFormatter, "{0:0.###}", aero.RGas)
                    + "\t0\t0\t0\t0\t0");
                airStreamD.WriteLine("C\tNTYPE\tIANGLE");
                // NTYPE and IANGLE are written as the literals 10 and 2, not from airNtype or
                // airIangle.
                airStreamD.WriteLine("\t10\t2");
                // Writes codes until the first 0, as the analysis layout does.
                for (int i = 0; i < 4; i++)
                {
                    airStreamD.WriteLine("C\tI");
                    airStreamD.WriteLine("\t" + String.Format(airFormatter, "{0:0}", airBplane[i]));
                    if (airBplane[i] == 0)
                        break;
                    airStreamD.WriteLine("C\tNLOSS\tNDM\tAWB\tADDEV\tPLDFAC");
                    // Every row gets the same literal NLOSS, NDM, AWB, ADDEV and PLDFAC values, 5,
                    // 27, 0, 0 and 1, in place of the per-row fields.
                    airStreamD.WriteLine("\t5\t27\t0\t0\t1");
                    airStreamD.WriteLine("C\tNBLDES\tTCBYSP");
                    // Blade count comes from the geometry set above, and TCBYSP is written as 0.
                    airStreamD.WriteLine("\t" + String.Format(airFormatter, "{0:0}", airNbldes[i]) + "\t0");
                    // ReadAorFile assigns columns by position for the analysis layout, so a file
                    // in this layout would fill the wrong fields.
                    airStreamD.WriteLine("C\tRATLE\tRATTE\tDINC\tBINCSS\tRELA\tTOVERC\tXFCHRD\tRLE\tAXCHRD");
                    for (int j = 0; j < 5; j++)
                    {
                        airStreamD.WriteLine(
                            "\t" + String.Format(airFormatter, "{0:0.########}", this.airRatLE[i, j])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", this.airRatTE[i, j])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", this.airDInc[i, j])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", this.airBIncSS[i, j])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", this.airRela[i, j])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", this.airToverC[i, j])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", this.airXfChrd[i, j])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", this.airRLE[i, j])
                            + "\t" + String.Format(airFormatter, "{0:0.########}", this.airAxChrd[i, j]));
                    }
                }
                airStreamD.WriteLine("C\tFLOW\tIQ1\tIQ2\tQFUNC\tQRELAX");
                // Flow comes from aero.Flow, followed by the literals 1, 1, 0 and 0 for IQ1, IQ2,
                // QFUNC and QRELAX.
                airStreamD.WriteLine("\t" + String.Format(airFormatter, "{0:0.###}", aero.Flow)
                    + "\t1\t1\t0\t0");
                airStreamD.WriteLine("C\tCH VALUES");
                // CH is written as one literal token rather than from airCH.
                airStreamD.WriteLine("\t12*1");
                airStreamD.Flush();
                airFileD.Close();
            }
        }

        /// <summary>
        /// Returns the control object passed to the constructor.
        /// </summary>
        internal control Ctrl
        {
            get
            {
                return ctrl;
            }
        }
        /// <summary>
        /// Runs RunSC90DLL for dirname on a new thread and waits up to 30000 ms, that is 30
        /// seconds. The current directory captured first is restored after the wait whether or not
        /// the thread finished, so a change made during the call does not carry over. On timeout an
        /// exception is thrown. Join returning false does not stop the thread, which keeps running.
        /// </summary>
        internal void RunThroughflow(string dirname)
        {
            string previousDirectory = Directory.GetCurrentDirectory();
            // Set before the thread starts, so that the first call to VB_SC90CDU, when P/Invoke
            // loads sc90c68.dll, searches appPath.
            SetDllDirectory(appPath);
            Thread runSC90 = new Thread(new ParameterizedThreadStart(RunSC90DLL));
            // The apartment state can only be set before Start; the native call then runs in a
            // single-threaded apartment.
            runSC90.SetApartmentState(ApartmentState.STA);
            runSC90.Priority = ThreadPriority.Highest;
            runSC90.Start(dirname);
            // Join blocks the caller for at most 30 seconds; finished is false only when the
            // thread is still running at that point.
            bool finished = runSC90.Join(30000);
            Directory.SetCurrentDirectory(previousDirectory);
            if (!finished)
            {
                throw new Exception("The throughflow process timed out");
            }
        }

        //Runs SC90DLL through the interop
        internal unsafe void RunSC90DLL(object dirnameObj)
        {
            // Converts the directory path to one int per UTF-16 character, pins the arrays and
            // calls the native routine; "ab" becomes {97, 98} with lenbuf 2. The argument arrives
            // as object because ParameterizedThreadStart passes a single object, and it must be a
            // string or the cast throws.
            string dirname = (string)dirnameObj;
            int ZCODE;
            int lenbuf = dirname.Length;
            char[] tmpbuf = dirname.ToCharArray();                      // Copies characters to integer
            int[] LFP = new int[lenbuf];
            for (int i = 0; i < lenbuf; i++)
            {
                LFP[i] = (int)tmpbuf[i];
            }
            // LU and both option values are fixed and passed to the routine unchanged.
            int LU = 2;
            int[] UOptions = { -1, 0 };
            // fixed pins both arrays so the garbage collector cannot move them while the native
            // code holds the pointers. They are released when the block ends, so the routine must
            // not keep the pointers after it returns.
            fixed (int* pLFP = LFP, pUOptions = UOptions)
            {
                // lenbuf and LU are passed by reference, so the routine can write back into both
                // variables.
                VB_SC90CDU(ref lenbuf, pLFP, pUOptions, ref LU, out ZCODE);
            }
        }

        /// <summary>
        /// Starts sc90cv6_8.exe from appPath with dirname as its working directory, with no shell
        /// and no window. It blocks until the process exits with no time limit, unlike
        /// RunThroughflow, and does not check the exit code.
        /// </summary>
        internal void RunSC90(string dirname)
        {
            Process sc90 = new Process();
            sc90.StartInfo.UseShellExecute = false;
            sc90.StartInfo.CreateNoWindow = true;
            sc90.StartInfo.WorkingDirectory = dirname;
            sc90.StartInfo.FileName = Path.Combine(appPath, "sc90cv6_8.exe");
            sc90.Start();
            sc90.WaitForExit();
        }
        /// <summary>
        /// Writes one file name per line, each built from name with a fixed extension in a fixed
        /// order: geo, con, air, out, hst, plt, and aor last only when design is true.
        /// </summary>
        internal void WriteFilFile(string filename, string name, bool design)
        {
            // FileMode.Create replaces any existing file of that name.
            FileStream filFile = new FileStream(filename, FileMode.Create, FileAccess.Write);
            StreamWriter filStream = new StreamWriter(filFile);
            filStream.BaseStream.Seek(0, SeekOrigin.Begin);
            filStream.WriteLine(name + ".geo");
            filStream.WriteLine(name + ".con");
            filStream.WriteLine(name + ".air");
            filStream.WriteLine(name + ".out");
            filStream.WriteLine(name + ".hst");
            filStream.WriteLine(name + ".plt");
            if (design)
            {
                filStream.WriteLine(name + ".aor");
            }
            // Flushing before closing the FileStream writes out the StreamWriter's buffered lines.
            filStream.Flush();
            filFile.Close();
        }

        /// <summary>
        /// Writes a title, a fixed integer header, then twelve lines of hub X, shroud X, hub Y,
        /// shroud Y and a flag. geom.Hub, geom.Shr and geom.Flags must each have at least twelve
        /// entries. Coordinates use eight decimals, separated by three spaces.
        /// </summary>
        internal void WriteGeoFile(string filename, geometry geom)
        {
            FileStream Geofile = new FileStream(filename, FileMode.Create, FileAccess.Write);
            StreamWriter Geostream = new StreamWriter(Geofile);

            IFormatProvider Geoformatter = new CultureInfo("en-US");
            Geostream.BaseStream.Seek(0, SeekOrigin.Begin);
            Geostream.WriteLine("Fan");
            // A fixed line written as is, independent of geom.
            Geostream.WriteLine("0   12   3   13   12   5   3   5   1");
            for (int i = 0; i < 12; i++)
            {
                // The flag is appended through its own string conversion, without the en-US
                // formatter used for the coordinates.
                Geostream.WriteLine(
                    String.Format(Geoformatter, "{0:0.########}", geom.Hub[i].X)
                    + "   "
                    + String.Format(Geoformatter, "{0:0.########}", geom.Shr[i].X)
                    + "   "
                    + String.Format(Geoformatter, "{0:0.########}", geom.Hub[i].Y)
                    + "   "
                    + String.Format(Geoformatter, "{0:0.########}", geom.Shr[i].Y)
                    + "   "
                    + geom.Flags[i]);
            }

            Geostream.Flush();
            Geofile.Close();
        }

        /// <summary>
        /// Parses the plot file by line position. The order is three header lines, twelve plane
        /// blocks, skipped lines whose count depends on geom.IGV and geom.OGV, a summary line, and,
        /// with an OGV, a force and torque line. After closing the file it derives power, torque,
        /// dynamic pressures, efficiencies, flow coefficients and loading from the parsed arrays
        /// and aero. Lines are not checked by content, so a different layout makes parsing fail or
        /// fills fields from the wrong lines.
        /// </summary>
        internal void ReadPltFile(string filename, aerodynamics aero, geometry geom)
        {
            int a;
            string Line;
            string[] substr;
            ArrayList FileStr = new ArrayList();

            // Opened before the try, so a missing file throws before the finally block is reached.
            FileStream pltFile = new FileStream(filename, FileMode.Open, FileAccess.Read);
            StreamReader pltStream = new StreamReader(pltFile);
            try
            {
            IFormatProvider pltFormatter = new CultureInfo("en-US");
            // Read away infomation at top of output file

            Line = pltStream.ReadLine();
            // Three header lines are discarded before the first plane block.
            Line = pltStream.ReadLine();
            Line = pltStream.ReadLine();
            for (int j = 0; j < 12; j++) // Reads each plane. 0 duct, 1 stator LE, 3 stator TE, 6 rotor LE, 8 rotor TE
            {
                // Each plane starts with two lines; the second holds the plane's type code as
                // token 1.
                Line = pltStream.ReadLine();
                Line = pltStream.ReadLine();
                // Use Read line and spit for the rest
                substr = Line.Split(null);
                FileStr.Clear();
                foreach (string word in substr)
                {
                    if (word.Length > 0)
                    {
                        FileStr.Add(word);
                    }
                }
                a = int.Parse((string)FileStr[1], pltFormatter);
                // Each reader and SkipPlane consume eight more lines: ReadDuct 1 + 6 + 1, the
                // other four readers 1 + 5 + 2, SkipPlane 1 + 7. Keeping every block at eight
                // lines puts the next plane's type line where the loop expects it. The plane index
                // j, not the type, picks the array row.
                switch (a)
                {
                    case 0:
                        ReadDuct(j, pltStream);
                        break;
                    case 1:
                        ReadStatorLE(j, pltStream);
                        break;
                    case 3:
                        ReadStatorTE(j, pltStream);
                        break;
                    case 6:
                        ReadRotorLE(j, pltStream);
                        break;
                    case 8:
                        ReadRotorTE(j, pltStream);
                        break;
                    default:
                        this.SkipPlane(pltStream); // Unknown line, used to escape loop if lines added.
                        break;
                }
            }
            // One line follows the last plane. Then each blade row present has three lines and
            // five loss lines: the IGV block only with an IGV, the rotor block on every read, and
            // the OGV block only with an OGV.
            Line = pltStream.ReadLine();
            if (geom.IGV)
            {
                Line = pltStream.ReadLine();
                Line = pltStream.ReadLine();
                Line = pltStream.ReadLine();
                for (int i = 0; i < 5; i++) // Loss files
                {
                    Line = pltStream.ReadLine();
                }
            }
            Line = pltStream.ReadLine();
            Line = pltStream.ReadLine();
            Line = pltStream.ReadLine();

            for (int i = 0; i < 5; i++) // Loss files
            {
                Line = pltStream.ReadLine();
            }

            if (geom.OGV)
            {
                Line = pltStream.ReadLine();
                Line = pltStream.ReadLine();
                Line = pltStream.ReadLine();
                for (int i = 0; i < 5; i++) // Loss files
                {
                    Line = pltStream.ReadLine();
                }
            }
            // Two lines, then a third when there is an OGV or no IGV. The third is left unread
            // only when there is an IGV without an OGV.
            Line = pltStream.ReadLine();
            Line = pltStream.ReadLine();
            if (geom.OGV || !geom.IGV)
            {
                Line = pltStream.ReadLine();
            }
            // Three lines; the third is the summary, with flow, pressure ratio, adiabatic and
            // polytropic efficiency, and power at tokens 0 to 4.
            Line = pltStream.ReadLine();
            Line = pltStream.ReadLine();
            Line = pltStream.ReadLine();
            substr = Line.Split(null);
            FileStr.Clear();
            foreach (string word in substr)
            {
                if (word.Length > 0)
                {
                    FileStr.Add(word);
                }
            }
            pltFlow = float.Parse((string)FileStr[0], pltFormatter);
            pltPrc = float.Parse((string)FileStr[1], pltFormatter);
            pltEtaAd = float.Parse((string)FileStr[2], pltFormatter);
            pltEtaPol = float.Parse((string)FileStr[3], pltFormatter);
            pltPower = float.Parse((string)FileStr[4], pltFormatter);

            // With an OGV, four more lines follow; tokens 1 to 4 of the fourth hold rotor force,
            // rotor torque, OGV force and OGV torque. Without an OGV these four fields keep their
            // previous values.
            if (geom.OGV)
            {
                Line = pltStream.ReadLine();
                Line = pltStream.ReadLine();
                Line = pltStream.ReadLine();
                Line = pltStream.ReadLine();
                substr = Line.Split(null);
                FileStr.Clear();
                foreach (string word in substr)
                {
                    if (word.Length > 0)
                    {
                        FileStr.Add(word);
                    }
                }
                pltForceRot = float.Parse((string)FileStr[1], pltFormatter);
                pltTorqueRot = float.Parse((string)FileStr[2], pltFormatter);
                pltForceOGV = float.Parse((string)FileStr[3], pltFormatter);
                pltTorqueOGV = float.Parse((string)FileStr[4], pltFormatter);
            }
            }
            finally
            {
                // Closes the streams whether parsing succeeded or threw; the calculations below
                // run only after a full read.
                pltStream.Close();
                pltFile.Close();
            }

            // work out pressure ratios, efficiency, power, torque etc

            pltPower = (pltPt[11, 5] - aero.Pin) * pltFlow / (aero.Rho * pltEtaAd);
            // The power above replaces the parsed value with (pltPt[11,5] − Pin) × Flow / (Rho ×
            // EtaAd). A rise of 500 with Flow 2, Rho 1.2 and EtaAd 0.8 gives 1041.7. Torque
            // divides by 2π × Omega / 60, treating Omega as revolutions per minute. Omega 1500
            // gives 157.08 and a torque of 6.63. Index 5 is filled only by ReadDuct, so this
            // relies on plane 11 being a duct plane.
            pltTorque = (float)(pltPower / (2.0 * Math.PI * aero.Omega / 60.0));

            // Dynamic pressure  Adapted consideration for static to static efficiency.
            pltPdyn = (float)(0.5 * aero.Rho * pltCax[11, 5] * pltCax[11, 5]);		// dynamic pressure at rotor exit plane.
            pltPdynPipe = (float)(pltPdyn * (1.0 - geom.HTROutlet * geom.HTROutlet) * (1.0 - geom.HTROutlet * geom.HTROutlet));		// dynamic pressure that's left with the flow after it leaves pipe.

            // Total-to-total efficiency is flow times aero.DeltaP over Rho times the derived
            // power. The two total-to-static values scale it by the share of DeltaP left after the
            // dynamic pressure. DeltaP 500 with Pdyn 240 gives a factor of 0.52.
            pltEtaTT = (float)(pltFlow * aero.DeltaP / (aero.Rho * pltPower));
            pltEtaTS = pltEtaTT * (aero.DeltaP - pltPdyn) / aero.DeltaP;
            pltEtaTSPipe = pltEtaTT * (aero.DeltaP - pltPdynPipe) / aero.DeltaP;

            // plot 4 flow coeff
            pltPhiMean = pltCax[5, 2] / pltU[5, 2]; // Nice indicator of operation conditions
            pltPhiHub = pltCax[5, 0] / pltU[5, 0];

            // Calculate one value of loading at mid point
            pltLoad[6, 2] = (pltPt[6, 2] - pltPt[5, 2]) / (aero.Rho * pltEtaAd * pltU[6, 2] * pltU[6, 2]);
            // Loading at plane 6 is the total pressure rise from plane 5 over Rho × EtaAd × U² at
            // plane 6. These two entries, midspan above and hub here, replace whatever the plane 6
            // reader stored.
            pltLoad[6, 0] = (pltPt[6, 0] - pltPt[5, 0]) / (aero.Rho * pltEtaAd * pltU[6, 0] * pltU[6, 0]);

        }

        /// <summary>
        /// Returns the live array, which ReadPltFile fills in place.
        /// </summary>
        internal float[,] PltFspan
        {
            get
            {
                return this.pltFspan;
            }
        }

        /// <summary>
        /// The scalar getters return the last values ReadPltFile set, or zero before any read.
        /// </summary>
        internal float PltFlow
        {
            get
            {
                return this.pltFlow;
            }
        }

        internal float PltPrc
        {
            get
            {
                return this.pltPrc;
            }
        }

        internal float PltEtaAd
        {
            get
            {
                return this.pltEtaAd;
            }
        }

        internal float PltEtaTT
        {
            get
            {
                return this.pltEtaTT;
            }
        }

        internal float PltEtaTS
        {
            get
            {
                return this.pltEtaTS;
            }
        }

        internal float PltEtaTSPipe
        {
            get
            {
                return this.pltEtaTSPipe;
            }
        }

        internal float PltPower
        {
            get
            {
                return this.pltPower;
            }
        }

        internal float PltTorque
        {
            get
            {
                return this.pltTorque;
            }
        }

        internal float PltPdyn
        {
            get
            {
                return this.pltPdyn;
            }
        }

        internal float PltPdynPipe
        {
            get
            {
                return this.pltPdynPipe;
            }
        }

        internal float PltPhiMean
        {
            get
            {
                return this.pltPhiMean;
            }
        }
        internal float PltPhiHub
        {
            get
            {
                return this.pltPhiHub;
            }
        }

        internal float[,] PltDeHal
        {
            get
            {
                return this.pltDeHal;
            }
        }
        internal float[,] PltLoad
        {
            get
            {
                return this.pltLoad;
            }
        }

        internal float[,] PltBeta
        {
            get
            {
                return this.pltBeta;
            }
        }
        internal float[,] PltInc
        {
            get
            {
                return this.pltInc;
            }
        }

        internal float[,] PltAlpha
        {
            get
            {
                return this.pltAlpha;
            }
        }

        /// <summary>
        /// The setter replaces the array that later reads write into. The readers write [plane,
        /// 0..4] for up to twelve planes, so an assigned array must be at least 12 by 5.
        /// </summary>
        internal float[,] PltBetaBlade
        {
            get
            {
                return this.pltBetaBlade;
            }

            set
            {
                this.pltBetaBlade = value;
            }
        }

        internal float[,] PltPt
        {
            get
            {
                return this.pltPt;
            }
        }

        internal float[,] PltPhi
        {
            get
            {
                return this.pltPhi;
            }
        }

        internal float[,] PltDevn
        {
            get
            {
                return this.pltDevn;
            }
        }

        internal float[,] PltDf
        {
            get
            {
                return this.pltDf;
            }
        }

        /// <summary>
        /// Reads a header line, six data lines and one trailing line into row m. Token 0 of each
        /// data line is not stored. Tokens 1 to 13 fill pltXF through pltTs in declaration order,
        /// with no blade angle, incidence or loss columns.
        /// </summary>
        private void ReadDuct(int m, StreamReader pltStream)
        {
            string Line;
            string[] substr;
            ArrayList FileStr = new ArrayList();
            // Each reader builds its own formatter and token list; the readers share only the
            // stream position.
            IFormatProvider pltFormatter = new CultureInfo("en-US");
            Line = pltStream.ReadLine();
            // Six lines, the only reader that fills line index 5 of the plane arrays.
            for (int k = 0; k < 6; k++)	// Lines loop
            {
                Line = pltStream.ReadLine();
                // Use Read line and spit for the rest
                substr = Line.Split(null);
                FileStr.Clear();
                foreach (string word in substr)
                {
                    if (word.Length > 0)
                    {
                        FileStr.Add(word);
                    }
                }
                this.pltXF[m, k] = float.Parse((string)FileStr[1], pltFormatter);
                this.pltRF[m, k] = float.Parse((string)FileStr[2], pltFormatter);
                this.pltFspan[m, k] = float.Parse((string)FileStr[3], pltFormatter);
                this.pltC[m, k] = float.Parse((string)FileStr[4], pltFormatter);
                this.pltCax[m, k] = float.Parse((string)FileStr[5], pltFormatter);
                this.pltCrad[m, k] = float.Parse((string)FileStr[6], pltFormatter);
                this.pltCw[m, k] = float.Parse((string)FileStr[7], pltFormatter);
                this.pltMn[m, k] = float.Parse((string)FileStr[8], pltFormatter);
                this.pltAlpha[m, k] = float.Parse((string)FileStr[9], pltFormatter);
                // Both pressures are multiplied by 1000 on read, so 101.325 in the file becomes
                // 101325, the inverse of the division applied to STAGP in design-mode
                // WriteAirFile.
                this.pltPt[m, k] = (float)(float.Parse((string)FileStr[10], pltFormatter) * 1000.0);
                this.pltPs[m, k] = (float)(float.Parse((string)FileStr[11], pltFormatter) * 1000.0);
                this.pltTt[m, k] = float.Parse((string)FileStr[12], pltFormatter);
                this.pltTs[m, k] = float.Parse((string)FileStr[13], pltFormatter);
            }
            // The trailing line completes this block's eight lines.
            Line = pltStream.ReadLine();
        }
        /// <summary>
        /// Reads five data lines between one header line and two trailing lines. It matches the
        /// duct columns up to token 9, then stores the blade angle at 10, pressures at 11 and 12,
        /// temperatures at 13 and 14, and incidence at 15. Each line needs at least sixteen tokens.
        /// </summary>
        private void ReadStatorLE(int m, StreamReader pltStream)
        {
            string Line;
            string[] substr;
            ArrayList FileStr = new ArrayList();
            IFormatProvider pltFormatter = new CultureInfo("en-US");
            Line = pltStream.ReadLine();
            for (int k = 0; k < 5; k++)	// Lines loop
            {
                Line = pltStream.ReadLine();
                // Use Read line and spit for the rest
                substr = Line.Split(null);
                FileStr.Clear();
                foreach (string word in substr)
                {
                    if (word.Length > 0)
                    {
                        FileStr.Add(word);
                    }
                }
                this.pltXF[m, k] = float.Parse((string)FileStr[1], pltFormatter);
                this.pltRF[m, k] = float.Parse((string)FileStr[2], pltFormatter);
                this.pltFspan[m, k] = float.Parse((string)FileStr[3], pltFormatter);
                this.pltC[m, k] = float.Parse((string)FileStr[4], pltFormatter);
                this.pltCax[m, k] = float.Parse((string)FileStr[5], pltFormatter);
                this.pltCrad[m, k] = float.Parse((string)FileStr[6], pltFormatter);
                this.pltCw[m, k] = float.Parse((string)FileStr[7], pltFormatter);
                this.pltMn[m, k] = float.Parse((string)FileStr[8], pltFormatter);
                this.pltAlpha[m, k] = float.Parse((string)FileStr[9], pltFormatter);
                this.pltBetaBlade[m, k] = float.Parse((string)FileStr[10], pltFormatter);
                this.pltPt[m, k] = (float)(float.Parse((string)FileStr[11], pltFormatter) * 1000.0);
                this.pltPs[m, k] = (float)(float.Parse((string)FileStr[12], pltFormatter) * 1000.0);
                this.pltTt[m, k] = float.Parse((string)FileStr[13], pltFormatter);
                this.pltTs[m, k] = float.Parse((string)FileStr[14], pltFormatter);
                this.pltInc[m, k] = float.Parse((string)FileStr[15], pltFormatter);
            }
            // Two trailing lines bring this block to eight lines, like the other readers.
            Line = pltStream.ReadLine();
            Line = pltStream.ReadLine();
        }

        /// <summary>
        /// Stores the same first fifteen columns as ReadStatorLE except incidence. Tokens 15 to 22
        /// then fill DeHal, Deq, Df, Devn, Loss, Load, Phi and Eta, so each line needs twenty-three
        /// tokens.
        /// </summary>
        private void ReadStatorTE(int m, StreamReader pltStream)
        {
            string Line;
            string[] substr;
            ArrayList FileStr = new ArrayList();
            IFormatProvider pltFormatter = new CultureInfo("en-US");
            Line = pltStream.ReadLine();
            for (int k = 0; k < 5; k++)	// Lines loop
            {
                Line = pltStream.ReadLine();
                // Use Read line and spit for the rest
                substr = Line.Split(null);
                FileStr.Clear();
                foreach (string word in substr)
                {
                    if (word.Length > 0)
                    {
                        FileStr.Add(word);
                    }
                }
                this.pltXF[m, k] = float.Parse((string)FileStr[1], pltFormatter);
                this.pltRF[m, k] = float.Parse((string)FileStr[2], pltFormatter);
                this.pltFspan[m, k] = float.Parse((string)FileStr[3], pltFormatter);
                this.pltC[m, k] = float.Parse((string)FileStr[4], pltFormatter);
                this.pltCax[m, k] = float.Parse((string)FileStr[5], pltFormatter);
                this.pltCrad[m, k] = float.Parse((string)FileStr[6], pltFormatter);
                this.pltCw[m, k] = float.Parse((string)FileStr[7], pltFormatter);
                this.pltMn[m, k] = float.Parse((string)FileStr[8], pltFormatter);
                this.pltAlpha[m, k] = float.Parse((string)FileStr[9], pltFormatter);
                this.pltBetaBlade[m, k] = float.Parse((string)FileStr[10], pltFormatter);
                this.pltPt[m, k] = (float)(float.Parse((string)FileStr[11], pltFormatter) * 1000.0);
                this.pltPs[m, k] = (float)(float.Parse((string)FileStr[12], pltFormatter) * 1000.0);
                this.pltTt[m, k] = float.Parse((string)FileStr[13], pltFormatter);
                this.pltTs[m, k] = float.Parse((string)FileStr[14], pltFormatter);
                this.pltDeHal[m, k] = float.Parse((string)FileStr[15], pltFormatter);
                this.pltDeq[m, k] = float.Parse((string)FileStr[16], pltFormatter);
                this.pltDf[m, k] = float.Parse((string)FileStr[17], pltFormatter);
                this.pltDevn[m, k] = float.Parse((string)FileStr[18], pltFormatter);
                this.pltLoss[m, k] = float.Parse((string)FileStr[19], pltFormatter);
                // For plane 6, ReadPltFile later overwrites the midspan and hub entries of this
                // loading value.
                this.pltLoad[m, k] = float.Parse((string)FileStr[20], pltFormatter);
                this.pltPhi[m, k] = float.Parse((string)FileStr[21], pltFormatter);
                this.pltEta[m, k] = float.Parse((string)FileStr[22], pltFormatter);
            }
            Line = pltStream.ReadLine();
            Line = pltStream.ReadLine();
        }

        /// <summary>
        /// Has no blade angle at token 10. Pressures sit at 10 and 11, temperatures at 12 and 13,
        /// incidence at 14, and U, Prel, Trel, Beta, BetaBlade and Mrel at 15 to 20. This reader
        /// and ReadRotorTE are the only ones that fill pltU, which the flow coefficients in
        /// ReadPltFile divide by.
        /// </summary>
        private void ReadRotorLE(int m, StreamReader pltStream)
        {
            string Line;
            string[] substr;
            ArrayList FileStr = new ArrayList();
            IFormatProvider pltFormatter = new CultureInfo("en-US");
            Line = pltStream.ReadLine();
            for (int k = 0; k < 5; k++)	// Lines loop
            {
                Line = pltStream.ReadLine();
                // Use Read line and spit for the rest
                substr = Line.Split(null);
                FileStr.Clear();
                foreach (string word in substr)
                {
                    if (word.Length > 0)
                    {
                        FileStr.Add(word);
                    }
                }
                this.pltXF[m, k] = float.Parse((string)FileStr[1], pltFormatter);
                this.pltRF[m, k] = float.Parse((string)FileStr[2], pltFormatter);
                this.pltFspan[m, k] = float.Parse((string)FileStr[3], pltFormatter);
                this.pltC[m, k] = float.Parse((string)FileStr[4], pltFormatter);
                this.pltCax[m, k] = float.Parse((string)FileStr[5], pltFormatter);
                this.pltCrad[m, k] = float.Parse((string)FileStr[6], pltFormatter);
                this.pltCw[m, k] = float.Parse((string)FileStr[7], pltFormatter);
                this.pltMn[m, k] = float.Parse((string)FileStr[8], pltFormatter);
                this.pltAlpha[m, k] = float.Parse((string)FileStr[9], pltFormatter);
                this.pltPt[m, k] = (float)(float.Parse((string)FileStr[10], pltFormatter) * 1000.0);
                this.pltPs[m, k] = (float)(float.Parse((string)FileStr[11], pltFormatter) * 1000.0);
                this.pltTt[m, k] = float.Parse((string)FileStr[12], pltFormatter);
                this.pltTs[m, k] = float.Parse((string)FileStr[13], pltFormatter);
                this.pltInc[m, k] = float.Parse((string)FileStr[14], pltFormatter);
                // U is stored unscaled; the later loading formula squares it directly.
                this.pltU[m, k] = float.Parse((string)FileStr[15], pltFormatter);
                this.pltPrel[m, k] = float.Parse((string)FileStr[16], pltFormatter);
                this.pltTrel[m, k] = float.Parse((string)FileStr[17], pltFormatter);
                this.pltBeta[m, k] = float.Parse((string)FileStr[18], pltFormatter);
                this.pltBetaBlade[m, k] = float.Parse((string)FileStr[19], pltFormatter);
                this.pltMrel[m, k] = float.Parse((string)FileStr[20], pltFormatter);
            }
            Line = pltStream.ReadLine();
            Line = pltStream.ReadLine();
        }

        /// <summary>
        /// Tokens 14 to 18 fill DeHal through Loss, and 19 to 24 fill U through Mrel, so each line
        /// needs twenty-five tokens. Load, Phi and Eta are not set for rotor trailing-edge planes.
        /// </summary>
        private void ReadRotorTE(int m, StreamReader pltStream)
        {
            string Line;
            string[] substr;
            ArrayList FileStr = new ArrayList();
            IFormatProvider pltFormatter = new CultureInfo("en-US");
            Line = pltStream.ReadLine();
            for (int k = 0; k < 5; k++)	// Lines loop
            {
                Line = pltStream.ReadLine();
                // Use Read line and spit for the rest
                substr = Line.Split(null);
                FileStr.Clear();
                foreach (string word in substr)
                {
                    if (word.Length > 0)
                    {
                        FileStr.Add(word);
                    }
                }
                this.pltXF[m, k] = float.Parse((string)FileStr[1], pltFormatter);
                this.pltRF[m, k] = float.Parse((string)FileStr[2], pltFormatter);
                this.pltFspan[m, k] = float.Parse((string)FileStr[3], pltFormatter);
                this.pltC[m, k] = float.Parse((string)FileStr[4], pltFormatter);
                this.pltCax[m, k] = float.Parse((string)FileStr[5], pltFormatter);
                this.pltCrad[m, k] = float.Parse((string)FileStr[6], pltFormatter);
                this.pltCw[m, k] = float.Parse((string)FileStr[7], pltFormatter);
                this.pltMn[m, k] = float.Parse((string)FileStr[8], pltFormatter);
                this.pltAlpha[m, k] = float.Parse((string)FileStr[9], pltFormatter);
                this.pltPt[m, k] = (float)(float.Parse((string)FileStr[10], pltFormatter) * 1000.0);
                this.pltPs[m, k] = (float)(float.Parse((string)FileStr[11], pltFormatter) * 1000.0);
                this.pltTt[m, k] = float.Parse((string)FileStr[12], pltFormatter);
                this.pltTs[m, k] = float.Parse((string)FileStr[13], pltFormatter);
                this.pltDeHal[m, k] = float.Parse((string)FileStr[14], pltFormatter);
                this.pltDeq[m, k] = float.Parse((string)FileStr[15], pltFormatter);
                this.pltDf[m, k] = float.Parse((string)FileStr[16], pltFormatter);
                this.pltDevn[m, k] = float.Parse((string)FileStr[17], pltFormatter);
                this.pltLoss[m, k] = float.Parse((string)FileStr[18], pltFormatter);
                // Relative pressure, like U, is kept as read, without the factor of 1000 applied
                // to Pt and Ps.
                this.pltU[m, k] = float.Parse((string)FileStr[19], pltFormatter);
                this.pltPrel[m, k] = float.Parse((string)FileStr[20], pltFormatter);
                this.pltTrel[m, k] = float.Parse((string)FileStr[21], pltFormatter);
                this.pltBeta[m, k] = float.Parse((string)FileStr[22], pltFormatter);
                this.pltBetaBlade[m, k] = float.Parse((string)FileStr[23], pltFormatter);
                this.pltMrel[m, k] = float.Parse((string)FileStr[24], pltFormatter);
            }
            Line = pltStream.ReadLine();
            Line = pltStream.ReadLine();
        }

        /// <summary>
        /// Discards eight lines without parsing them, matching the size of every known plane block,
        /// so an unrecognised type code does not shift the planes after it.
        /// </summary>
        private void SkipPlane(StreamReader pltStream)
        {
            pltStream.ReadLine();
            for (int k = 0; k < 7; k++)	// Lines loop
            {
                pltStream.ReadLine();
            }
        }
    }
}
