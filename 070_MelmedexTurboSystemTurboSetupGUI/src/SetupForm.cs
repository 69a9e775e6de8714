using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.VistaTF.DataModel;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.TurboSystem.VistaGuiTools;


namespace Melmedex.TurboSystem.TurboSetupGUI
{
    public partial class SetupForm : baseForm
    {
        // class objects
        internal IWorkbenchOperations _wbOperations;
        /// <summary>
        /// Context object held by the form; it is not assigned in the constructors shown here.
        /// </summary>
        internal IFullContext _context;
        /// <summary>
        /// Copied from the argument of the flagged constructor; it keeps its default of false when
        /// the parameterless constructor is used.
        /// </summary>
        internal bool _beta;

        // flag to keep from propagating changes on CheckedChanged that are not initiated by user
        private bool _enableCheckedChanged;

        // arrays for each speedline control (these must be updated with each new control)
        private List<List<Control>> _speedlines;
        /// <summary>
        /// One entry per speedline, each holding that speedline's 15 mass-flow text boxes in order
        /// 1 to 15. The OK handler walks every box in every entry to reset its background colour,
        /// whether or not the speedline is active.
        /// </summary>
        private List<List<TextBox>> _massflows;

        // conditional variables
        private DataReference _maxIterParam;
        /// <summary>
        /// Created as an empty list by the flagged constructor; maxTFFSystemsPlot limits how many
        /// entries can be plotted.
        /// </summary>
        private List<DataReference> _tffSystems;
        /// <summary>
        /// Two-level map: each outer DataReference key leads to an inner map from DataReference to
        /// a display string. It is created empty by the flagged constructor.
        /// </summary>
        private Dictionary<DataReference, Dictionary<DataReference, string>> _resultsNames;

        // results containers
        private List<List<DataReference>> _operatingPts;
        /// <summary>
        /// Single reference held next to _baseDutyResults, which stores quantities per
        /// DataReference.
        /// </summary>
        private DataReference _baseDutyPoint;
        /// <summary>
        /// Keyed by DataReference. Each value holds two nested levels of lists whose innermost
        /// elements map a DataReference to a Quantity, so one lookup reaches a whole grid of result
        /// sets for that key.
        /// </summary>
        private Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>> _results;
        /// <summary>
        /// Maps a DataReference to its own map of DataReference to Quantity, one level shallower
        /// than _results.
        /// </summary>
        private Dictionary<DataReference, Dictionary<DataReference, Quantity>> _baseDutyResults;

        private const int maxTFFSystemsPlot = 6;  // number of TFF systems that can be plotted

        // inputs from form
        private List<int> _speeds;
        /// <summary>
        /// Filled with 15 zeros by the flagged constructor, so it can be indexed by speedline index
        /// like the control lists.
        /// </summary>
        private List<int> _nflows;
        /// <summary>
        /// Upper bound on speedlines; the control arrays built in the constructor have exactly 15
        /// slots, so any value above 15 has no controls behind it.
        /// </summary>
        private int _maxSpeedlines;
        /// <summary>
        /// Upper bound on flow rates; each speedline has 15 mass-flow text boxes in _massflows.
        /// </summary>
        private int _maxFlowrates;
        /// <summary>
        /// Holds 15 flags, all false at construction. The OK handler writes a speedline's mass-flow
        /// parameters only where its flag is true, so an inactive speedline's boxes are never
        /// written even if they contain text.
        /// </summary>
        private List<bool> _speedlineActive;

        // task flow elements
        private bool _showResults;
        /// <summary>
        /// When true, the OK handler ends by updating graphPanel and displaying results; when
        /// false, the graphs are refreshed but no results are displayed.
        /// </summary>
        private bool _maxGraph;
        private string _xField;
        private string _yField;
        private string _xFieldDefault;
        private string _yFieldDefault;
        /// <summary>
        /// Set to true by the flagged constructor.
        /// </summary>
        private bool _changeField;

