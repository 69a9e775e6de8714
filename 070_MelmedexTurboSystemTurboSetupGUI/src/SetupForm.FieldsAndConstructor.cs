/*
 * Builds the turbomachinery setup window and prepares all of its state before the form is shown.
 * The constructor first reads stored settings for this component while holding a read lock on its
 * data container. It then gathers the designer's per-speedline controls into two index-addressed
 * tables, 15 rows of 11 controls and 15 rows of 15 flow boxes. Widgets are registered with the
 * form, each given a control plus the context, the workbench operations and a key string. Event
 * handlers are attached, both charts are cleared, and the speedline display is refreshed last,
 * once every widget and handler exists.
 */
using System.Collections.Generic;
using static Melmedex.VistaTF.DataModel.Data.Setup;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.VistaCommonTools;
using static Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes;
using static Melmedex.TurboSystem.VistaCommonTools.TurboSetupTypes;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes;
using Melmedex.TurboSystem.VistaGuiTools;
using System.Windows.Forms;
using Bussiness = Melmedex.VistaTF.DataModel.Data.Setup;

namespace Melmedex.TurboSystem.TurboSetupGUI
{
    /// <summary>
    ///     Turbomachinery Setup GUI (Graphical User Interface) Form
    /// </summary>
    public partial class SetupForm : baseForm
    {
        // The wb operations for this component
        private readonly IWorkbenchOperations _wbOperations;

        /// <summary>
        /// Project context used for locking and for reading component properties; set once in the
        /// constructor.
        /// </summary>
        private readonly IFullContext _context;

        /// <summary>
        /// Result of BetaOptionsEnabled for the supplied context, computed once in the constructor
        /// and not refreshed while the form is open.
        /// </summary>
        private readonly bool _beta;

        /// <summary>
        /// List of DataReference entries; the constructor starts it empty.
        /// </summary>
        private List<DataReference> _tffSystems;

        private DataReference _maxIterParam;

        /// <summary>
        /// Two-level map from a DataReference to a map of DataReference to display string; the
        /// constructor starts it empty so lookups need no null check.
        /// </summary>
        private Dictionary<DataReference, Dictionary<DataReference, string>> _resultsNames;

        /// <summary>
        /// Default X chart field.
        /// </summary>
        private string _xFieldDefault;

        /// <summary>
        /// Default Y chart field.
        /// </summary>
        private string _yFieldDefault;


        /// <summary>
        /// The constructor sets this to null, so code that reads it must handle the case where
        /// nothing has been assigned yet.
        /// </summary>
        private DataReference _baseDutyPoint;
        /// <summary>
        /// Nested list of DataReference entries, one inner list per group; it starts with no
        /// groups.
        /// </summary>
        private List<List<DataReference>> _operatingPts;
        /// <summary>
        /// Per-DataReference results stored as nested lists of quantity maps, giving two list
        /// levels under each key; it starts empty.
        /// </summary>
        private Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>> _results;
        /// <summary>
        /// Quantities keyed first by one DataReference and then by another; the constructor starts
        /// it empty.
        /// </summary>
        private Dictionary<DataReference, Dictionary<DataReference, Quantity>> _baseDutyResults;

        /// <summary>
        /// The maximum number of speedlines.
        /// </summary>
        private int _maxSpeedlines;

        /// <summary>
        /// The speedline object display array.
        /// </summary>
        private List<List<Control>> _speedlines;

        /// <summary>
        /// The maximum number of mass flow rates that can be displayed for each speedline.
        /// </summary>
        private int _maxFlowrates;

        /// <summary>
        /// Flow-rate text boxes as a table with one row per speedline and one box per flow rate: 15
        /// rows of 15 boxes. The row index matches the row index in _speedlines.
        /// </summary>
        private List<List<TextBox>> _massflows;

        /// <summary>
        /// Integer list that the constructor starts empty.
        /// </summary>
        private List<int> _speeds;

        /// <summary>
        /// Integer list that the constructor starts empty.
        /// </summary>
        private List<int> _nflows;

        /// <summary>
        /// One flag per entry; the constructor starts it empty.
        /// </summary>
        private List<bool> _speedlineActive;

        /// <summary>
        /// Starts true in the constructor.
        /// </summary>
        private bool _enableCheckedChanged;

        /// <summary>
        /// Starts false in the constructor.
        /// </summary>
        private bool _maxGraph;

        /// <summary>
        /// Starts true in the constructor.
        /// </summary>
        private bool _changeField;

        /// <summary>
        /// Starts true in the constructor.
        /// </summary>
        private bool _showResults;

        /// <summary>
        /// Chart field name loaded from the "XField" project property. _xFieldDefault holds a
        /// separate fixed value.
        /// </summary>
        private string _xField;

