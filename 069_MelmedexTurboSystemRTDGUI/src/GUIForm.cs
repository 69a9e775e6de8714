/*
 * Holds the main Windows Forms window for the radial turbine designer and the state it needs while
 * editing one blade design. The controls are grouped into tabs for aerodynamic inputs, geometry
 * inputs, computed results and velocity-triangle sketches, with a menu for file and case
 * operations. The constructor takes a design model that must also implement the workbench
 * operations interface, and keeps both views of that one object plus the caller's context. It then
 * resets its input flags and cached velocities and finally gives its own window handle to the
 * workbench operations. The order matters: controls first, then the model references, then the
 * handle.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.RTDGUI
{
    /// <summary>
    /// Class GUIForm is the main form for the
    /// Radial Turbine Designer GUI program.
    /// </summary>

    public partial class GUIForm : Form
    {
        /// <summary>
        /// Typed view of the design model edited by this form; it is the same object as
        /// wbOperations, just seen through a different interface. Being internal, other types in
        /// the same assembly can reach it directly.
        /// </summary>
        internal IVistaRTDBladeDesign guiDataModel;
        /// <summary>
        /// Workbench-side view of the same object as guiDataModel. It is set by an `as` cast that
        /// cannot give null once the constructor's type check has passed.
        /// </summary>
        internal IWorkbenchOperations wbOperations;
        /// <summary>
        /// Context object handed in by the caller; the constructor stores it without checking it,
        /// so it may be null if the caller passes null.
        /// </summary>
        internal IFullContext context;

        /// <summary>
        /// Standalone TextBox created in the constructor with `new`, separately from the controls
        /// that InitializeComponent sets up.
        /// </summary>
        private TextBox entry;

        /// <summary>
        /// Integer index that starts at 0 in the constructor; the constructor gives no other
        /// meaning to its values.
        /// </summary>
        private int tab;

        /// <summary>
        /// Eleven boolean flags, one per optional user-entered input such as efficiency, air-fuel
        /// ratio, gas properties, flow angles, impeller length and tip clearance. The constructor
        /// sets every one of them to false.
        /// </summary>
        private bool etaParam;
        private bool afrParam;
        private bool cpParam;
        private bool rParam;
        private bool alpha2Param;
        private bool beta2Param;
        private bool alpha3Param;
        private bool beta3Param;
        private bool lengthParam;
        private bool clearRatioParam;
        private bool clearParam;
        /// <summary>
        /// Six cached velocity components at the impeller inlet (station 2) and exit (station 3);
        /// all start at 0.0f in the constructor.
        /// </summary>
        private float vw2;
        private float u2;
        private float vr2;
        private float vw3rms;
        private float u3shroud;
        private float vax3rms;

        /// <summary>
        /// Component container used by the Windows Forms designer pattern; the control fields below
        /// it are the form's widgets for input, output and sketching.
        /// </summary>
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPageAero;
        private TabPage tabPageGeom;
        private GroupBox operatingBox;
        private TabPage tabPageResults;
        private TabPage tabPageVelTri;
        private GroupBox efficiencyBox;
        private MenuStrip MainMenu;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private GroupBox anglesBox;
        private GroupBox propertiesBox;
        private GroupBox impellerBox;
        private Label lblOmega;
        private Label lblExpRatio;
        private Label lblMassFlow;
        private Label lblStagPressure;
        private Label lblStagTemp;
        private Label lblSpeedRatio;
        private TextBox txtStagTemp;
        private TextBox txtSpeedRatio;
        private TextBox txtOmega;
        private TextBox txtExpRatio;
        private TextBox txtMassFlow;
        private TextBox txtStagPressure;
        private TextBox txtEfficiency;
        private RadioButton radioCorrelationEff;
        private RadioButton radioUserEfficiency;
        private Label lblStagTempUnits;
        private Label lblOmegaUnits;
        private Label lblMassFlowUnits;
        private Label lblStagPressureUnits;
        private RadioButton radioFixed;
        private RadioButton radioAFR;
        private RadioButton radioAir;
        private TextBox txtCpUser;
        private Label lblRUser;
        private Label lblCpUser;
        private TextBox txtAFR;
        private TextBox txtRUser;
        private Label lblRUserUnits;
        private Label lblCpUserUnits;
        private GroupBox inletAngleBox;
        private CheckBox chkZeroBetaInlet;
        private GroupBox exitAngleBox;
        private TextBox txtBeta3User;
        private RadioButton radioInletAlpha;
        private RadioButton radioInletBeta;
        private TextBox txtBeta2User;
        private RadioButton radioExitAlpha;
        private RadioButton radioExitBeta;
        private Label lblShroudRatio;
        private Label lblImpellerNumber;
        private Label lblImpellerThickness;
        private Label lblImpellerLengthUser;
        private Label lblHubRatio;
        private TextBox txtImpellerThickness;
        private Label lblImpellerThicknessUnits;
        private TextBox txtImpellerLengthUser;
        private TextBox txtHubRatio;
        private TextBox txtShroudRatio;
        private TextBox txtImpellerNumber;
        private GroupBox buttonsBox;
        private Button btnCalculate;
        private GroupBox inletVelocitiesBox;
        private GroupBox impellerGeometryBox;
        private GroupBox exitVelocitiesBox;
        private Label lblAlpha2Title;
        private Label lblVr2Title;
        private Label lblVw2Title;
        private Label lblV2Title;
        private Label lblU2Title;
        private Label lblMachRel2Title;
        private Label lblMach2Title;
        private Label lblW2Title;
        private Label lblBeta2Title;
        private Label lblMach2;
        private Label lblMachRel2;
        private Label lblAlpha2;
        private Label lblW2;
        private Label lblV2;
        private Label lblU2;
        private Label lblVw2;
        private Label lblVr2;
        private Label lblBeta2;
        private Label lblVax3Title;
        private Label lblVw3Title;
        private Label lblW3Title;
        private Label lblV3Title;
        private Label lblU3Title;
        private Label lblMachRel3Title;
        private Label lblMach3Title;
        private Label lblMachRel3;
        private Label lblMach3;
        private Label lblBeta3shroudTitle;
        private Label lblAlpha3Title;
        private Label lblBeta3shroud;
        private Label lblAlpha3;
        private Label lblVax3;
        private Label lblVw3;
        private Label lblW3;
        private Label lblV3;
        private Label lblU3;
        private Label lblD3hubTitle;
        private Label lblTipWidthTitle;
        private Label lblD2Title;
        private Label lblD2;
        private Label lblDiameterRatioTitle;
        private Label lblD3shroudTitle;
        private Label lblDiameterRatio;
        private Label lblD3shroud;
        private Label lblD3hub;
        private Label lblTipWidth;
        private Label lblBeta3shrTitle;
        private Label lblBeta3;
        private Label lblBeta3Title;
        private Label lblBeta3hub;
        private Label lblBeta3hubTitle;
        private Label lblBeta3shr;
        private GroupBox performanceBox;
        private Label lblRelVelRatioTitle;
        private Label lblMrToPTitle;
        private Label lblChkRatioTitle;
        private Label lblExpRatioTsTitle;
        private Label lblFlowCoeffTitle;
        private Label lblLoadingTitle;
        private Label lblSpeedRatioStaticTitle;
        private Label lblReactionTitle;
        private Label lblPowerTitle;
        private Label lblPower;
        private Label lblMrToP;
        private Label lblChkRatio;
        private Label lblExpRatioTs;
        private Label lblFlowCoeff;
        private Label lblRelVelRatio;
        private Label lblNsTitle;
        private Label lblNs;
        private Label lblLoading;
        private Label lblSpeedRatioStatic;
        private Label lblReaction;
        private Label lblP03Title;
        private Label lblP3Title;
        private Label lblT03Title;
        private Label lblT3Title;
        private Label lblP03;
        private Label lblP3;
        private Label lblT03;
        private Label lblT3;
        private Label lblEtaStageTSTitle;
        private Label lblEtaStageTTTitle;
        private Label lblEtaImpTSTitle;
        private Label lblEtaImpTTTitle;
        private Label lblEtaImpTS;
        private Label lblEtaImpTT;
        private Label lblEtaStageTS;
        private Label lblEtaStageTT;
        private Label lblEfficiencyTitle;
        private GroupBox InputDataBox;
        private Label lblT01Title;
        private Label lblP01Title;
        private Label lblExpTTTitle;
        private Label lblMassTitle;
        private Label lblrpmTitle;
        private Label lblSpecHtUserTitle;
        private Label lblEffTitle;
        private Label lblUoverCTitle;
        private Label lblMass;
        private Label lblP01;
        private Label lblT01;
        private Label lblGasConstUserTitle;
        private Label lblGasConstUser;
        private Label lblSpecHtUser;
        private Label lblEff;
        private Label lblUoverC;
        private Label lblrpm;
        private Label lblExpTT;
        private Panel ResultsPanel;
        private Label lblShrRatTitle;
        private Label lblImpNum;
        private Label lblImpNumTitle;
        private Label lblImpThk;
        private Label lblImpThkTitle;
        private Label lblHubRat;
        private Label lblHubRatTitle;
        private Label lblShrRat;
        private GroupBox NozzleGeometryBox;
        private Label lblNozChkRatio;
        private Label lblNozChkRatioTitle;
        private Label lblNozExitDiam;
        private Label lblNozExitDiamTitle;
        private Label lblNozVlessRatioTitle;
        private Label lblNozVlessRatio;
        private Button btnCancel;
        private Label lblNozThtArea;
        private Label lblNozThtAreaTitle;
        private Label lblLossesTitle;
        private Label lblFricLoss;
        private Label lblLoadLoss;
        private Label lblTotalLossTitle;
        private Label lblExitLossTitle;
        private Label lblClearLossTitle;
        private Label lblFricLossTitle;
        private Label lblLoadLossTitle;
        private Label lblTotalLoss;
        private Label lblExitLoss;
        private Label lblClearLoss;
        private Label lblAFR;
        private Label lblAFRTitle;
        private SaveFileDialog saveBGDFileDialog;
        private Panel SketchPanel;
        private GroupBox VelTriExitBox;
        private GroupBox VelTriInBox;
        private Panel VelTriIn;
        private Panel VelTriExit;
        private Label vtsketchlblU2;
        private Label vtsketchlblVr2;
        private Label vtsketchlblVw2;
        private Label vtsketchlblV2;
        private Label vtsketchlblW2;
        private Label vtsketchlblU3;
        private Label vtsketchlblVw3;
        private Label vtsketchlblW3;
        private Label vtsketchlblVax3;
        private Label vtsketchlblV3;
        private Label lblStation2;
        private Label lblStation3;
        private Panel VelTriInText;
        private Panel VelTriExitText;
        private Label vtlblU2Title;
        private Label vtlblVr2Title;
        private Label vtlblV2Title;
        private Label vtlblW2Title;
        private Label vtlblVw2Title;
        private Label vtlblU2;
        private Label vtlblV2;
        private Label vtlblW2;
        private Label vtlblVw2units;
        private Label vtlblVr2units;
        private Label vtlblV2units;
        private Label vtlblW2units;
        private Label vtlblU2units;
        private Label vtlblVw2;
        private Label vtlblVr2;
        private Label vtlblVw3units;
        private Label vtlblVax3units;
        private Label vtlblV3units;
        private Label vtlblW3units;
        private Label vtlblU3units;
        private Label vtlblVw3;
        private Label vtlblVax3;
        private Label vtlblV3;
        private Label vtlblW3;
        private Label vtlblU3;
        private Label vtlblVw3Title;
        private Label vtlblVax3Title;
        private Label vtlblV3Title;
        private Label vtlblW3Title;
        private Label vtlblU3Title;
        private GroupBox unitsBox;
        private RadioButton radioImp;
        private RadioButton radioSI;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem caseToolStripMenuItem;
        private ToolStripMenuItem summaryToolStripMenuItem;
        private ToolStripMenuItem bladeModelerToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem exitToolStripMenuItem;
        private OpenFileDialog openCaseFileDialog;
        private SaveFileDialog saveCaseFileDialog;
        private GroupBox calculationBox;
        private GroupBox errorBox;
        private Label lblErrorMsg;
        private Button btnOK;
        private TextBox txtAlpha2User;
        private TextBox txtAlpha3User;
        private GroupBox clearanceBox;
        private GroupBox lengthBox;
        private Label LblLengthUnits;
        private GroupBox vanesBox;
        private GroupBox diameterBox;
        /// <summary>
        /// Drop-down lists for choosing the efficiency correlation, surface roughness and spanwise
        /// distribution; their item lists are not set in the constructor.
        /// </summary>
        private ComboBox etaCorrelList;
        private ComboBox roughList;
        private Label lblRoughness;
        private RadioButton radioLengthUser;
        private RadioButton radioLengthCorrel;
        private Label lblClearUserUnits;
        private TextBox txtClearUser;
        private TextBox txtClearRatioUser;
        private RadioButton radioClearUser;
        private RadioButton radioClearRatio;
        private Label lblIncLossTitle;
        private Label lblIncLoss;
        private Label lblImpellerLength;
        private Label lblImpellerLengthTitle;
        private ComboBox spanwiseDistributionList;
        private Label lblSpanwiseDistribution;
        private GroupBox nozzleEfficiencyBox;
        private Label lblEtaNozzle;
        private TextBox txtEtaNozzle;
        private GroupBox stageEfficiencyBox;
        private Label lblNozzleEff;
        private Label lblNozzleEffTitle;

        /// <summary>
        /// GUIForm - Constructor.  Each GUI form keeps a reference
        /// to the blade design data model it edits and to the
        /// workbench operations of that same object.
        /// </summary>

        public GUIForm(IVistaRTDBladeDesign data, IFullContext context)
        {
            // The type check runs before any controls are built, so bad input fails fast and no
            // window is created. A null `data` also fails this check, because `is` yields false
            // for null, and so it throws the same general Exception rather than a null-reference
            // error.
            if (!(data is IWorkbenchOperations))
                throw new Exception("Data source passed into GUIForm must be a IWorkbenchOperations object.");

            // Standard Windows Forms designer initialization; it runs before any field below is
            // set, so the control fields exist before the model references are stored.
            InitializeComponent();
            guiDataModel = data;
            // The cast always succeeds here, because the check above already rejected anything
            // that is not IWorkbenchOperations; both fields therefore refer to one object.
            this.wbOperations = data as IWorkbenchOperations;
            this.context = context;

            // The new TextBox is not added to the form's Controls collection in this constructor.
            entry = new TextBox();
            tab = 0;


            // Every optional-input flag is set to false explicitly, even though a bool field
            // already defaults to false, so the starting state is visible in one place.
            etaParam = false;
            afrParam = false;
            cpParam = false;
            rParam = false;
            alpha2Param = false;
            beta2Param = false;
            alpha3Param = false;
            beta3Param = false;
            lengthParam = false;
            clearRatioParam = false;
            clearParam = false;

            // Cached velocities start at zero. For example, vw2 reads 0.0f until some other code
            // writes a value to it.
            vw2 = 0.0f;
            u2 = 0.0f;
            vr2 = 0.0f;
            vw3rms = 0.0f;
            u3shroud = 0.0f;
            vax3rms = 0.0f;

            // Reading Form.Handle forces Windows to create the native window if it does not exist
            // yet, so the workbench gets a valid handle before the form is ever shown. This line
            // must come after wbOperations is assigned; called earlier, it would throw a
            // null-reference exception.
            this.wbOperations.SetWindowHandle(this.Handle);
        }
    }
}