        // form controls
        private IContainer components;
        private GroupBox mainBox;
        private TabControl MainTabControl;
        private TabPage Conditions;
        private GroupBox errorBox;
        private GroupBox unitsBox;
        private RadioButton btnImperial;
        private RadioButton btnSI;
        private GroupBox conditionsBox;
        private ToolTip toolTip1;
        private GroupBox InletConditionsBox;
        private Label lblStagPressureUnits;
        private Label lblStagTempUnits;
        private Label lblStagPressure;
        private Label lblStagTemp;
        private TextBox txtStagPressure;
        private TextBox txtStagTemp;
        private ComboBox preswirlList;
        private Label lblAlpha3Dist;
        private Label lblAlpha3Units;
        private Label lblAlpha3;
        private TextBox txtAlpha3;
        private TabPage Speedlines;
        private GroupBox speedlineBox2;
        private TextBox txtSpeed2MassFlow10;
        private TextBox txtSpeed2MassFlow9;
        private TextBox txtSpeed2MassFlow7;
        private TextBox txtSpeed2MassFlow5;
        private TextBox txtSpeed2MassFlow3;
        private TextBox txtSpeed2MassFlow8;
        private TextBox txtSpeed2MassFlow6;
        private TextBox txtSpeed2MassFlow4;
        private Label lblMassflowTitle2;
        private TextBox txtSpeed2MassFlow2;
        private TextBox txtSpeed2MassFlow1;
        private TextBox txtNFlow2;
        private Label lblNFlow2;
        private TextBox txtSpeed2;
        private Label lblSpeed2;
        private Label lblSpeedUnits2;
        private GroupBox speedlineBox1;
        private TextBox txtSpeed1MassFlow10;
        private TextBox txtSpeed1MassFlow9;
        private TextBox txtSpeed1MassFlow7;
        private TextBox txtSpeed1MassFlow5;
        private TextBox txtSpeed1MassFlow3;
        private TextBox txtSpeed1MassFlow8;
        private TextBox txtSpeed1MassFlow6;
        private TextBox txtSpeed1MassFlow4;
        private Label lblMassflowTitle1;
        private TextBox txtSpeed1MassFlow2;
        private TextBox txtSpeed1MassFlow1;
        private TextBox txtNFlow1;
        private Label lblNFlow1;
        private TextBox txtSpeed1;
        private Label lblSpeed1;
        private Label lblSpeedUnits1;
        private TextBox txtNSpeeds;
        private Label lblNSpeeds;
        private Panel speedlinesPanel;
        private GroupBox speedlineBox4;
        private TextBox txtSpeed4MassFlow10;
        private TextBox txtSpeed4MassFlow9;
        private TextBox txtSpeed4MassFlow7;
        private TextBox txtSpeed4MassFlow5;
        private TextBox txtSpeed4MassFlow3;
        private TextBox txtSpeed4MassFlow8;
        private TextBox txtSpeed4MassFlow6;
        private TextBox txtSpeed4MassFlow4;
        private Label lblMassflowTitle4;
        private TextBox txtSpeed4MassFlow2;
        private TextBox txtSpeed4MassFlow1;
        private TextBox txtNFlow4;
        private Label lblNFlow4;
        private TextBox txtSpeed4;
        private Label lblSpeed4;
        private Label lblSpeedUnits4;
        private GroupBox speedlineBox3;
        private TextBox txtSpeed3MassFlow10;
        private TextBox txtSpeed3MassFlow9;
        private TextBox txtSpeed3MassFlow7;
        private TextBox txtSpeed3MassFlow5;
        private TextBox txtSpeed3MassFlow3;
        private TextBox txtSpeed3MassFlow8;
        private TextBox txtSpeed3MassFlow6;
        private TextBox txtSpeed3MassFlow4;
        private Label lblMassflowTitle3;
        private TextBox txtSpeed3MassFlow2;
        private TextBox txtSpeed3MassFlow1;
        private TextBox txtNFlow3;
        private Label lblNFlow3;
        private TextBox txtSpeed3;
        private Label lblSpeed3;
        private Label lblSpeedUnits3;
        private GroupBox speedlineBox5;
        private TextBox txtSpeed5MassFlow10;
        private TextBox txtSpeed5MassFlow9;
        private TextBox txtSpeed5MassFlow7;
        private TextBox txtSpeed5MassFlow5;
        private TextBox txtSpeed5MassFlow3;
        private TextBox txtSpeed5MassFlow8;
        private TextBox txtSpeed5MassFlow6;
        private TextBox txtSpeed5MassFlow4;
        private Label lblMassflowTitle5;
        private TextBox txtSpeed5MassFlow2;
        private TextBox txtSpeed5MassFlow1;
        private TextBox txtNFlow5;
        private Label lblNFlow5;
        private TextBox txtSpeed5;
        private Label lblSpeed5;
        private Label lblSpeedUnits5;
        private GroupBox speedlineBox6;
        private TextBox txtSpeed6MassFlow10;
        private TextBox txtSpeed6MassFlow9;
        private TextBox txtSpeed6MassFlow7;
        private TextBox txtSpeed6MassFlow5;
        private TextBox txtSpeed6MassFlow3;
        private TextBox txtSpeed6MassFlow8;
        private TextBox txtSpeed6MassFlow6;
        private TextBox txtSpeed6MassFlow4;
        private Label lblMassflowTitle6;
        private TextBox txtSpeed6MassFlow2;
        private TextBox txtSpeed6MassFlow1;
        private TextBox txtNFlow6;
        private Label lblNFlow6;
        private TextBox txtSpeed6;
        private Label lblSpeed6;
        private Label lblSpeedUnits6;
        private GroupBox speedlineBox7;
        private TextBox txtSpeed7MassFlow10;
        private TextBox txtSpeed7MassFlow9;
        private TextBox txtSpeed7MassFlow7;
        private TextBox txtSpeed7MassFlow5;
        private TextBox txtSpeed7MassFlow3;
        private TextBox txtSpeed7MassFlow8;
        private TextBox txtSpeed7MassFlow6;
        private TextBox txtSpeed7MassFlow4;
        private Label lblMassflowTitle7;
        private TextBox txtSpeed7MassFlow2;
        private TextBox txtSpeed7MassFlow1;
        private TextBox txtNFlow7;
        private Label lblNFlow7;
        private TextBox txtSpeed7;
        private Label lblSpeed7;
        private Label lblSpeedUnits7;
        private GroupBox speedlineBox8;
        private TextBox txtSpeed8MassFlow10;
        private TextBox txtSpeed8MassFlow9;
        private TextBox txtSpeed8MassFlow7;
        private TextBox txtSpeed8MassFlow5;
        private TextBox txtSpeed8MassFlow3;
        private TextBox txtSpeed8MassFlow8;
        private TextBox txtSpeed8MassFlow6;
        private TextBox txtSpeed8MassFlow4;
        private Label lblMassflowTitle8;
        private TextBox txtSpeed8MassFlow2;
        private TextBox txtSpeed8MassFlow1;
        private TextBox txtNFlow8;
        private Label lblNFlow8;
        private TextBox txtSpeed8;
        private Label lblSpeed8;
        private Label lblSpeedUnits8;
        private GroupBox speedlineBox9;
        private TextBox txtSpeed9MassFlow10;
        private TextBox txtSpeed9MassFlow9;
        private TextBox txtSpeed9MassFlow7;
        private TextBox txtSpeed9MassFlow5;
        private TextBox txtSpeed9MassFlow3;
        private TextBox txtSpeed9MassFlow8;
        private TextBox txtSpeed9MassFlow6;
        private TextBox txtSpeed9MassFlow4;
        private Label lblMassflowTitle9;
        private TextBox txtSpeed9MassFlow2;
        private TextBox txtSpeed9MassFlow1;
        private TextBox txtNFlow9;
        private Label lblNFlow9;
        private TextBox txtSpeed9;
        private Label lblSpeed9;
        private Label lblSpeedUnits9;
        private GroupBox speedlineBox10;
        private TextBox txtSpeed10MassFlow10;
        private TextBox txtSpeed10MassFlow9;
        private TextBox txtSpeed10MassFlow7;
        private TextBox txtSpeed10MassFlow5;
        private TextBox txtSpeed10MassFlow3;
        private TextBox txtSpeed10MassFlow8;
        private TextBox txtSpeed10MassFlow6;
        private TextBox txtSpeed10MassFlow4;
        private Label lblMassflowTitle10;
        private TextBox txtSpeed10MassFlow2;
        private TextBox txtSpeed10MassFlow1;
        private TextBox txtNFlow10;
        private Label lblNFlow10;
        private TextBox txtSpeed10;
        private Label lblSpeed10;
        private Label lblSpeedUnits10;
        private Label lblErrorMsg;
        private Button btnOK;
        private GroupBox configBox;
        private TextBox txtMeshNodeCount;
        private Label lblMeshNodeCount;
        private ComboBox rotationalDirectionList;
        private Label lblRotation;
        private ComboBox componentConfigList;
        private Label lblConfig;
        private Label lblMaxFlowUnits1;
        private Label lblMaxFlow1;
        private TextBox txtMaxFlow1;
        private Label lblMinFlowUnits1;
        private Label lblMinFlow1;
        private TextBox txtMinFlow1;
        private GroupBox RangeBox1;
        private GroupBox RangeBox10;
        private Label lblMaxFlowUnits10;
        private Label lblMinFlow10;
        private Label lblMaxFlow10;
        private TextBox txtMinFlow10;
        private TextBox txtMaxFlow10;
        private Label lblMinFlowUnits10;
        private GroupBox RangeBox9;
        private Label lblMaxFlowUnits9;
        private Label lblMinFlow9;
        private Label lblMaxFlow9;
        private TextBox txtMinFlow9;
        private TextBox txtMaxFlow9;
        private Label lblMinFlowUnits9;
        private GroupBox RangeBox8;
        private Label lblMaxFlowUnits8;
        private Label lblMinFlow8;
        private Label lblMaxFlow8;
        private TextBox txtMinFlow8;
        private TextBox txtMaxFlow8;
        private Label lblMinFlowUnits8;
        private GroupBox RangeBox7;
        private Label lblMaxFlowUnits7;
        private Label lblMinFlow7;
        private Label lblMaxFlow7;
        private TextBox txtMinFlow7;
        private TextBox txtMaxFlow7;
        private Label lblMinFlowUnits7;
        private GroupBox RangeBox6;
        private Label lblMaxFlowUnits6;
        private Label lblMinFlow6;
        private Label lblMaxFlow6;
        private TextBox txtMinFlow6;
        private TextBox txtMaxFlow6;
        private Label lblMinFlowUnits6;
        private GroupBox RangeBox5;
        private Label lblMaxFlowUnits5;
        private Label lblMinFlow5;
        private Label lblMaxFlow5;
        private TextBox txtMinFlow5;
        private TextBox txtMaxFlow5;
        private Label lblMinFlowUnits5;
        private GroupBox RangeBox4;
        private Label lblMaxFlowUnits4;
        private Label lblMinFlow4;
        private Label lblMaxFlow4;
        private TextBox txtMinFlow4;
        private TextBox txtMaxFlow4;
        private Label lblMinFlowUnits4;
        private GroupBox RangeBox3;
        private Label lblMaxFlowUnits3;
        private Label lblMinFlow3;
        private Label lblMaxFlow3;
        private TextBox txtMinFlow3;
        private TextBox txtMaxFlow3;
        private Label lblMinFlowUnits3;
        private GroupBox RangeBox2;
        private Label lblMaxFlowUnits2;
        private Label lblMinFlow2;
        private Label lblMaxFlow2;
        private TextBox txtMinFlow2;
        private TextBox txtMaxFlow2;
        private Label lblMinFlowUnits2;
        private ComboBox tipConfigList;
        private Label lblTipConfig;
        private CheckBox chkTipClear;
        private GroupBox flowBox1;
        private GroupBox flowBox2;
        private GroupBox flowBox3;
        private GroupBox flowBox4;
        private GroupBox flowBox5;
        private GroupBox flowBox6;
        private GroupBox flowBox7;
        private GroupBox flowBox8;
        private GroupBox flowBox9;
        private GroupBox flowBox10;
        private Button btnUpdateMassFlows1;
        private Button btnUpdateMassFlows2;
        private Button btnUpdateMassFlows3;
        private Button btnUpdateMassFlows4;
        private Button btnUpdateMassFlows8;
        private Button btnUpdateMassFlows7;
        private Button btnUpdateMassFlows6;
        private Button btnUpdateMassFlows5;
        private Button btnUpdateMassFlows9;
        private Button btnUpdateMassFlows10;
        private TabPage Map;
        private GraphPanel graphPanel;
        private ComboBox yCoordList;
        private ComboBox xCoordList;
        private Label lblTffSystems;
        private Label lblyCoord;
        private Label lblXcoord;
        private Button btnReadResults;
        private ListBox tffSystemsList;
        private GroupBox materialsBox;
        private GroupBox userPropertiesBox;
        private GroupBox idealPropertiesBox;
        private TextBox txtRUser;
        private TextBox txtGammaUser;
        private Label lblMuUser;
        private Label lblRUser;
        private Label lblMuUserUnits;
        private Label lblRUserUnits;
        private Label lblGammaUser;
        private TextBox txtMuUser;
        private GroupBox CpCoeffsBox;
        private Label lblAmaxUnits;
        private Label lblCp_Amin;
        private Label label5;
        private Label lblAminUnits;
        private TextBox txtCp_A2;
        private TextBox txtCp_A3;
        private Label label4;
        private Label label6;
        private TextBox txtCp_A1;
        private Label label3;
        private TextBox txtCp_Amin;
        private TextBox txtCp_A4;
        private Label label2;
        private Label lblCp_Amax;
        private Label label8;
        private TextBox txtCp_A0;
        private TextBox txtCp_Amax;
        private GroupBox RealPropsBox;
        private Label lblCriticalPressure;
        private Label lblCriticalVolUnits;
        private TextBox txtCriticalPressure;
        private Label lblCriticalTempUnits;
        private TextBox txtCriticalTemp;
        private Label lblCriticalPressureUnits;
        private TextBox txtCriticalVol;
        private Label lblAcentric;
        private TextBox txtAcentric;
        private Label lblCriticalVol;
        private Label lblCriticalTemp;
        private GroupBox gasPropsBox;
        private ComboBox materialOptList;
        private Label lblMaterial;
        private Label lblMaterialName;
        private Label lblGasProps;
        private ComboBox gasPropsList;
        private ComboBox materialList;
        private RichTextBox rtbResultsTable;
        private Button btnReadOperPts;
        private Button btnWriteOperPts;
        private GraphPanel graphPanelMax;
        private ToolStrip graphPanelToolStrip;
        private ToolStripButton btnMaximize;
        private ToolStripButton btnSave;
        private SaveFileDialog saveFileDialog1;
        private Label label1;
        private TextBox txtSpeed1MassFlow15;
        private TextBox txtSpeed1MassFlow14;
        private TextBox txtSpeed1MassFlow12;
        private TextBox txtSpeed1MassFlow11;
        private TextBox txtSpeed1MassFlow13;
        private TextBox txtSpeed3MassFlow15;
        private TextBox txtSpeed3MassFlow14;
        private TextBox txtSpeed3MassFlow12;
        private TextBox txtSpeed3MassFlow11;
        private TextBox txtSpeed3MassFlow13;
        private TextBox txtSpeed2MassFlow15;
        private TextBox txtSpeed2MassFlow14;
        private TextBox txtSpeed2MassFlow12;
        private TextBox txtSpeed2MassFlow11;
        private TextBox txtSpeed2MassFlow13;
        private TextBox txtSpeed4MassFlow15;
        private TextBox txtSpeed4MassFlow14;
        private TextBox txtSpeed4MassFlow12;
        private TextBox txtSpeed4MassFlow11;
        private TextBox txtSpeed4MassFlow13;
        private TextBox txtSpeed5MassFlow15;
        private TextBox txtSpeed5MassFlow14;
        private TextBox txtSpeed5MassFlow12;
        private TextBox txtSpeed5MassFlow11;
        private TextBox txtSpeed5MassFlow13;
        private TextBox txtSpeed7MassFlow15;
        private TextBox txtSpeed7MassFlow14;
        private TextBox txtSpeed7MassFlow12;
        private TextBox txtSpeed7MassFlow11;
        private TextBox txtSpeed7MassFlow13;
        private TextBox txtSpeed6MassFlow15;
        private TextBox txtSpeed6MassFlow14;
        private TextBox txtSpeed6MassFlow12;
        private TextBox txtSpeed6MassFlow11;
        private TextBox txtSpeed6MassFlow13;
        private TextBox txtSpeed8MassFlow15;
        private TextBox txtSpeed8MassFlow14;
        private TextBox txtSpeed8MassFlow12;
        private TextBox txtSpeed8MassFlow11;
        private TextBox txtSpeed8MassFlow13;
        private TextBox txtSpeed9MassFlow15;
        private TextBox txtSpeed9MassFlow14;
        private TextBox txtSpeed9MassFlow12;
        private TextBox txtSpeed9MassFlow11;
        private TextBox txtSpeed9MassFlow13;
        private TextBox txtSpeed10MassFlow15;
        private TextBox txtSpeed10MassFlow14;
        private TextBox txtSpeed10MassFlow12;
        private TextBox txtSpeed10MassFlow11;
        private TextBox txtSpeed10MassFlow13;
        private ContextMenuStrip contextMenuMassFlow;
        private ToolStripMenuItem deleteMassFlow;
        private ContextMenuStrip contextMenuSpeedline;
        private ToolStripMenuItem deleteSpeedline;
        private ToolStripMenuItem deleteSpeedlineMassFlow;
        private ContextMenuStrip contextMenuRange;
        private ToolStripMenuItem calcRange;
        private ToolStripMenuItem deleteSpeedlineRange;
        private ContextMenuStrip contextMenuRoot;
        private ToolStripMenuItem writeDesignPoints;
        private ToolStripMenuItem readDesignPoints;
        private ToolStripMenuItem writeDesignPointsMassFlow;
        private ToolStripMenuItem readDesignPointsMassFlow;
        private ToolStripMenuItem writeDesignPointsSpeedline;
        private ToolStripMenuItem readDesignPointsSpeedline;
        private ToolStripMenuItem writeDesignPointsRange;
        private ToolStripMenuItem readDesignPointsRange;
        private ToolStripMenuItem addMassFlow;
        private ToolStripMenuItem addSpeedline;
        private GroupBox speedlineBox11;
        private GroupBox RangeBox11;
        private Button btnUpdateMassFlows11;
        private Label lblMaxFlowUnits11;
        private Label lblMinFlow11;
        private TextBox txtMinFlow11;
        private Label lblMinFlowUnits11;
        private TextBox txtMaxFlow11;
        private Label lblMaxFlow11;
        private TextBox txtNFlow11;
        private Label lblNFlow11;
        private TextBox txtSpeed11;
        private Label lblSpeed11;
        private Label lblSpeedUnits11;
        private GroupBox flowBox11;
        private TextBox txtSpeed11MassFlow15;
        private TextBox txtSpeed11MassFlow14;
        private TextBox txtSpeed11MassFlow12;
        private TextBox txtSpeed11MassFlow11;
        private TextBox txtSpeed11MassFlow13;
        private TextBox txtSpeed11MassFlow10;
        private Label lblMassflowTitle11;
        private TextBox txtSpeed11MassFlow9;
        private TextBox txtSpeed11MassFlow1;
        private TextBox txtSpeed11MassFlow7;
        private TextBox txtSpeed11MassFlow2;
        private TextBox txtSpeed11MassFlow5;
        private TextBox txtSpeed11MassFlow4;
        private TextBox txtSpeed11MassFlow3;
        private TextBox txtSpeed11MassFlow6;
        private TextBox txtSpeed11MassFlow8;
        private GroupBox speedlineBox12;
        private GroupBox RangeBox12;
        private Button btnUpdateMassFlows12;
        private Label lblMaxFlowUnits12;
        private Label lblMinFlow12;
        private TextBox txtMinFlow12;
        private Label lblMinFlowUnits12;
        private TextBox txtMaxFlow12;
        private Label lblMaxFlow12;
        private TextBox txtNFlow12;
        private Label lblNFlow12;
        private TextBox txtSpeed12;
        private Label lblSpeed12;
        private Label lblSpeedUnits12;
        private GroupBox flowBox12;
        private TextBox txtSpeed12MassFlow15;
        private TextBox txtSpeed12MassFlow14;
        private TextBox txtSpeed12MassFlow12;
        private TextBox txtSpeed12MassFlow11;
        private TextBox txtSpeed12MassFlow13;
        private TextBox txtSpeed12MassFlow10;
        private Label lblMassflowTitle12;
        private TextBox txtSpeed12MassFlow9;
        private TextBox txtSpeed12MassFlow1;
        private TextBox txtSpeed12MassFlow7;
        private TextBox txtSpeed12MassFlow2;
        private TextBox txtSpeed12MassFlow5;
        private TextBox txtSpeed12MassFlow4;
        private TextBox txtSpeed12MassFlow3;
        private TextBox txtSpeed12MassFlow6;
        private TextBox txtSpeed12MassFlow8;
        private GroupBox speedlineBox13;
        private GroupBox RangeBox13;
        private Button btnUpdateMassFlows13;
        private Label lblMaxFlowUnits13;
        private Label lblMinFlow13;
        private TextBox txtMinFlow13;
        private Label lblMinFlowUnits13;
        private TextBox txtMaxFlow13;
        private Label lblMaxFlow13;
        private TextBox txtNFlow13;
        private Label lblNFlow13;
        private TextBox txtSpeed13;
        private Label lblSpeed13;
        private Label lblSpeedUnits13;
        private GroupBox flowBox13;
        private TextBox txtSpeed13MassFlow15;
        private TextBox txtSpeed13MassFlow14;
        private TextBox txtSpeed13MassFlow12;
        private TextBox txtSpeed13MassFlow11;
        private TextBox txtSpeed13MassFlow13;
        private TextBox txtSpeed13MassFlow10;
        private Label lblMassflowTitle13;
        private TextBox txtSpeed13MassFlow9;
        private TextBox txtSpeed13MassFlow1;
        private TextBox txtSpeed13MassFlow7;
        private TextBox txtSpeed13MassFlow2;
        private TextBox txtSpeed13MassFlow5;
        private TextBox txtSpeed13MassFlow4;
        private TextBox txtSpeed13MassFlow3;
        private TextBox txtSpeed13MassFlow6;
        private TextBox txtSpeed13MassFlow8;
        private GroupBox speedlineBox14;
        private GroupBox RangeBox14;
        private Button btnUpdateMassFlows14;
        private Label lblMaxFlowUnits14;
        private Label lblMinFlow14;
        private TextBox txtMinFlow14;
        private Label lblMinFlowUnits14;
        private TextBox txtMaxFlow14;
        private Label lblMaxFlow14;
        private TextBox txtNFlow14;
        private Label lblNFlow14;
        private TextBox txtSpeed14;
        private Label lblSpeed14;
        private Label lblSpeedUnits14;
        private GroupBox flowBox14;
        private TextBox txtSpeed14MassFlow15;
        private TextBox txtSpeed14MassFlow14;
        private TextBox txtSpeed14MassFlow12;
        private TextBox txtSpeed14MassFlow11;
        private TextBox txtSpeed14MassFlow13;
        private TextBox txtSpeed14MassFlow10;
        private Label lblMassflowTitle14;
        private TextBox txtSpeed14MassFlow9;
        private TextBox txtSpeed14MassFlow1;
        private TextBox txtSpeed14MassFlow7;
        private TextBox txtSpeed14MassFlow2;
        private TextBox txtSpeed14MassFlow5;
        private TextBox txtSpeed14MassFlow4;
        private TextBox txtSpeed14MassFlow3;
        private TextBox txtSpeed14MassFlow6;
        private TextBox txtSpeed14MassFlow8;
        private GroupBox speedlineBox15;
        private GroupBox RangeBox15;
        private Button btnUpdateMassFlows15;
        private Label lblMaxFlowUnits15;
        private Label lblMinFlow15;
        private TextBox txtMinFlow15;
        private Label lblMinFlowUnits15;
        private TextBox txtMaxFlow15;
        private Label lblMaxFlow15;
        private TextBox txtNFlow15;
        private Label lblNFlow15;
        private TextBox txtSpeed15;
        private Label lblSpeed15;
        private Label lblSpeedUnits15;
        private GroupBox flowBox15;
        private TextBox txtSpeed15MassFlow15;
        private TextBox txtSpeed15MassFlow14;
        private TextBox txtSpeed15MassFlow12;
        private TextBox txtSpeed15MassFlow11;
        private TextBox txtSpeed15MassFlow13;
        private TextBox txtSpeed15MassFlow10;
        private Label lblMassflowTitle15;
        private TextBox txtSpeed15MassFlow9;
        private TextBox txtSpeed15MassFlow1;
        private TextBox txtSpeed15MassFlow7;
        private TextBox txtSpeed15MassFlow2;
        private TextBox txtSpeed15MassFlow5;
        private TextBox txtSpeed15MassFlow4;
        private TextBox txtSpeed15MassFlow3;
        private TextBox txtSpeed15MassFlow6;
        private TextBox txtSpeed15MassFlow8;
        private GroupBox dutyBox;
        private Label lblMassFlowUnits;
        private Label lblMassFlow;
        private TextBox txtMassFlow;
        private Label lblOmegaUnits;
        private TextBox txtOmega;
        private Label lblOmega;
        private ContextMenuStrip contextMenuGraph;
        private ToolStripMenuItem includeOutOfDate;
        private Button btnAddSpeedline;