        /// <summary>
        /// Chart field name loaded from the "YField" project property, kept separate from
        /// _yFieldDefault.
        /// </summary>
        private string _yField;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="wbOperations"> The wb operations for this component </param>
        public SetupForm(IWorkbenchOperations wbOperations,IFullContext context)
        {
            // Must run before anything else, because every control named below is created here;
            // touching one earlier would hit a null reference.
            InitializeComponent();

            _wbOperations = wbOperations;
            // Reading Handle makes WinForms create the native window if it does not exist yet, so
            // the workbench receives a real handle even before the form is shown.
            _wbOperations.SetWindowHandle(Handle);

            _context = context;

            // Evaluated once, before the locked block, so later code reads the stored flag and
            // does not query again.
            _beta = wbOperations.BetaOptionsEnabled(context);

            // All property reads for this component happen inside one read lock on its container.
            // The using block releases the lock at its end, even if one of the casts below throws.
            using (context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                // Each value is cast straight to its expected type. A stored value of another type
                // throws InvalidCastException, and a null stored for a bool or int throws when
                // unboxed.
                Text = (string)_context.Project.GetProperty(_wbOperations.GetDataReference(), "TurboSetupTitle");
                // The SI and imperial buttons are set from two separate properties, so the stored
                // data decides whether exactly one of them is checked.
                btnSI.Checked = (bool)_context.Project.GetProperty(_wbOperations.GetDataReference(), "SIunits");
                btnImperial.Checked = (bool)_context.Project.GetProperty(_wbOperations.GetDataReference(), "ImperialUnits");
                // These two limits are later passed as strings to the speedline count and the
                // per-speedline flow count inputs. The number of control rows is fixed at 15 by
                // the tables below, whatever these values are.
                _maxSpeedlines = (int)_context.Project.GetProperty(_wbOperations.GetDataReference(), "MaxSpeedlines");
                _maxFlowrates = (int)_context.Project.GetProperty(_wbOperations.GetDataReference(), "MaxFlowrates");
                // Stored chart field names; the fixed defaults assigned after the lock are kept in
                // separate fields, so these values are not overwritten.
                _xField = (string)_context.Project.GetProperty(_wbOperations.GetDataReference(), "XField");
                _yField = (string)_context.Project.GetProperty(_wbOperations.GetDataReference(), "YField");
                // Last read inside the lock; after this point the constructor reads no more
                // project properties.
                includeOutOfDate.Checked = (bool)_context.Project.GetProperty(_wbOperations.GetDataReference(), "IncludeOutOfDate");
            }

            // Fixed fallback chart fields, set outside the lock because they do not come from the
            // project.
            _xFieldDefault = "Mass Flow";
            _yFieldDefault = "P0 Ratio (t-t)";

            // Collections are created empty here, so handlers that fire later can add to them
            // without null checks.
            _tffSystems = new List<DataReference>();
            _resultsNames = new Dictionary<DataReference, Dictionary<DataReference, string>>();

            // No base duty point is known yet; it stays null until some other code assigns it.
            _baseDutyPoint = null;
            _operatingPts = new List<List<DataReference>>();
            _results = new Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>>();
            _baseDutyResults = new Dictionary<DataReference, Dictionary<DataReference, Quantity>>();



            // Initial values of the form's four flags, set before any handler is attached, so a
            // handler that runs later sees these states first.
            _enableCheckedChanged = true;

            _maxGraph = false;

            _changeField = true;

            _showResults = true;

            // Per-speedline lists start empty even though 15 control rows exist below; any code
            // filling them decides how many entries they hold.
            _speeds = new List<int>();

            _nflows = new List<int>();

            _speedlineActive = new List<bool>();

            // Every row must keep its 11 controls in the same order, because later code reaches
            // them by position and casts them: 0 and 4 and 10 to GroupBox, 1, 2, 5 and 7 to
            // TextBox, 3, 6 and 8 to Label, and 9 to Button. Reordering a row breaks those casts
            // at runtime.
            _speedlines = new List<List<Control>>()
            {
                new List<Control>
                {
                    // Position 0 of row 1; the row number in each control name equals its list
                    // index plus one.
                    speedlineBox1,
                    txtSpeed1,
                    txtNFlow1,
                    lblMassflowTitle1,
                    RangeBox1,
                    txtMaxFlow1,
                    lblMaxFlowUnits1,
                    txtMinFlow1,
                    lblMinFlowUnits1,
                    btnUpdateMassFlows1,
                    flowBox1
                },
                new List<Control>
                {
                    speedlineBox2,
                    txtSpeed2,
                    txtNFlow2,
                    lblMassflowTitle2,
                    RangeBox2,
                    txtMaxFlow2,
                    lblMaxFlowUnits2,
                    txtMinFlow2,
                    lblMinFlowUnits2,
                    btnUpdateMassFlows2,
                    flowBox2
                },
                new List<Control>
                {
                    speedlineBox3,
                    txtSpeed3,
                    txtNFlow3,
                    lblMassflowTitle3,
                    RangeBox3,
                    txtMaxFlow3,
                    lblMaxFlowUnits3,
                    txtMinFlow3,
                    lblMinFlowUnits3,
                    btnUpdateMassFlows3,
                    flowBox3
                },
                new List<Control>
                {
                    speedlineBox4,
                    txtSpeed4,
                    txtNFlow4,
                    lblMassflowTitle4,
                    RangeBox4,
                    txtMaxFlow4,
                    lblMaxFlowUnits4,
                    txtMinFlow4,
                    lblMinFlowUnits4,
                    btnUpdateMassFlows4,
                    flowBox4
                },
                new List<Control>
                {
                    speedlineBox5,
                    txtSpeed5,
                    txtNFlow5,
                    lblMassflowTitle5,
                    RangeBox5,
                    txtMaxFlow5,
                    lblMaxFlowUnits5,
                    txtMinFlow5,
                    lblMinFlowUnits5,
                    btnUpdateMassFlows5,
                    flowBox5
                },
                new List<Control>
                {
                    speedlineBox6,
                    txtSpeed6,
                    txtNFlow6,
                    lblMassflowTitle6,
                    RangeBox6,
                    txtMaxFlow6,
                    lblMaxFlowUnits6,
                    txtMinFlow6,
                    lblMinFlowUnits6,
                    btnUpdateMassFlows6,
                    flowBox6
                },
                new List<Control>
                {
                    speedlineBox7,
                    txtSpeed7,
                    txtNFlow7,
                    lblMassflowTitle7,
                    RangeBox7,
                    txtMaxFlow7,
                    lblMaxFlowUnits7,
                    txtMinFlow7,
                    lblMinFlowUnits7,
                    btnUpdateMassFlows7,
                    flowBox7
                },
                new List<Control>
                {
                    speedlineBox8,
                    txtSpeed8,
                    txtNFlow8,
                    lblMassflowTitle8,
                    RangeBox8,
                    txtMaxFlow8,
                    lblMaxFlowUnits8,
                    txtMinFlow8,
                    lblMinFlowUnits8,
                    btnUpdateMassFlows8,
                    flowBox8
                },
                new List<Control>
                {
                    speedlineBox9,
                    txtSpeed9,
                    txtNFlow9,
                    lblMassflowTitle9,
                    RangeBox9,
                    txtMaxFlow9,
                    lblMaxFlowUnits9,
                    txtMinFlow9,
                    lblMinFlowUnits9,
                    btnUpdateMassFlows9,
                    flowBox9
                },
                new List<Control>
                {
                    speedlineBox10,
                    txtSpeed10,
                    txtNFlow10,
                    lblMassflowTitle10,
                    RangeBox10,
                    txtMaxFlow10,
                    lblMaxFlowUnits10,
                    txtMinFlow10,
                    lblMinFlowUnits10,
                    btnUpdateMassFlows10,
                    flowBox10
                },
                new List<Control>
                {
                    speedlineBox11,
                    txtSpeed11,
                    txtNFlow11,
                    lblMassflowTitle11,
                    RangeBox11,
                    txtMaxFlow11,
                    lblMaxFlowUnits11,
                    txtMinFlow11,
                    lblMinFlowUnits11,
                    btnUpdateMassFlows11,
                    flowBox11
                },
                new List<Control>
                {
                    speedlineBox12,
                    txtSpeed12,
                    txtNFlow12,
                    lblMassflowTitle12,
                    RangeBox12,
                    txtMaxFlow12,
                    lblMaxFlowUnits12,
                    txtMinFlow12,
                    lblMinFlowUnits12,
                    btnUpdateMassFlows12,
                    flowBox12
                },
                new List<Control>
                {
                    speedlineBox13,
                    txtSpeed13,
                    txtNFlow13,
                    lblMassflowTitle13,
                    RangeBox13,
                    txtMaxFlow13,
                    lblMaxFlowUnits13,
                    txtMinFlow13,
                    lblMinFlowUnits13,
                    btnUpdateMassFlows13,
                    flowBox13
                },
                new List<Control>
                {
                    speedlineBox14,
                    txtSpeed14,
                    txtNFlow14,
                    lblMassflowTitle14,
                    RangeBox14,
                    txtMaxFlow14,
                    lblMaxFlowUnits14,
                    txtMinFlow14,
                    lblMinFlowUnits14,
                    btnUpdateMassFlows14,
                    flowBox14
                },
                new List<Control>
                {
                    speedlineBox15,
                    txtSpeed15,
                    txtNFlow15,
                    lblMassflowTitle15,
                    RangeBox15,
                    txtMaxFlow15,
                    lblMaxFlowUnits15,
                    txtMinFlow15,
                    lblMinFlowUnits15,
                    btnUpdateMassFlows15,
                    flowBox15
                }
            };

            // Row n holds the 15 flow boxes of speedline n+1 in ascending order, so
            // _massflows[i][j] is the box named txtSpeed{i+1}MassFlow{j+1}.
            _massflows = new List<List<TextBox>>()
            {
                new List<TextBox>
                {
                    // Index [0][0]; the loops below build the widget key "Speed1MassFlow1" from
                    // this position.
                    txtSpeed1MassFlow1,
                    txtSpeed1MassFlow2,
                    txtSpeed1MassFlow3,
                    txtSpeed1MassFlow4,
                    txtSpeed1MassFlow5,
                    txtSpeed1MassFlow6,
                    txtSpeed1MassFlow7,
                    txtSpeed1MassFlow8,
                    txtSpeed1MassFlow9,
                    txtSpeed1MassFlow10,
                    txtSpeed1MassFlow11,
                    txtSpeed1MassFlow12,
                    txtSpeed1MassFlow13,
                    txtSpeed1MassFlow14,
                    txtSpeed1MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed2MassFlow1,
                    txtSpeed2MassFlow2,
                    txtSpeed2MassFlow3,
                    txtSpeed2MassFlow4,
                    txtSpeed2MassFlow5,
                    txtSpeed2MassFlow6,
                    txtSpeed2MassFlow7,
                    txtSpeed2MassFlow8,
                    txtSpeed2MassFlow9,
                    txtSpeed2MassFlow10,
                    txtSpeed2MassFlow11,
                    txtSpeed2MassFlow12,
                    txtSpeed2MassFlow13,
                    txtSpeed2MassFlow14,
                    txtSpeed2MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed3MassFlow1,
                    txtSpeed3MassFlow2,
                    txtSpeed3MassFlow3,
                    txtSpeed3MassFlow4,
                    txtSpeed3MassFlow5,
                    txtSpeed3MassFlow6,
                    txtSpeed3MassFlow7,
                    txtSpeed3MassFlow8,
                    txtSpeed3MassFlow9,
                    txtSpeed3MassFlow10,
                    txtSpeed3MassFlow11,
                    txtSpeed3MassFlow12,
                    txtSpeed3MassFlow13,
                    txtSpeed3MassFlow14,
                    txtSpeed3MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed4MassFlow1,
                    txtSpeed4MassFlow2,
                    txtSpeed4MassFlow3,
                    txtSpeed4MassFlow4,
                    txtSpeed4MassFlow5,
                    txtSpeed4MassFlow6,
                    txtSpeed4MassFlow7,
                    txtSpeed4MassFlow8,
                    txtSpeed4MassFlow9,
                    txtSpeed4MassFlow10,
                    txtSpeed4MassFlow11,
                    txtSpeed4MassFlow12,
                    txtSpeed4MassFlow13,
                    txtSpeed4MassFlow14,
                    txtSpeed4MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed5MassFlow1,
                    txtSpeed5MassFlow2,
                    txtSpeed5MassFlow3,
                    txtSpeed5MassFlow4,
                    txtSpeed5MassFlow5,
                    txtSpeed5MassFlow6,
                    txtSpeed5MassFlow7,
                    txtSpeed5MassFlow8,
                    txtSpeed5MassFlow9,
                    txtSpeed5MassFlow10,
                    txtSpeed5MassFlow11,
                    txtSpeed5MassFlow12,
                    txtSpeed5MassFlow13,
                    txtSpeed5MassFlow14,
                    txtSpeed5MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed6MassFlow1,
                    txtSpeed6MassFlow2,
                    txtSpeed6MassFlow3,
                    txtSpeed6MassFlow4,
                    txtSpeed6MassFlow5,
                    txtSpeed6MassFlow6,
                    txtSpeed6MassFlow7,
                    txtSpeed6MassFlow8,
                    txtSpeed6MassFlow9,
                    txtSpeed6MassFlow10,
                    txtSpeed6MassFlow11,
                    txtSpeed6MassFlow12,
                    txtSpeed6MassFlow13,
                    txtSpeed6MassFlow14,
                    txtSpeed6MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed7MassFlow1,
                    txtSpeed7MassFlow2,
                    txtSpeed7MassFlow3,
                    txtSpeed7MassFlow4,
                    txtSpeed7MassFlow5,
                    txtSpeed7MassFlow6,
                    txtSpeed7MassFlow7,
                    txtSpeed7MassFlow8,
                    txtSpeed7MassFlow9,
                    txtSpeed7MassFlow10,
                    txtSpeed7MassFlow11,
                    txtSpeed7MassFlow12,
                    txtSpeed7MassFlow13,
                    txtSpeed7MassFlow14,
                    txtSpeed7MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed8MassFlow1,
                    txtSpeed8MassFlow2,
                    txtSpeed8MassFlow3,
                    txtSpeed8MassFlow4,
                    txtSpeed8MassFlow5,
                    txtSpeed8MassFlow6,
                    txtSpeed8MassFlow7,
                    txtSpeed8MassFlow8,
                    txtSpeed8MassFlow9,
                    txtSpeed8MassFlow10,
                    txtSpeed8MassFlow11,
                    txtSpeed8MassFlow12,
                    txtSpeed8MassFlow13,
                    txtSpeed8MassFlow14,
                    txtSpeed8MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed9MassFlow1,
                    txtSpeed9MassFlow2,
                    txtSpeed9MassFlow3,
                    txtSpeed9MassFlow4,
                    txtSpeed9MassFlow5,
                    txtSpeed9MassFlow6,
                    txtSpeed9MassFlow7,
                    txtSpeed9MassFlow8,
                    txtSpeed9MassFlow9,
                    txtSpeed9MassFlow10,
                    txtSpeed9MassFlow11,
                    txtSpeed9MassFlow12,
                    txtSpeed9MassFlow13,
                    txtSpeed9MassFlow14,
                    txtSpeed9MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed10MassFlow1,
                    txtSpeed10MassFlow2,
                    txtSpeed10MassFlow3,
                    txtSpeed10MassFlow4,
                    txtSpeed10MassFlow5,
                    txtSpeed10MassFlow6,
                    txtSpeed10MassFlow7,
                    txtSpeed10MassFlow8,
                    txtSpeed10MassFlow9,
                    txtSpeed10MassFlow10,
                    txtSpeed10MassFlow11,
                    txtSpeed10MassFlow12,
                    txtSpeed10MassFlow13,
                    txtSpeed10MassFlow14,
                    txtSpeed10MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed11MassFlow1,
                    txtSpeed11MassFlow2,
                    txtSpeed11MassFlow3,
                    txtSpeed11MassFlow4,
                    txtSpeed11MassFlow5,
                    txtSpeed11MassFlow6,
                    txtSpeed11MassFlow7,
                    txtSpeed11MassFlow8,
                    txtSpeed11MassFlow9,
                    txtSpeed11MassFlow10,
                    txtSpeed11MassFlow11,
                    txtSpeed11MassFlow12,
                    txtSpeed11MassFlow13,
                    txtSpeed11MassFlow14,
                    txtSpeed11MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed12MassFlow1,
                    txtSpeed12MassFlow2,
                    txtSpeed12MassFlow3,
                    txtSpeed12MassFlow4,
                    txtSpeed12MassFlow5,
                    txtSpeed12MassFlow6,
                    txtSpeed12MassFlow7,
                    txtSpeed12MassFlow8,
                    txtSpeed12MassFlow9,
                    txtSpeed12MassFlow10,
                    txtSpeed12MassFlow11,
                    txtSpeed12MassFlow12,
                    txtSpeed12MassFlow13,
                    txtSpeed12MassFlow14,
                    txtSpeed12MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed13MassFlow1,
                    txtSpeed13MassFlow2,
                    txtSpeed13MassFlow3,
                    txtSpeed13MassFlow4,
                    txtSpeed13MassFlow5,
                    txtSpeed13MassFlow6,
                    txtSpeed13MassFlow7,
                    txtSpeed13MassFlow8,
                    txtSpeed13MassFlow9,
                    txtSpeed13MassFlow10,
                    txtSpeed13MassFlow11,
                    txtSpeed13MassFlow12,
                    txtSpeed13MassFlow13,
                    txtSpeed13MassFlow14,
                    txtSpeed13MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed14MassFlow1,
                    txtSpeed14MassFlow2,
                    txtSpeed14MassFlow3,
                    txtSpeed14MassFlow4,
                    txtSpeed14MassFlow5,
                    txtSpeed14MassFlow6,
                    txtSpeed14MassFlow7,
                    txtSpeed14MassFlow8,
                    txtSpeed14MassFlow9,
                    txtSpeed14MassFlow10,
                    txtSpeed14MassFlow11,
                    txtSpeed14MassFlow12,
                    txtSpeed14MassFlow13,
                    txtSpeed14MassFlow14,
                    txtSpeed14MassFlow15
                },
                new List<TextBox>
                {
                    txtSpeed15MassFlow1,
                    txtSpeed15MassFlow2,
                    txtSpeed15MassFlow3,
                    txtSpeed15MassFlow4,
                    txtSpeed15MassFlow5,
                    txtSpeed15MassFlow6,
                    txtSpeed15MassFlow7,
                    txtSpeed15MassFlow8,
                    txtSpeed15MassFlow9,
                    txtSpeed15MassFlow10,
                    txtSpeed15MassFlow11,
                    txtSpeed15MassFlow12,
                    txtSpeed15MassFlow13,
                    txtSpeed15MassFlow14,
                    txtSpeed15MassFlow15
                }
            };

            // Add the widgets to the form
            AddWidgetToForm(new RegionWidget(mainBox));
            // Region widgets wrap container controls only; each one receives just the control,
            // with no context or key.
            AddWidgetToForm(new RegionWidget(errorBox));
            AddWidgetToForm(new RegionWidget(configBox));
            AddWidgetToForm(new RegionWidget(conditionsBox));
            AddWidgetToForm(new RegionWidget(speedlinesPanel));
            AddWidgetToForm(new RegionWidget(materialsBox));
            AddWidgetToForm(new RegionWidget(unitsBox));

            // A drop-down widget gets its list control, the context, the workbench operations, an
            // enum type and a key string. Here ComponentConfigType is paired with the key
            // "ComponentConfig".
            AddWidgetToForm(new DropDownWidget(componentConfigList, _context, _wbOperations, typeof(ComponentConfigType), "ComponentConfig"));
            AddWidgetToForm(new DropDownWidget(tipConfigList, _context, _wbOperations, typeof(ImpellerType), "TipConfig"));
            AddWidgetToForm(new CheckBoxWidget(chkTipClear, _context, _wbOperations, "UseTipClearance"));
            AddWidgetToForm(new DropDownWidget(rotationalDirectionList, _context, _wbOperations, typeof(RotationType), "RotationalDirection"));
            // Integer input with a display name, its text box, a key and two string arguments,
            // here "50000" and null. The same ToolTip is shared by every input widget.
            AddWidgetToForm(new IntInputWidget("Target passage node count", txtMeshNodeCount, _context, _wbOperations, "MeshNodeCount",
                this, true, "50000", null, toolTip1));

            AddWidgetToForm(new RegionWidget(InletConditionsBox));
            // Quantity inputs take the SI unit first and the imperial unit second, then one format
            // string for each system. Here kelvin and "{0:0.#}" are used in SI, Fahrenheit and
            // "{0:0.#}" in imperial.
            AddWidgetToForm(new QtyInputWidget("Inlet stagnation temperature", txtStagTemp, _context, _wbOperations, "StagTemp", "K", "F",
                "{0:0.#}", "{0:0.#}", this, true, null, null, toolTip1));
            // Char plus string in C# is string concatenation, so '°' + "F" yields the label text
            // "°F", not a number.
            AddWidgetToForm(new UnitsWidget(lblStagTempUnits, "K", '°' + "F"));
            // The imperial format keeps two optional decimals. For example, 14.6959 psi with
            // "{0:0.##}" rounds to 14.70 and drops the trailing zero, giving "14.7".
            AddWidgetToForm(new QtyInputWidget("Inlet stagnation pressure", txtStagPressure, _context, _wbOperations, "StagPressure", "Pa", "psi",
                "{0:0.#}", "{0:0.##}", this, true, null, null, toolTip1));
            AddWidgetToForm(new UnitsWidget(lblStagPressureUnits, "Pa", "psi"));
            // Both unit slots are "degree", so this value reads the same in either unit system.
            AddWidgetToForm(new QtyInputWidget("Meanline inlet angle", txtAlpha3, _context, _wbOperations, "Alpha3", "degree", "degree", "{0:0.#}",
                "{0:0.#}", this, true, null, null, toolTip1));
            // Drop-down filled from PreswirlType and tied to the key "Preswirl".
            AddWidgetToForm(new DropDownWidget(preswirlList, _context, _wbOperations, typeof(PreswirlType), "Preswirl"));
            AddWidgetToForm(new RegionWidget(dutyBox));
            // The "{0:0}" format shows whole numbers only; for example, 2999.6 is displayed as
            // "3000". The extra string holds a value with its unit in brackets.
            AddWidgetToForm(new QtyInputWidget("Rotational speed", txtOmega, _context, _wbOperations, "Omega", "rev min^-1", "rev min^-1", "{0:0}",
                "{0:0}", this, true, "0.0 [rev min^-1]", null, toolTip1));
            // The four-decimal format shows, for example, 0.12345 as "0.1235", and 2.5 as "2.5"
            // because trailing # digits are dropped.
            AddWidgetToForm(new QtyInputWidget("Mass flow rate", txtMassFlow, _context, _wbOperations, "MassFlow", "kg s^-1", "lb s^-1",
                "{0:0.####}", "{0:0.####}", this, true, "0.0 [kg s^-1]", null, toolTip1));
            // Units labels take plain display text for each system, not the unit codes passed to
            // the quantity inputs.
            AddWidgetToForm(new UnitsWidget(lblMassFlowUnits, "kg/s", "lb/s"));

            // The speedline count is the only integer input here created with false in the boolean
            // slot. Its second string is the stored maximum, so a MaxSpeedlines of 10 passes "10".
            AddWidgetToForm(new IntInputWidget("Speedlines count", txtNSpeeds, _context, _wbOperations, "NSpeeds", this, false, "0", _maxSpeedlines.ToString(), toolTip1));

            // Loops over every control row, so all 15 speedlines get widgets whether or not they
            // are in use. Keys are 1-based, so row 0 uses "Omega1", "NFlow1", "MaxFlow1" and
            // "MinFlow1".
            for (var speedline = 0; speedline < _speedlines.Count; speedline++)
            {
                // The casts rely on the slot order set when _speedlines was built; position 0 must
                // be a GroupBox.
                AddWidgetToForm(new RegionWidget((GroupBox)_speedlines[speedline][0]));
                // The display name uses the same 1-based number; for row 2 it reads "Speedline 3:
                // Rotational speed %" with key "Omega3".
                AddWidgetToForm(new IntInputWidget("Speedline " + (speedline + 1) + ": Rotational speed %", (TextBox)_speedlines[speedline][1], _context, _wbOperations, "Omega" + (speedline + 1), this, true, "1", null, toolTip1));
                // Each speedline's flow count is paired with "0" and the stored MaxFlowrates,
                // converted to text.
                AddWidgetToForm(new IntInputWidget("Speedline " + (speedline + 1) + ": Number of flow rates", (TextBox)_speedlines[speedline][2], _context, _wbOperations, "NFlow" + (speedline + 1), this, true, "0", _maxFlowrates.ToString(), toolTip1));
                AddWidgetToForm(new UnitsWidget((Label)_speedlines[speedline][3], "Mass Flow (kg/s)", "Mass Flow (lb/s)"));
                // Slot 4 is the group box around the maximum and minimum flow inputs.
                AddWidgetToForm(new RegionWidget((GroupBox)_speedlines[speedline][4]));
                // Maximum and minimum flows use the same units and formats as the duty mass flow,
                // so all flows look alike.
                AddWidgetToForm(new QtyInputWidget("Speedline " + (speedline + 1) + ": Maximum flow rate", (TextBox)_speedlines[speedline][5], _context, _wbOperations, "MaxFlow" + (speedline + 1), "kg s^-1", "lb s^-1",
                    "{0:0.####}", "{0:0.####}", this, true, "0.0 [kg s^-1]", null, toolTip1));
                AddWidgetToForm(new UnitsWidget((Label)_speedlines[speedline][6], "kg/s", "lb/s"));
                AddWidgetToForm(new QtyInputWidget("Speedline " + (speedline + 1) + ": Minimum flow rate", (TextBox)_speedlines[speedline][7], _context, _wbOperations, "MinFlow" + (speedline + 1), "kg s^-1", "lb s^-1",
                    "{0:0.####}", "{0:0.####}", this, true, "0.0 [kg s^-1]", null, toolTip1));
                AddWidgetToForm(new UnitsWidget((Label)_speedlines[speedline][8], "kg/s", "lb/s"));
                // Slot 9, the update button, is skipped here and gets its click handler in the
                // event loop below; slot 10 is the group box of the flow boxes.
                AddWidgetToForm(new RegionWidget((GroupBox)_speedlines[speedline][10]));
                // Covers every box in the row, so 15 × 15 = 225 flow inputs are registered in
                // total.
                for (var massflow = 0; massflow < _massflows[speedline].Count; massflow++)
                {
                    // The display name and the key both come from the loop positions; for
                    // speedline index 1 and flow index 3 they are "Speedline 2: Flow rate 4" and
                    // "Speed2MassFlow4".
                    var inputName = "Speedline " + (speedline + 1) + ": Flow rate " + (massflow + 1);
                    // The key matches the designer name without its "txt" prefix, which keeps each
                    // key unique across the whole grid.
                    var uniqueId = "Speed" + (speedline + 1) + "MassFlow" + (massflow + 1);

                    // Each flow box is registered with the same units, formats and value-with-unit
                    // string as the duty mass flow.
                    AddWidgetToForm(new QtyInputWidget(inputName, _massflows[speedline][massflow], _context, _wbOperations, uniqueId, "kg s^-1", "lb s^-1",
                        "{0:0.####}", "{0:0.####}", this, true, "0.0 [kg s^-1]", null, toolTip1));
                }
            }

            // Material and gas model selectors, each a drop-down tied to an enum-like type and its
            // own key.
            AddWidgetToForm(new RegionWidget(gasPropsBox));
            AddWidgetToForm(new DropDownWidget(materialOptList, _context, _wbOperations, typeof(MaterialPropsType), "MaterialPropsOption"));
            AddWidgetToForm(new DropDownWidget(materialList, _context, _wbOperations, typeof(MaterialNamesList), "MaterialNameSelection"));
            AddWidgetToForm(new DropDownWidget(gasPropsList, _context, _wbOperations, typeof(GasModelType), "GasModel"));

            // User-defined gas constants: viscosity and gas constant carry units, gamma is a plain
            // float.
            AddWidgetToForm(new RegionWidget(userPropertiesBox));
            // Scientific format with up to three decimals and a signed exponent of at least two
            // digits; 0.000018 displays as "1.8e-05".
            AddWidgetToForm(new QtyInputWidget("Dynamic viscosity", txtMuUser, _context, _wbOperations, "MuUser", "Pa s", "lb ft^-1 s^-1",
                "{0:0.###e+00}", "{0:0.###e+00}", this, true, "0.0 [Pa s]", null, toolTip1));
            AddWidgetToForm(new UnitsWidget(lblMuUserUnits, "Pa s", "lb/ft s"));
            // The imperial gas constant keeps five decimals against three in SI, because the same
            // quantity gives a much smaller number in BTU per pound per degree.
            AddWidgetToForm(new QtyInputWidget("Gas constant", txtRUser, _context, _wbOperations, "RUser", "J kg^-1 K^-1", "BTU lb^-1 F^-1",
                "{0:0.###}", "{0:0.#####}", this, true, "0.0 [J kg^-1 K^-1]", null, toolTip1));
            AddWidgetToForm(new UnitsWidget(lblRUserUnits, "J/kg K", "BTU/lb F"));
            // Float inputs take a single format and no units, so their text does not change when
            // the unit system is switched.
            AddWidgetToForm(new FloatInputWidget("Gamma", txtGammaUser, _context, _wbOperations, "GammaUser", "{0:0.##}", this, true, "0.0",
                null, toolTip1));

            // Critical-point values for the real gas option, each paired with a units label.
            AddWidgetToForm(new RegionWidget(RealPropsBox));
            AddWidgetToForm(new QtyInputWidget("Critical pressure", txtCriticalPressure, _context, _wbOperations, "CriticalPressure", "Pa", "psi",
                "{0:0.###}", "{0:0.###}", this, true, "0.0 [Pa]", null, toolTip1));
            AddWidgetToForm(new UnitsWidget(lblCriticalPressureUnits, "Pa", "psi"));
            // Fahrenheit display for the imperial side again uses char and string concatenation to
            // form "°F".
            AddWidgetToForm(new QtyInputWidget("Critical temperature", txtCriticalTemp, _context, _wbOperations, "CriticalTemp", "K", "F",
                "{0:0.###}", "{0:0.###}", this, true, "0.0 [K]", null, toolTip1));
            AddWidgetToForm(new UnitsWidget(lblCriticalTempUnits, "K", '°' + "F"));
            // Six optional decimals keep small specific volumes visible; 0.003106 displays as
            // "0.003106".
            AddWidgetToForm(new QtyInputWidget("Critical specific volume", txtCriticalVol, _context, _wbOperations, "CriticalVol", "m^3 kg^-1", "ft^3 lb^-1",
                "{0:0.######}", "{0:0.######}", this, true, "0.0 [m^3 kg^-1]", null, toolTip1));
            // Concatenation gives "m³/kg" and "ft³/lbm".
            AddWidgetToForm(new UnitsWidget(lblCriticalVolUnits, "m" + '³' + "/kg", "ft" + '³' + "/lbm"));
            // The acentric factor passes null in both optional string slots, unlike the other
            // float inputs here, which pass "0.0".
            AddWidgetToForm(new FloatInputWidget("Acentric factor", txtAcentric, _context, _wbOperations, "Acentric", "{0:0.###}", this, true,
                null, null, toolTip1));

            // Cp polynomial block: the temperature bounds are float inputs with three decimals,
            // and the five coefficients A0 to A4 are double inputs.
            AddWidgetToForm(new RegionWidget(CpCoeffsBox));
            AddWidgetToForm(new FloatInputWidget("Cp polynomial: Minimum temperature", txtCp_Amin, _context, _wbOperations, "Cp_Amin", "{0:0.###}", this, true,
                "0.0", null, toolTip1));
            AddWidgetToForm(new FloatInputWidget("Cp polynomial: Maximum temperature", txtCp_Amax, _context, _wbOperations, "Cp_Amax", "{0:0.###}", this, true,
                "0.0", null, toolTip1));
            // Coefficients use a four-decimal scientific format; for example, 1.23456e-7 displays
            // as "1.2346e-07".
            AddWidgetToForm(new DoubleInputWidget("Cp polynomial: Coefficient 0", txtCp_A0, _context, _wbOperations, "Cp_A0", "{0:0.####e+00}", this, true, null, null, toolTip1));
            AddWidgetToForm(new DoubleInputWidget("Cp polynomial: Coefficient 1", txtCp_A1, _context, _wbOperations, "Cp_A1", "{0:0.####e+00}", this, true, null, null, toolTip1));
            AddWidgetToForm(new DoubleInputWidget("Cp polynomial: Coefficient 2", txtCp_A2, _context, _wbOperations, "Cp_A2", "{0:0.####e+00}", this, true, null, null, toolTip1));
            AddWidgetToForm(new DoubleInputWidget("Cp polynomial: Coefficient 3", txtCp_A3, _context, _wbOperations, "Cp_A3", "{0:0.####e+00}", this, true, null, null, toolTip1));
            AddWidgetToForm(new DoubleInputWidget("Cp polynomial: Coefficient 4", txtCp_A4, _context, _wbOperations, "Cp_A4", "{0:0.####e+00}", this, true, null, null, toolTip1));

            // Event handler for form activations
            Activated += SetupForm_Activated;

            // Selection changes for the unit and configuration lists are routed to their own
            // handlers.
            btnSI.CheckedChanged += btnSI_CheckedChanged;
            tipConfigList.SelectedIndexChanged += tipConfigList_SelectedIndexChanged;
            materialOptList.SelectedIndexChanged += materialOptList_SelectedIndexChanged;
            gasPropsList.SelectedIndexChanged += gasPropsList_SelectedIndexChanged;

            // Typing in the speedline count, or leaving that box, triggers the speedline refresh
            // handlers.
            txtNSpeeds.KeyPress += RefreshSpeedlines_KeyPress;
            txtNSpeeds.LostFocus += RefreshSpeedlines_LostFocus;

            // The per-speedline boxes share the same refresh handlers, so editing any speed, flow
            // count or flow box causes the same refresh as editing the count.
            for (var speedline = 0; speedline < _speedlines.Count; speedline++)
            {
                ((TextBox)_speedlines[speedline][1]).KeyPress += RefreshSpeedlines_KeyPress;
                ((TextBox)_speedlines[speedline][1]).LostFocus += RefreshSpeedlines_LostFocus;
                ((TextBox)_speedlines[speedline][2]).KeyPress += RefreshSpeedlines_KeyPress;
                ((TextBox)_speedlines[speedline][2]).LostFocus += RefreshSpeedlines_LostFocus;

                // A C# for loop reuses one variable for every pass, so the lambda must capture
                // this copy. Capturing speedline directly would give all 15 buttons the final
                // value 15.
                var index = speedline;
                ((Button)_speedlines[speedline][9]).Click += (sender, e) => { UpdateMassFlows_Click(sender, e, index); };

                for (var massflow = 0; massflow < _massflows[speedline].Count; massflow++)
                {
                    // All 225 flow boxes share the same two refresh handlers.
                    _massflows[speedline][massflow].KeyPress += RefreshSpeedlines_KeyPress;
                    _massflows[speedline][massflow].LostFocus += RefreshSpeedlines_LostFocus;
                }
            }

            // Handlers for the list of DataReference systems, the X and Y chart field selectors,
            // and the include-out-of-date check box.
            tffSystemsList.SelectedIndexChanged += tffSystemsList_SelectedIndexChanged;
            xCoordList.SelectedIndexChanged += xCoordList_SelectedIndexChanged;
            yCoordList.SelectedIndexChanged += yCoordList_SelectedIndexChanged;
            includeOutOfDate.CheckedChanged += includeOutOfDate_CheckedChanged;

            // mainBox and errorBox share one paint handler; the group boxes listed after them use
            // PaintBorderWhite instead.
            mainBox.Paint += mainBox_Paint;
            errorBox.Paint += mainBox_Paint;
            conditionsBox.Paint += PaintBorderWhite;
            gasPropsBox.Paint += PaintBorderWhite;
            userPropertiesBox.Paint += PaintBorderWhite;
            idealPropertiesBox.Paint += PaintBorderWhite;
            RealPropsBox.Paint += PaintBorderWhite;

            // The normal and maximized chart panels each have their own paint handler.
            graphPanel.Paint += graphPanel_Paint;
            graphPanelMax.Paint += graphPanelMax_Paint;

            // Event handlers for controls
            btnOK.Click += btnOK_Click;
            // btnAddSpeedline and addSpeedline both run addSpeedline_Click, so changes there
            // affect both controls.
            btnAddSpeedline.Click += addSpeedline_Click;
            btnWriteOperPts.Click += btnWriteOperPts_Click;
            btnReadOperPts.Click += btnReadOperPts_Click;
            btnReadResults.Click += btnReadResults_Click;
            btnMaximize.Click += btnMaximize_Click;
            btnSave.Click += btnSave_Click;

            // The mass flow add and delete controls each have their own handler.
            addMassFlow.Click += addMassFlow_Click;
            deleteMassFlow.Click += deleteMassFlow_Click;
            addSpeedline.Click += addSpeedline_Click;
            deleteSpeedline.Click += deleteSpeedline_Click;
            // Three further delete controls reuse deleteSpeedline_Click, so it is reached from
            // four sources in all.
            deleteSpeedlineMassFlow.Click += deleteSpeedline_Click;
            deleteSpeedlineRange.Click += deleteSpeedline_Click;
            // calcRange is the only control here wired to calcRange_Click.
            calcRange.Click += calcRange_Click;

            // Four read controls share readDesignPoints_Click and four write controls share
            // writeDesignPoints_Click, so each handler serves every source that calls it.
            readDesignPoints.Click += readDesignPoints_Click;
            readDesignPointsMassFlow.Click += readDesignPoints_Click;
            readDesignPointsSpeedline.Click += readDesignPoints_Click;
            readDesignPointsRange.Click += readDesignPoints_Click;
            writeDesignPoints.Click += writeDesignPoints_Click;
            writeDesignPointsMassFlow.Click += writeDesignPoints_Click;
            writeDesignPointsSpeedline.Click += writeDesignPoints_Click;
            writeDesignPointsRange.Click += writeDesignPoints_Click;

            // Resize is attached after all controls are wired, so the resize handler can assume
            // the tables and widgets exist.
            Resize += SetupForm_Resize;

            // Both chart panels are cleared before any results are loaded, so the form opens with
            // empty charts.
            ClearChart(graphPanel);
            ClearChart(graphPanelMax);

            // Runs last because it depends on the control tables, the widgets and the stored unit
            // choice; it receives whether the SI button was checked from the stored settings.
            RefreshSpeedlines(btnSI.Checked);
        }
    }
}