        #region GUIInitialization

        /// <summary>
        /// Default constructor.  Required for form to load in Mechanical.
        /// </summary>
        public SetupForm()
                  {
                 
                   // This constructor builds only the designer controls. The lists, counters and
                   // flags that the flagged constructor sets up stay at their default values (null
                   // lists, zero, false), so methods that index _speedlines or _massflows need the
                   // other constructor.
                   this.InitializeComponent();
      
                   
            }

            /// <summary>
            /// Builds the controls, records the flag, then gathers each speedline's controls into
            /// indexed lists and creates empty result containers. Each speedline index from 0 to 14
            /// gets its own list of 16 control references.
            /// </summary>
            public SetupForm(bool beta)
        {
            // Must come first, because every array below captures references to designer-created
            // controls. Called earlier, those fields would still be null and the arrays would
            // store nulls.
            InitializeComponent();

            _beta = beta;
            // Starts false, so CheckedChanged events raised while the form is being filled in are
            // not passed on as user changes until this flag is set to true.
            _enableCheckedChanged = false;

            _changeField = true;


            #region Controls Array Initialization
            // object references for controls in speedlineBox
            _speedlines = new List<List<Control>>();
            // _speedlines[i] will hold the controls for speedline i, and _massflows[i] its
            // mass-flow boxes. Both lists get exactly 15 entries below.
            _massflows = new List<List<TextBox>>();

            // Each array below has one element per speedline, ordered 1 to 15, so element i
            // belongs to zero-based speedline i. rangeLabel and sign are the exceptions.
            Control[] speed = { lblSpeedUnits1, lblSpeedUnits2, lblSpeedUnits3, lblSpeedUnits4, lblSpeedUnits5, lblSpeedUnits6, lblSpeedUnits7, lblSpeedUnits8, lblSpeedUnits9, lblSpeedUnits10, lblSpeedUnits11, lblSpeedUnits12, lblSpeedUnits13, lblSpeedUnits14, lblSpeedUnits15 };
            Control[] speedBox = { speedlineBox1, speedlineBox2, speedlineBox3, speedlineBox4, speedlineBox5, speedlineBox6, speedlineBox7, speedlineBox8, speedlineBox9, speedlineBox10, speedlineBox11, speedlineBox12, speedlineBox13, speedlineBox14, speedlineBox15 };
            Control[] speedLabel = { lblSpeed1, lblSpeed2, lblSpeed3, lblSpeed4, lblSpeed5, lblSpeed6, lblSpeed7, lblSpeed8, lblSpeed9, lblSpeed10, lblSpeed11, lblSpeed12, lblSpeed13, lblSpeed14, lblSpeed15 };
            Control[] txtSpeeds = { txtSpeed1, txtSpeed2, txtSpeed3, txtSpeed4, txtSpeed5, txtSpeed6, txtSpeed7, txtSpeed8, txtSpeed9, txtSpeed10, txtSpeed11, txtSpeed12, txtSpeed13, txtSpeed14, txtSpeed15 };
            // Max and min unit labels are interleaved, two per speedline. Element i*2 is the max
            // label and i*2+1 the min label. For i = 2 that gives rangeLabel[4] = lblMaxFlowUnits3
            // and rangeLabel[5] = lblMinFlowUnits3.
            Control[] rangeLabel = { lblMaxFlowUnits1, lblMinFlowUnits1, lblMaxFlowUnits2, lblMinFlowUnits2, lblMaxFlowUnits3, lblMinFlowUnits3, lblMaxFlowUnits4, lblMinFlowUnits4, lblMaxFlowUnits5, lblMinFlowUnits5, lblMaxFlowUnits6, lblMinFlowUnits6, lblMaxFlowUnits7, lblMinFlowUnits7, lblMaxFlowUnits8, lblMinFlowUnits8, lblMaxFlowUnits9, lblMinFlowUnits9, lblMaxFlowUnits10, lblMinFlowUnits10, lblMaxFlowUnits11, lblMinFlowUnits11, lblMaxFlowUnits12, lblMinFlowUnits12, lblMaxFlowUnits13, lblMinFlowUnits13, lblMaxFlowUnits14, lblMinFlowUnits14, lblMaxFlowUnits15, lblMinFlowUnits15 };
            // The same mass-flow units label appears 15 times, so slot 13 of every speedline's
            // list refers to one shared label. A change made through any speedline's slot 13
            // therefore affects all of them.
            Control[] flowLabel = { lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits, lblMassFlowUnits };
            Control[] rangeBox = { RangeBox1, RangeBox2, RangeBox3, RangeBox4, RangeBox5, RangeBox6, RangeBox7, RangeBox8, RangeBox9, RangeBox10, RangeBox11, RangeBox12, RangeBox13, RangeBox14, RangeBox15 };
            Control[] flowBox = { flowBox1, flowBox2, flowBox3, flowBox4, flowBox5, flowBox6, flowBox7, flowBox8, flowBox9, flowBox10, flowBox11, flowBox12, flowBox13, flowBox14, flowBox15 };
            Control[] minFlowRange = { txtMinFlow1, txtMinFlow2, txtMinFlow3, txtMinFlow4, txtMinFlow5, txtMinFlow6, txtMinFlow7, txtMinFlow8, txtMinFlow9, txtMinFlow10, txtMinFlow11, txtMinFlow12, txtMinFlow13, txtMinFlow14, txtMinFlow15 };
            Control[] maxFlowRange = { txtMaxFlow1, txtMaxFlow2, txtMaxFlow3, txtMaxFlow4, txtMaxFlow5, txtMaxFlow6, txtMaxFlow7, txtMaxFlow8, txtMaxFlow9, txtMaxFlow10, txtMaxFlow11, txtMaxFlow12, txtMaxFlow13, txtMaxFlow14, txtMaxFlow15 };
            Control[] NFlow = { txtNFlow1, txtNFlow2, txtNFlow3, txtNFlow4, txtNFlow5, txtNFlow6, txtNFlow7, txtNFlow8, txtNFlow9, txtNFlow10, txtNFlow11, txtNFlow12, txtNFlow13, txtNFlow14, txtNFlow15 };
            Control[] NFlowLabel = { lblNFlow1, lblNFlow2, lblNFlow3, lblNFlow4, lblNFlow5, lblNFlow6, lblNFlow7, lblNFlow8, lblNFlow9, lblNFlow10, lblNFlow11, lblNFlow12, lblNFlow13, lblNFlow14, lblNFlow15 };
            Control[] massFlowTitle = { lblMassflowTitle1, lblMassflowTitle2, lblMassflowTitle3, lblMassflowTitle4, lblMassflowTitle5, lblMassflowTitle6, lblMassflowTitle7, lblMassflowTitle8, lblMassflowTitle9, lblMassflowTitle10, lblMassflowTitle11, lblMassflowTitle12, lblMassflowTitle13, lblMassflowTitle14, lblMassflowTitle15 };
            Control[] updateButtons = { btnUpdateMassFlows1, btnUpdateMassFlows2, btnUpdateMassFlows3, btnUpdateMassFlows4, btnUpdateMassFlows5, btnUpdateMassFlows6, btnUpdateMassFlows7, btnUpdateMassFlows8, btnUpdateMassFlows9, btnUpdateMassFlows10, btnUpdateMassFlows11, btnUpdateMassFlows12, btnUpdateMassFlows13, btnUpdateMassFlows14, btnUpdateMassFlows15 };
            // This array has 16 elements, starting with a new Label that belongs to no form.
            // Because the loop reads sign[i], speedline index 0 receives that new label, index 1
            // receives lblMinFlow1, and index 14 receives lblMinFlow14.
            Control[] sign = { new Label(), lblMinFlow1, lblMinFlow2, lblMinFlow3, lblMinFlow4, lblMinFlow5, lblMinFlow6, lblMinFlow7, lblMinFlow8, lblMinFlow9, lblMinFlow10, lblMinFlow11, lblMinFlow12, lblMinFlow13, lblMinFlow14, lblMinFlow15 };

            // lists to indicate activation of graph features
            _speedlineActive = new List<bool>();

            // cycle through all speedlines and store text box and label object references for reset and validation
            for (int i = 0; i < 15; i++)
            {
                // The order of Add calls fixes the slot layout that other code indexes by number.
                // 0 = group box, 1 = speed label, 2 = speed text box, 3 = speed units, 4 =
                // max-flow units, 5 = min-flow units, 6 = range box, 7 = flow box, 8 = min-flow
                // text box, 9 = max-flow text box, 10 = flow-count text box, 11 = flow-count
                // label, 12 = mass-flow title, 13 = shared flow units, 14 = update button, 15 =
                // sign label. The OK handler relies on slots 8 and 9, so reordering these calls
                // changes which controls it resets.
                _speedlines.Add(new List<Control>());
                _speedlines[i].Add(speedBox[i]);
                _speedlines[i].Add(speedLabel[i]);
                _speedlines[i].Add(txtSpeeds[i]);
                _speedlines[i].Add(speed[i]);
                _speedlines[i].Add(rangeLabel[i * 2]);
                _speedlines[i].Add(rangeLabel[i * 2 + 1]);
                _speedlines[i].Add(rangeBox[i]);
                _speedlines[i].Add(flowBox[i]);
                _speedlines[i].Add(minFlowRange[i]);
                _speedlines[i].Add(maxFlowRange[i]);
                _speedlines[i].Add(NFlow[i]);
                _speedlines[i].Add(NFlowLabel[i]);
                _speedlines[i].Add(massFlowTitle[i]);
                _speedlines[i].Add(flowLabel[i]);
                _speedlines[i].Add(updateButtons[i]);
                _speedlines[i].Add(sign[i]);

                // Every speedline starts inactive, which keeps the OK handler from writing any
                // mass flows until something sets a flag to true.
                _speedlineActive.Add(false);
            }

            // cycle through all flow rate TextBoxes
            _massflows.Add(new List<TextBox> { txtSpeed1MassFlow1, txtSpeed1MassFlow2, txtSpeed1MassFlow3, txtSpeed1MassFlow4, txtSpeed1MassFlow5, txtSpeed1MassFlow6, txtSpeed1MassFlow7,
                    txtSpeed1MassFlow8, txtSpeed1MassFlow9, txtSpeed1MassFlow10, txtSpeed1MassFlow11, txtSpeed1MassFlow12, txtSpeed1MassFlow13, txtSpeed1MassFlow14, txtSpeed1MassFlow15 });
            // Each Add appends the next speedline's 15 boxes in mass-flow order 1 to 15, so
            // _massflows[k][j] is mass flow j+1 of speedline k+1. Adding the speedlines in order
            // keeps this list aligned index-for-index with _speedlines.
            _massflows.Add(new List<TextBox> { txtSpeed2MassFlow1, txtSpeed2MassFlow2, txtSpeed2MassFlow3, txtSpeed2MassFlow4, txtSpeed2MassFlow5, txtSpeed2MassFlow6, txtSpeed2MassFlow7,
                    txtSpeed2MassFlow8, txtSpeed2MassFlow9, txtSpeed2MassFlow10, txtSpeed2MassFlow11, txtSpeed2MassFlow12, txtSpeed2MassFlow13, txtSpeed2MassFlow14, txtSpeed2MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed3MassFlow1, txtSpeed3MassFlow2, txtSpeed3MassFlow3, txtSpeed3MassFlow4, txtSpeed3MassFlow5, txtSpeed3MassFlow6, txtSpeed3MassFlow7,
                    txtSpeed3MassFlow8, txtSpeed3MassFlow9, txtSpeed3MassFlow10, txtSpeed3MassFlow11, txtSpeed3MassFlow12, txtSpeed3MassFlow13, txtSpeed3MassFlow14, txtSpeed3MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed4MassFlow1, txtSpeed4MassFlow2, txtSpeed4MassFlow3, txtSpeed4MassFlow4, txtSpeed4MassFlow5, txtSpeed4MassFlow6, txtSpeed4MassFlow7,
                    txtSpeed4MassFlow8, txtSpeed4MassFlow9, txtSpeed4MassFlow10, txtSpeed4MassFlow11, txtSpeed4MassFlow12, txtSpeed4MassFlow13, txtSpeed4MassFlow14, txtSpeed4MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed5MassFlow1, txtSpeed5MassFlow2, txtSpeed5MassFlow3, txtSpeed5MassFlow4, txtSpeed5MassFlow5, txtSpeed5MassFlow6, txtSpeed5MassFlow7,
                    txtSpeed5MassFlow8, txtSpeed5MassFlow9, txtSpeed5MassFlow10, txtSpeed5MassFlow11, txtSpeed5MassFlow12, txtSpeed5MassFlow13, txtSpeed5MassFlow14, txtSpeed5MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed6MassFlow1, txtSpeed6MassFlow2, txtSpeed6MassFlow3, txtSpeed6MassFlow4, txtSpeed6MassFlow5, txtSpeed6MassFlow6, txtSpeed6MassFlow7,
                    txtSpeed6MassFlow8, txtSpeed6MassFlow9, txtSpeed6MassFlow10, txtSpeed6MassFlow11, txtSpeed6MassFlow12, txtSpeed6MassFlow13, txtSpeed6MassFlow14, txtSpeed6MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed7MassFlow1, txtSpeed7MassFlow2, txtSpeed7MassFlow3, txtSpeed7MassFlow4, txtSpeed7MassFlow5, txtSpeed7MassFlow6, txtSpeed7MassFlow7,
                    txtSpeed7MassFlow8, txtSpeed7MassFlow9, txtSpeed7MassFlow10, txtSpeed7MassFlow11, txtSpeed7MassFlow12, txtSpeed7MassFlow13, txtSpeed7MassFlow14, txtSpeed7MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed8MassFlow1, txtSpeed8MassFlow2, txtSpeed8MassFlow3, txtSpeed8MassFlow4, txtSpeed8MassFlow5, txtSpeed8MassFlow6, txtSpeed8MassFlow7,
                    txtSpeed8MassFlow8, txtSpeed8MassFlow9, txtSpeed8MassFlow10, txtSpeed8MassFlow11, txtSpeed8MassFlow12, txtSpeed8MassFlow13, txtSpeed8MassFlow14, txtSpeed8MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed9MassFlow1, txtSpeed9MassFlow2, txtSpeed9MassFlow3, txtSpeed9MassFlow4, txtSpeed9MassFlow5, txtSpeed9MassFlow6, txtSpeed9MassFlow7,
                    txtSpeed9MassFlow8, txtSpeed9MassFlow9, txtSpeed9MassFlow10, txtSpeed9MassFlow11, txtSpeed9MassFlow12, txtSpeed9MassFlow13, txtSpeed9MassFlow14, txtSpeed9MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed10MassFlow1, txtSpeed10MassFlow2, txtSpeed10MassFlow3, txtSpeed10MassFlow4, txtSpeed10MassFlow5, txtSpeed10MassFlow6, txtSpeed10MassFlow7,
                    txtSpeed10MassFlow8, txtSpeed10MassFlow9, txtSpeed10MassFlow10,txtSpeed10MassFlow11, txtSpeed10MassFlow12, txtSpeed10MassFlow13, txtSpeed10MassFlow14, txtSpeed10MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed11MassFlow1, txtSpeed11MassFlow2, txtSpeed11MassFlow3, txtSpeed11MassFlow4, txtSpeed11MassFlow5, txtSpeed11MassFlow6, txtSpeed11MassFlow7,
                    txtSpeed11MassFlow8, txtSpeed11MassFlow9, txtSpeed11MassFlow10, txtSpeed11MassFlow11, txtSpeed11MassFlow12, txtSpeed11MassFlow13, txtSpeed11MassFlow14, txtSpeed11MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed12MassFlow1, txtSpeed12MassFlow2, txtSpeed12MassFlow3, txtSpeed12MassFlow4, txtSpeed12MassFlow5, txtSpeed12MassFlow6, txtSpeed12MassFlow7,
                    txtSpeed12MassFlow8, txtSpeed12MassFlow9, txtSpeed12MassFlow10, txtSpeed12MassFlow11, txtSpeed12MassFlow12, txtSpeed12MassFlow13, txtSpeed12MassFlow14, txtSpeed12MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed13MassFlow1, txtSpeed13MassFlow2, txtSpeed13MassFlow3, txtSpeed13MassFlow4, txtSpeed13MassFlow5, txtSpeed13MassFlow6, txtSpeed13MassFlow7,
                    txtSpeed13MassFlow8, txtSpeed13MassFlow9, txtSpeed13MassFlow10, txtSpeed13MassFlow11, txtSpeed13MassFlow12, txtSpeed13MassFlow13, txtSpeed13MassFlow14, txtSpeed13MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed14MassFlow1, txtSpeed14MassFlow2, txtSpeed14MassFlow3, txtSpeed14MassFlow4, txtSpeed14MassFlow5, txtSpeed14MassFlow6, txtSpeed14MassFlow7,
                    txtSpeed14MassFlow8, txtSpeed14MassFlow9, txtSpeed14MassFlow10, txtSpeed14MassFlow11, txtSpeed14MassFlow12, txtSpeed14MassFlow13, txtSpeed14MassFlow14, txtSpeed14MassFlow15 });
            _massflows.Add(new List<TextBox> { txtSpeed15MassFlow1, txtSpeed15MassFlow2, txtSpeed15MassFlow3, txtSpeed15MassFlow4, txtSpeed15MassFlow5, txtSpeed15MassFlow6, txtSpeed15MassFlow7,
                    txtSpeed15MassFlow8, txtSpeed15MassFlow9, txtSpeed15MassFlow10, txtSpeed15MassFlow11, txtSpeed15MassFlow12, txtSpeed15MassFlow13, txtSpeed15MassFlow14, txtSpeed15MassFlow15 });
            #endregion

            // Result and selection containers start empty rather than null, so code that
            // enumerates them before any results arrive finds nothing to process.
            _tffSystems = new List<DataReference>();
            _resultsNames = new Dictionary<DataReference, Dictionary<DataReference, string>>();
            _speeds = new List<int>();
            _nflows = new List<int>();

            // Initialize NFlows lists
            for (int i = 0; i < 15; i++)
            {
                // One zero per speedline for both the flow count and the speed, giving 15 entries
                // that match the control lists.
                _nflows.Add(0);
                _speeds.Add(0);
            }
            // Clears the caption of the error group box. ReportError writes to the box it is given
            // as a parameter, not to this field.
            errorBox.Text = "";
        }
        #endregion GUIInitialization

        #region GUIEvents
        # region General Form Events
        /// <summary>
        /// Handler for the form's closed event; it only writes a log line.
        /// </summary>
        public void onFormClosed(object sender, FormClosedEventArgs e)
        {
            Core.Utilities.Logger.Msg("SetupForm closed.");
        }
        #endregion General Form Events



        #region Error Validation Events
        /// <summary>
        /// Highlights the text control that causes an error when a new value is entered.  Text is sent to the errorBox that updates the User.
        /// </summary>
        /// <param name="errorBox">object reference of RichTextBox that displays the error</param>
        /// <param name="errorMsg">the error message</param>
        /// <param name="ctrl">the control that has the error</param>
        public void ReportError(RichTextBox errorBox, string errorMsg, Control ctrl)
        {
            // The parameter named errorBox hides the form's GroupBox field of the same name, so
            // the message goes to whichever RichTextBox the caller passes. Each call replaces any
            // earlier message instead of appending to it.
            errorBox.Text = errorMsg;
            // The pink tint stays until other code resets it; the OK handler resets mass-flow and
            // flow-range boxes to white after a successful pass.
            ctrl.BackColor = System.Drawing.Color.Pink;
        }



        /// <summary>
        /// Clicked Event for OK button. Activates validation and writes information to DataModel.AnalysisSetups.FlareControl.InputParameters.
        /// </summary>
        public void btnOK_Click(object sender, EventArgs e)
        {
            // Runs the whole OK sequence: validate, hide, write active speedlines' mass flows,
            // write form-level settings, reset colours, add results, refresh graphs and optionally
            // display results.
            Core.Utilities.Logger.Msg("btnOK Click.");
            // Moving focus to the button makes the previously focused text box lose focus. Any
            // Leave or Validating handlers on that box therefore run before validateAllFields
            // reads the fields.
            btnOK.Focus();

            // determine whether there are errors
            string temp;
            // The count and message returned by validateAllFields are not used here; only its
            // boolean result decides whether to continue.
            int count;
            // A true result means at least one field failed, and the handler returns with the form
            // still visible and nothing written to the data model.
            bool areErrors = validateAllFields(out count, out temp);
            if (areErrors)
            {
                return;
            }

            // hide user interface
            Hide();

            // Only the mass-flow writing is inside this try. Failures in the later unit, count or
            // result steps are not caught here.
            try
            {
                // write for each speedline the lists of mass flows to is stored as result arrays in DataModel.AnalysisSetups.FlareControl.InputParamters.Results
                Core.Utilities.Logger.Msg("Speedlines: ");
                // After the flagged constructor this count is 15, the number of speedline slots,
                // not the number of active speedlines.
                Core.Utilities.Logger.Msg("     Count = " + _speedlines.Count);

                // casts the arrays of massflows so that we can write them to the DM
                List<int> massflowsCount = new List<int>();
                foreach (List<TextBox> speedline in _massflows)
                {
                    massflowsCount.Add(speedline.Count);
                }

                // massflow arrays are stored as member data in the DataModel only for those speedlines that are active
                string[] nums;
                // Loops over all 15 slots by index so that i matches both _speedlineActive and the
                // zero-based suffix of the parameter names.
                for (int i = 0; i < _speedlines.Count; i++)
                {
                    Core.Utilities.Logger.Msg("Speedline " + i + " = " + _speedlineActive[i]);
                    // Inactive speedlines are skipped entirely, so their "Number of Massflows i"
                    // and "Massflows i" parameters keep whatever values they held before.
                    if (_speedlineActive[i])
                    {
                        // get number of massflows and conver to string
                        int num = getMassFlowList(i).Length;
                        // The parameter takes a string array, so the count is wrapped in a
                        // one-element array.
                        nums = new string[1];
                        nums[0] = num.ToString();
                        // Parameter names use the zero-based index: the first speedline writes
                        // "Number of Massflows 0". For example, a list of {1.2, 1.5} for speedline
                        // index 2 writes {"2"} here.
                        Analysis_Setups.FlareControl.InputParameters.Parameters["Number of Massflows " + i].Value = nums;

                        // get the list of massflows and convert to array of strings
                        double[] massFlows = getMassFlowList(i);
                        // Each double becomes one string. Continuing the example, {1.2, 1.5}
                        // becomes {"1.2", "1.5"} under "Massflows 2".
                        nums = new string[massFlows.Length];
                        for (int j = 0; j < massFlows.Length; j++)
                        {
                            // double.ToString() without arguments uses the current culture, so the
                            // decimal separator in the stored text follows the machine's regional
                            // settings.
                            nums[j] = massFlows[j].ToString();
                        }
                        Analysis_Setups.FlareControl.InputParameters.Parameters["Massflows " + i].Value = nums;
                        // This logs the number of strings written, which matches the count
                        // stored under "Number of Massflows i".
                        Core.Utilities.Logger.Msg(nums.Length + " massflows written.");
                    }
                }
            }
            catch (Exception btnEx)
            {
                // A failure while writing mass flows is logged with the full exception text,
                // reported to the user and closes the form. The method then returns, so the unit,
                // count and result steps below do not run.
                Core.Utilities.Logger.Msg("Writing GUI Massflows Failed!" + btnEx.ToString());
                // The form is already hidden at this point, so the message box is the only visible
                // sign of the failure before Close ends the form.
                MessageBox.Show("Writing of GUI inputs failed!");
                Close();
                return;
            }

            // write max speedlines value (String)
            if (!String.IsNullOrEmpty(txtNSpeeds.Text))
            {
                // The speedline count is copied as raw text, not as a parsed number. An empty box
                // leaves the previously stored value unchanged.
                Analysis_Setups.FlareControl.InputParameters.Parameters["Number of Speedlines"].Value = txtNSpeeds.Text;
            }

            // write metric flag (String)
            string[] strUnits = new string[1];
            // The unit string follows the SI radio button. If btnSI is not checked, the imperial
            // unit is written even when btnImperial is not checked either.
            if (btnSI.Checked)
            {
                // The unit is wrapped in a one-element array, matching the shape of the other
                // array-valued parameters.
                strUnits[0] = "kg/s";
            }
            else
            {
                strUnits[0] = "lb/s";
            }
            // Always written, whichever speedlines are active, so the stored unit reflects the
            // radio buttons at the moment OK passed validation.
            Analysis_Setups.FlareControl.InputParameters.Parameters["Mass Flow Units"].Value = strUnits;

            // out of braces because it is not an array
            Analysis_Setups.FlareControl.InputParameters.Parameters["Maximum Massflow Iterations"].Value = btnMaximize.Checked.ToString();

            // Clears any pink error tint left by ReportError on all 225 mass-flow boxes, including
            // those of inactive speedlines.
            foreach (List<TextBox> speedline in _massflows)
            {
                foreach (TextBox text in speedline)
                {
                    // White is set directly instead of restoring each box's earlier colour, so any
                    // other background colour on these boxes is also replaced.
                    text.BackColor = Color.White;
                }
            }
            // Slot 8 and slot 9 of each speedline list are the min and max flow-range text boxes,
            // per the layout built in the constructor.
            foreach (List<Control> speedline in _speedlines)
            {
                speedline[8].BackColor = Color.White;    // min flow range
                speedline[9].BackColor = Color.White;    // max flow range
            }

            // Runs after the parameters are written, so any results it adds see the values stored
            // above.
            addAnalysisResults();

            // Update graph panels on Map tab and graph panel on max graph window. 
            if (!graphPanel.DataUpdated) graphPanel.assignData();
            // If the graph panel's data is not marked as updated, assignData runs first so that
            // the line refresh below works on current data. Lines on the Map tab panel are then
            // refreshed and recoloured only when results are available.
            if (AnyResultsAvailable)
            {
                // graphPanel is indexed from 0 to Count-1, and each indexed element is refreshed
                // and then has its points coloured, in that order.
                for (int j = 0; j < graphPanel.Count; j++)
                {
                    // Redraws the element's lines before colouring, so the colours apply to the
                    // newly drawn points.
                    graphPanel[j].RefreshLines();

                    // Colours the data points of the element just refreshed.
                    Util.TFMap.colorDataPoints(graphPanel[j]);
                }
            }
            // The maximized-graph panel is enumerated and refreshed without the results check that
            // guards the Map tab panel.
            foreach (GraphPanel gP in graphPanelMax)
            {
                // Same refresh-then-colour order as for the Map tab panel above.
                gP.RefreshLines();

                // Colours each maximized panel's data points after its refresh.
                Util.TFMap.colorDataPoints(gP);
            }

            // Only when _showResults is set does the handler rebuild the graphs and show the
            // results; otherwise the form stays hidden with the data written.
            if (_showResults)
            {
                // Updates the graphs before the results are displayed.
                graphPanel.UpdateGraphs();
                // Called after the graphs are updated.
                displayResults();
            }
        }
        #endregion Error Validation Events

        #region Go To Events
        //Clicked Event for "Go To" Buttons for Gathering Information
        private void btnNVals_Click(object sender, EventArgs e)
        {
            // Restores the OK button's colour before the speedline count is processed.
            btnOK.BackColor = Color.White;
            // updateNSpeeds sits inside the try so that any exception it throws skips the tab
            // change below and shows a message instead.
            try
            {
                updateNSpeeds();
                // Reached only if updateNSpeeds returned normally, so the Speedlines tab opens
                // only after the count was applied without an exception.
                MainTabControl.SelectedTab = Speedlines;
            }
            catch (Exception)
            {
                // Every exception from updateNSpeeds produces this same message, whatever its
                // actual cause.
                displayErrorMessage("The number of speedlines should be less than 15!");
            }
        }
        //Clicked Event for "Go To" Buttons for Map Viewing ...
        private void btnMap_Click(object sender, EventArgs e)
        {
            // Restores the OK button's colour, as the other navigation handler does, before
            // switching tabs.
            btnOK.BackColor = Color.White;
            // Switches straight to the Map tab without validating or writing any inputs.
            MainTabControl.SelectedTab = Map;
        }

        #endregion Go To Events

        #endregion GUIEvents
    }
}
