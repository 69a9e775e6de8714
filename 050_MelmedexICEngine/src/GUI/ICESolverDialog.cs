/*
 * Edits the simulation settings of an internal-combustion-engine entity. It reads the entity's
 * current properties into combo boxes, text boxes and check boxes, shows only the fields that fit
 * the chosen simulation, and writes everything back when OK is clicked. Controls are created once
 * and kept in dictionaries keyed by field name; the same key reaches each field's label, input,
 * unit, button and check box. RefreshData loads values, GetPrpertystringList decides which fields
 * are visible, and PopulatePropertyPanel rebuilds the grid from that list whenever a combo
 * selection changes. A checked box ties a geometry value to an input parameter instead of a fixed
 * number, and if the mesh kind changes, ok_Click also reactivates the solver.
 */
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.ICEngine.Commands;
using Melmedex.ICEngine.Data;
using Melmedex.ICEngine;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Melmedex.UI.Toolkit.Base;
using System;
using System.Collections.Generic;
using System.IO;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;
namespace Melmedex.ICEngine.GUI
{
    public class ICESolverDialog : UI.Toolkit.Dialog
    {
        #region Private Fields

        /// <summary>
        /// Width and height in pixels used for the dialog size and as the main panel's maximum. The
        /// minimum is 75 smaller in each direction, so 365 by 425.
        /// </summary>
        private int initWidth = 440;
        private int initHeight = 500;

        /// <summary>
        /// Set only by CancelButton_Click and read through Cancelled; closing through cancel_Click
        /// or ok_Click leaves it false.
        /// </summary>
        private bool _cancelled;
        private string _selectedSolver = "";
        /// <summary>
        /// Mesh kind loaded by RefreshData, with eICAutoMesh forced for cold flow. ok_Click
        /// compares it with the mesh kind it writes to decide whether the solver must be
        /// reactivated.
        /// </summary>
        private string _forteMeshType = "";
        private TableLayoutPanel _mainPanel;
        private TableLayoutPanel _propertyPanel = new TableLayoutPanel();
        /// <summary>
        /// The maps below are keyed by the field names listed in InitializeControls, so one name
        /// reaches a field's label, input, unit, browse button or check box.
        /// </summary>
        private Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        /// <summary>
        /// Holds the single input shown under each label, whether combo or text box, so
        /// PopulatePropertyPanel can place it without knowing its kind.
        /// </summary>
        private Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        private Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        private Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        private Dictionary<string, Button> _idToButton = new Dictionary<string, Button>();
        private Dictionary<string, CheckBox> _idToCheckBox = new Dictionary<string, CheckBox>();
        /// <summary>
        /// Unit text captured from each loaded Quantity; unitOf falls back to mm when a field has
        /// no entry.
        /// </summary>
        private Dictionary<string, string> _idToUnit = new Dictionary<string, string>();
        private UtilityClass _utility = new UtilityClass();
        private UserControl _uc = new UserControl();

        #endregion

        #region Public Properties
        public bool Cancelled
        {
            get { return _cancelled; }
        }
        public string SelectedSolver
        {
            get { return _selectedSolver; }
        }
        #endregion
        #region Ctor
        /// <summary>
        /// Creates all controls, loads the entity's values and lays out the panel, so the dialog is
        /// complete once construction ends.
        /// </summary>
        public ICESolverDialog()
        {

            // This provisional size is replaced by the 440 by 500 size in BuildUI.
            Size = new Size(250, 150);
            Location = new Melmedex.UI.Toolkit.Drawing.Point(100, 150);
            BuildUI();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Controls must exist before BuildDialog runs, because building the main panel loads data
        /// into them and looks them up by name.
        /// </summary>
        private void BuildUI()
        {
            Text = "Simulation Setttings";
            Size = new Size(initWidth, initHeight);
            InitializeControls();
            BuildDialog();
        }
        private void BuildDialog()
        {
            // InitializeMainPanel also loads the entity's values and fills the property panel, so
            // the panel is complete when SetControl shows it.
            _mainPanel = InitializeMainPanel();
            _mainPanel.MaximumSize = new Size { Height = initHeight, Width = initWidth };
            _mainPanel.MinimumSize = new Size { Height = initHeight - 75, Width = initWidth - 75 };
            SetControl(_mainPanel);
        }
        private TableLayoutPanel InitializeMainPanel()
        {
            // Three columns of 5, 90 and 5 percent and three rows of 2, 88 and 10 percent frame
            // the property panel with narrow margins.
            TableLayoutPanel mainGroup = new TableLayoutPanel();
            mainGroup.Columns.Add(TableLayoutSizeType.Percent, 5);
            mainGroup.Columns.Add(TableLayoutSizeType.Percent, 90);
            mainGroup.Columns.Add(TableLayoutSizeType.Percent, 5);

            mainGroup.Rows.Add(TableLayoutSizeType.Percent, 2);
            mainGroup.Rows.Add(TableLayoutSizeType.Percent, 88);
            mainGroup.Rows.Add(TableLayoutSizeType.Percent, 10);

            mainGroup.Controls.Add(_propertyPanel, 1, 1);
            mainGroup.Controls.Add(InitializeOkButtonPanel(), 2, 1);

            // Loading data first sets the combo selections that GetPrpertystringList reads, so the
            // first layout already matches the stored simulation type.
            RefreshData();
            PopulatePropertyPanel();
            return mainGroup;
        }
        /// <summary>
        /// Builds a two-by-two percentage grid holding the OK and Close buttons. The OK button is
        /// stored under the key "Edit" and Close under "Cancel", names that no field uses.
        /// </summary>
        private TableLayoutPanel InitializeOkButtonPanel()
        {
            TableLayoutPanel buttonGroup = new TableLayoutPanel();
            buttonGroup.Rows.Add(TableLayoutSizeType.Percent, 70);
            buttonGroup.Rows.Add(TableLayoutSizeType.Percent, 30);

            buttonGroup.Columns.Add(TableLayoutSizeType.Percent, 50);
            buttonGroup.Columns.Add(TableLayoutSizeType.Percent, 50);

            // The OK button runs ok_Click, which saves the settings; Close runs cancel_Click,
            // which saves nothing.
            _idToButton["Edit"] = _utility.GetButton("OK");
            _idToButton["Edit"].Click += ok_Click;
            buttonGroup.Controls.Add(_idToButton["Edit"], 0, 0);

            _idToButton["Cancel"] = _utility.GetButton("Close");
            _idToButton["Cancel"].Click += cancel_Click;
            buttonGroup.Controls.Add(_idToButton["Cancel"], 0, 1);

            return buttonGroup;
        }

        /// <summary>
        /// Rebuilds the property grid from scratch on every call, so it can run again after any
        /// combo change without leaving stale controls behind.
        /// </summary>
        private void PopulatePropertyPanel()
        {
            List<string> selectionList = GetPrpertystringList();

            _propertyPanel.Controls.Clear();
            _propertyPanel.Columns.Clear();
            _propertyPanel.Rows.Clear();

            // The loop runs from 0 to maxRows inclusive, giving 11 rows of 10 percent each.
            int maxRows = 10;

            _propertyPanel.Columns.Add(TableLayoutSizeType.Percent, 40);
            _propertyPanel.Columns.Add(TableLayoutSizeType.Percent, 36);
            _propertyPanel.Columns.Add(TableLayoutSizeType.Percent, 24);

            for (int i = 0; i <= maxRows; i++)
            {
                _propertyPanel.Rows.Add(TableLayoutSizeType.Percent, 10);
            }

            int rowPosition = 0;

            // Each visible field gets its own position i+1. Its label goes at offset 0, its input
            // at offset 1 and, when present, its browse button or check box at offset 2; for
            // fields with neither, offset 2 stays empty.
            for (int i = 0; i < selectionList.Count; i++)
            {
                _propertyPanel.Controls.Add(_idToLabel[selectionList[i]], i+1, rowPosition);

                _propertyPanel.Controls.Add(_idToInputControl[selectionList[i]], i+1, rowPosition + 1);

                // Only Valve Profile has a button, and only the four geometry fields have check
                // boxes, so at most one of these two branches adds a control for any field.
                if (_idToButton.ContainsKey(selectionList[i]))
                {
                    _propertyPanel.Controls.Add(_idToButton[selectionList[i]], i+1, rowPosition + 2);
                }
                if (_idToCheckBox.ContainsKey(selectionList[i]))
                {
                    _propertyPanel.Controls.Add(_idToCheckBox[selectionList[i]], i+1, rowPosition + 2);
                }
            }
        }
        /// <summary>
        /// Returns the field names to show, in display order, from the current combo texts. It also
        /// sets the IVC and EVO input option as a side effect, so calling it changes that combo.
        /// Example: cold flow gives Simulation Type, the three rod and crank fields, Minimum Lift
        /// and Valve Profile, with the option set to eICLiftCurv.
        /// </summary>
        private List<string> GetPrpertystringList()
        {
            List<string> items = new List<string>();
            items.Add("Simulation Type");
            if (_idToCombo["Simulation Type"].Text == "eICSimulationCombustion")
                items.Add("Combustion Solution Type");

            // The Forte mesh choice appears only for the Forte solver running an in-cylinder
            // combustion case.
            if (_idToCombo["Solver Type"].Text == "eForte" && _idToCombo["Simulation Type"].Text == "eICSimulationCombustion"
                && _idToCombo["Combustion Solution Type"].Text == "In-cylinder only")
                items.Add("Forte Solution Type");

            // Port-flow simulations stop here with only the type fields, skipping the geometry and
            // valve fields.
            if (_idToCombo["Simulation Type"].Text == "eICSimulationPortFLow")
                return items;

            items.Add("Connecting Rod Length");
            items.Add("Crank Radius");
            items.Add("Piston Offset/Wrench");

            // Minimum Lift is hidden only for in-cylinder combustion with a sector mesh. For
            // example, Combustion with In-cylinder only and Body-fitted sector leaves it out,
            // while Cartesian full cylinder keeps it.
            if (!(_idToCombo["Simulation Type"].Text == "eICSimulationCombustion" &&
                _idToCombo["Combustion Solution Type"].Text == "In-cylinder only" &&
                _idToCombo["Forte Solution Type"].Text != "Cartesian full cylinder"))
                items.Add("Minimum Lift");

            // Combustion cases other than Full engine are forced to direct IVC and EVO values, and
            // every other case is forced to a lift curve. The option therefore follows the
            // simulation choice rather than user input.
            if (_idToCombo["Simulation Type"].Text == "eICSimulationCombustion" &&
                _idToCombo["Combustion Solution Type"].Text != "Full engine")
                _idToCombo["Input Option For IVC and EVO"].setItem("eICIVCandEVO");
            else
                _idToCombo["Input Option For IVC and EVO"].setItem("eICLiftCurv");

            // The valve profile field is hidden when a non-full-engine combustion case reads back
            // the direct-values option just set; otherwise the lift curve file is needed and
            // shown.
            if (!(_idToCombo["Simulation Type"].Text == "eICSimulationCombustion" &&
                 _idToCombo["Combustion Solution Type"].Text != "Full engine" &&
                 _idToCombo["Input Option For IVC and EVO"].Text == "eICIVCandEVO"))
                items.Add("Valve Profile");
            return items;
        }
        /// <summary>
        /// Creates every label and input control once, in the order of the ids list.
        /// </summary>
        private void InitializeControls()
        {
            // The order of these names matters, because the code below walks them with a running
            // index and assigns control kinds by position: four combos, four numeric text boxes,
            // the option combo, the valve profile box, then IVC and EVO. Inserting or reordering a
            // name would give fields the wrong control.
            List<string> ids = new List<string>();
            ids.Add("Solver Type");
            ids.Add("Simulation Type");
            ids.Add("Combustion Solution Type");
            ids.Add("Forte Solution Type");
            ids.Add("Connecting Rod Length");
            ids.Add("Crank Radius");
            ids.Add("Piston Offset/Wrench");
            ids.Add("Minimum Lift");
            ids.Add("Input Option For IVC and EVO");
            ids.Add("Valve Profile");
            ids.Add("IVC");
            ids.Add("EVO");

            new UtilityClass();
            for (int i = 0; i < ids.Count; i++)
            {
                _idToLabel[ids[i]] = _utility.GetLabel(ids[i]);
            }

            List<string> itms = new List<string>();
            List<string> disp = new List<string>();
            int iter = 0;

            // Combos built from two lists take stored item values and display texts separately.
            // The value strings are what GetPrpertystringList and ok_Click compare and parse.
            itms.Clear(); disp.Clear();
            disp.Add("Fluent"); disp.Add("Forte");
            itms.Add("eFluent"); itms.Add("eForte");
            _idToCombo[ids[iter]] = _utility.GetCombo(itms, disp, 0);
            _idToCombo[ids[iter]].SelectionChanged += solver_Changed;
            _idToInputControl[ids[iter]] = _idToCombo[ids[iter]];
            iter++;

            itms.Clear(); disp.Clear();
            disp.Add("Cold Flow"); disp.Add("Combustion");
            itms.Add("eICSimulationColdFlow"); itms.Add("eICSimulationCombustion");
            _idToCombo[ids[iter]] = _utility.GetCombo(itms, disp, 0);
            _idToCombo[ids[iter]].SelectionChanged += solver_Changed;
            _idToInputControl[ids[iter]] = _idToCombo[ids[iter]];
            iter++;

            itms.Clear();
            itms.Add("In-cylinder only"); itms.Add("Full engine");
            // This combo uses one list for both values and display, so its values are the display
            // texts themselves, matching the literal strings compared in GetPrpertystringList,
            // RefreshData and ok_Click.
            _idToCombo[ids[iter]] = _utility.GetCombo(itms, itms, 0);
            _idToCombo[ids[iter]].SelectionChanged += solver_Changed;
            _idToInputControl[ids[iter]] = _idToCombo[ids[iter]];
            iter++;

            itms.Clear();
            itms.Add("Body-fitted sector"); itms.Add("Cartesian periodic sector"); itms.Add("Cartesian full cylinder");
            _idToCombo[ids[iter]] = _utility.GetCombo(itms, itms, 0);
            _idToCombo[ids[iter]].SelectionChanged += solver_Changed;
            _idToInputControl[ids[iter]] = _idToCombo[ids[iter]];
            iter++;

            // The four geometry values start at "0" until RefreshData fills them in.
            _idToText[ids[iter]] = _utility.GetTextBox("0", true);
            _idToInputControl[ids[iter]] = _idToText[ids[iter]];
            iter++;
            _idToText[ids[iter]] = _utility.GetTextBox("0", true);
            _idToInputControl[ids[iter]] = _idToText[ids[iter]];
            iter++;
            _idToText[ids[iter]] = _utility.GetTextBox("0", true);
            _idToInputControl[ids[iter]] = _idToText[ids[iter]];
            iter++;
            _idToText[ids[iter]] = _utility.GetTextBox("0", true);
            _idToInputControl[ids[iter]] = _idToText[ids[iter]];
            iter++;

            itms.Clear(); disp.Clear();
            disp.Add("By Lift Curve Profile");
            disp.Add("Enter Direct Values");
            itms.Add("eICLiftCurv");
            itms.Add("eICIVCandEVO");
            _idToCombo[ids[iter]] = _utility.GetCombo(itms, disp, 0);
            _idToCombo[ids[iter]].SelectionChanged += solver_Changed;
            _idToInputControl[ids[iter]] = _idToCombo[ids[iter]];
            iter++;
            // The profile path cannot be typed; it is set only by RefreshData or by browsing.
            _idToText[ids[iter]] = _utility.GetTextBox("", false);
            _idToText[ids[iter]].Enabled = false;
            _idToInputControl[ids[iter]] = _idToText[ids[iter]];
            _idToButton[ids[iter]] = _utility.GetButton("Browse");
            _idToButton[ids[iter]].Click += browse_Click;
            iter++;

            _idToText[ids[iter]] = _utility.GetTextBox("0", true);
            _idToInputControl[ids[iter]] = _idToText[ids[iter]];
            iter++;
            _idToText[ids[iter]] = _utility.GetTextBox("0", true);
            _idToInputControl[ids[iter]] = _idToText[ids[iter]];

            iter++;

            // Only these four geometry fields can be tied to an input parameter. The names must
            // match the text box keys, because checkBoxChanged looks the text box up by them.
            List<string> checkboxlist = new List<string>();
            checkboxlist.Add("Connecting Rod Length");
            checkboxlist.Add("Crank Radius");
            checkboxlist.Add("Piston Offset/Wrench");
            checkboxlist.Add("Minimum Lift");

            foreach (string id in checkboxlist)
            {
                _idToCheckBox[id] = _utility.GetCheckBox();
                // The check box Name carries the field key so that the shared handler can find the
                // matching text box.
                _idToCheckBox[id].Name = id;
                _idToCheckBox[id].CheckStateChanged += checkBoxChanged;
            }
        }
        /// <summary>
        /// A checked box means the value comes from a parameter, so the text box is locked while
        /// checked and editable again when cleared.
        /// </summary>
        private void checkBoxChanged(object sender, EventArgs args)
        {
            CheckBox cb = (CheckBox)sender;
            bool isChecked = _idToCheckBox[cb.Name].IsChecked;
            if (isChecked)
            {
                _idToText[cb.Name].Enabled = false;
            }
            else
            {
                _idToText[cb.Name].Enabled = true;
            }
        }
        /// <summary>
        /// Copies the chosen lift profile into the engine's file area through ICUtility and shows
        /// the returned path. An empty or null result leaves the current path untouched.
        /// </summary>
        private void browse_Click(object sender, EventArgs args)
        {
            string file = ICUtility.BrowseFile("Select lift profie:");
            file = ICUtility.CopyAndRegisterICEFile(file);
            if (!String.IsNullOrEmpty(file))
            {
                _idToText["Valve Profile"].Text = file;
            }
        }

        /// <summary>
        /// Any combo change can alter which fields apply, so the whole panel is rebuilt.
        /// </summary>
        private void solver_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            PopulatePropertyPanel();
        }
        /// <summary>
        /// Reads the engine entity's stored properties and pushes them into the controls, mapping
        /// the stored combustion and mesh enums onto the dialog's combo texts.
        /// </summary>
        private void RefreshData()
        {
            DataContainerReference icedata;
            DataReference eice;
            ICUtility.GetICEDataRefAndDataContainerRef(out icedata, out eice);

            string phys = GetEntityPropertyQuery.InvokeAndWait(eice, "ICSolver").ToString();
            _idToCombo["Solver Type"].setItem(phys);

            string sim = GetEntityPropertyQuery.InvokeAndWait(eice, "ICSimulationType").ToString();
            _idToCombo["Simulation Type"].setItem(sim);

            // Combustion type and mesh kind together pick the combo texts. eICFullEngineFullCycle
            // gives Full engine; eICSector with eICAutoMesh gives Cartesian periodic sector, and
            // with eICSMG gives Body-fitted sector; eICFullEngineClosedValves gives Cartesian full
            // cylinder. Any other combination leaves the Forte combo at its current item.
            string ics = GetEntityPropertyQuery.InvokeAndWait(eice, "ICCombustionSimulationType").ToString();

            phys = GetEntityPropertyQuery.InvokeAndWait(eice, "ICForteSimulation").ToString();
            _forteMeshType = phys;
            // For cold flow the stored mesh kind is replaced by eICAutoMesh. ok_Click also writes
            // that kind for cold flow, so keeping cold flow triggers no reactivation.
            if (sim == "eICSimulationColdFlow")
                _forteMeshType = "eICAutoMesh";
            else if (ics == "eICFullEngineFullCycle")
            {
                _idToCombo["Combustion Solution Type"].setItem("Full engine");
            }
            else
            {
                _idToCombo["Combustion Solution Type"].setItem("In-cylinder only");
                if (ics == "eICSector" && phys == "eICAutoMesh")
                {
                    _idToCombo["Forte Solution Type"].setItem("Cartesian periodic sector");
                }
                else if (ics == "eICSector" && phys == "eICSMG")
                {
                    _idToCombo["Forte Solution Type"].setItem("Body-fitted sector");
                }
                else if (ics == "eICFullEngineClosedValves")
                {
                    _idToCombo["Forte Solution Type"].setItem("Cartesian full cylinder");
                }
            }

            // Each geometry value shows its number, records its unit on the label, and has its box
            // checked when a parameter is already attached to that property.
            Quantity quant = (Quantity)GetEntityPropertyQuery.InvokeAndWait(eice, "CRLength");
            _idToText["Connecting Rod Length"].Text = quant.Value.ToString();
            addUnitToLabel("Connecting Rod Length", quant);
            if (getParameter("CRLength") != null)
            {
                _idToCheckBox["Connecting Rod Length"].IsChecked = true;
            }
            quant = (Quantity)GetEntityPropertyQuery.InvokeAndWait(eice, "CrankRadius");
            _idToText["Crank Radius"].Text = quant.Value.ToString();
            addUnitToLabel("Crank Radius", quant);
            if (getParameter("CrankRadius") != null)
            {
                _idToCheckBox["Crank Radius"].IsChecked = true;
            }

            quant = (Quantity)GetEntityPropertyQuery.InvokeAndWait(eice, "PistonOffset");
            _idToText["Piston Offset/Wrench"].Text = quant.Value.ToString();
            addUnitToLabel("Piston Offset/Wrench", quant);
            if (getParameter("PistonOffset") != null)
            {
                _idToCheckBox["Piston Offset/Wrench"].IsChecked = true;
            }

            quant = (Quantity)GetEntityPropertyQuery.InvokeAndWait(eice, "MinLift");
            _idToText["Minimum Lift"].Text = quant.Value.ToString();
            addUnitToLabel("Minimum Lift", quant);
            if (getParameter("MinLift") != null)
            {
                _idToCheckBox["Minimum Lift"].IsChecked = true;
            }

            // The stored option enum is turned into its member name for the combo, and ok_Click
            // parses the combo text back with Enum.Parse.
            phys = ((enumICIVCandEVOoption)GetEntityPropertyQuery.InvokeAndWait(eice, "ICIVCandEVOOption")).ToString();
            _idToCombo["Input Option For IVC and EVO"].setItem(phys);

            phys = (string)GetEntityPropertyQuery.InvokeAndWait(eice, "LiftCurvePath");
            _idToText["Valve Profile"].Text = phys;

            // IVC and EVO are loaded with their own units, but ok_Click writes them back in
            // degrees.
            quant = (Quantity)GetEntityPropertyQuery.InvokeAndWait(eice, "IVC");
            _idToText["IVC"].Text = quant.Value.ToString();
            addUnitToLabel("IVC", quant);
            quant = (Quantity)GetEntityPropertyQuery.InvokeAndWait(eice, "EVO");
            _idToText["EVO"].Text = quant.Value.ToString();
            addUnitToLabel("EVO", quant);
        }
        /// <summary>
        /// Puts the quantity's number in the text box, stores its unit for unitOf, and appends "
        /// [unit]" to the label once. The check for "[" stops a second load from appending again,
        /// so a label X with unit mm becomes "X [mm]" and stays that way.
        /// </summary>
        private void addUnitToLabel(string id, Quantity quant)
        {
            _idToText[id].Text = quant.Value.ToString();
            if (quant.HasUnit)
                _idToUnit[id] = "" + quant.Unit;
            if (quant.HasUnit && !_idToLabel[id].Text.Contains("["))
                _idToLabel[id].Text = _idToLabel[id].Text + " [" + quant.Unit + "]";
        }
        /// <summary>
        /// Closes without writing anything to the entity.
        /// </summary>
        private void cancel_Click(object sender, EventArgs args)
        {
            Close();
        }
        /// <summary>
        /// Writes all settings back in a fixed order: solver and simulation type; combustion type
        /// and mesh kind; the four geometry values or their parameters; the IVC/EVO option; the
        /// lift curve path; IVC and EVO; then solver reactivation if the mesh kind changed.
        /// Enum.Parse throws ArgumentException for any combo text that is not a member name of the
        /// target enum.
        /// </summary>
        private void ok_Click(object sender, EventArgs args)
        {
            DataContainerReference icedata;
            DataReference eice;
            ICUtility.GetICEDataRefAndDataContainerRef(out icedata, out eice);

            enumICSimulationType iceSimType = (enumICSimulationType)Enum.Parse(typeof(enumICSimulationType), _idToCombo["Simulation Type"].Text);

            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                "ICSolver", (ICESolverType)Enum.Parse(typeof(ICESolverType), _idToCombo["Solver Type"].Text));
            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice, "ICSimulationType", iceSimType);

            // Only the Body-fitted sector choice changes this to eICSMG; every other path writes
            // or assumes eICAutoMesh.
            string meshType = "eICAutoMesh";

            // Cold flow writes only the mesh kind and leaves the stored combustion type as it was.
            if (_idToCombo["Simulation Type"].Text == "eICSimulationColdFlow")
            {
                SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                      "ICForteSimulation", (enumICForteSimulationType)Enum.Parse(typeof(enumICForteSimulationType), "eICAutoMesh"));
            }
            else if (_idToCombo["Combustion Solution Type"].Text == "In-cylinder only")
            {
                if (_idToCombo["Forte Solution Type"].Text == "Body-fitted sector")
                {
                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                        "ICCombustionSimulationType", (enumICCombustionSimulationType)Enum.Parse(typeof(enumICCombustionSimulationType), "eICSector"));
                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                          "ICForteSimulation", (enumICForteSimulationType)Enum.Parse(typeof(enumICForteSimulationType), "eICSMG"));
                    meshType = "eICSMG";
                }
                else if (_idToCombo["Forte Solution Type"].Text == "Cartesian periodic sector")
                {
                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                        "ICCombustionSimulationType", (enumICCombustionSimulationType)Enum.Parse(typeof(enumICCombustionSimulationType), "eICSector"));
                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                          "ICForteSimulation", (enumICForteSimulationType)Enum.Parse(typeof(enumICForteSimulationType), "eICAutoMesh"));
                }
                else if (_idToCombo["Forte Solution Type"].Text == "Cartesian full cylinder")
                {
                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                        "ICCombustionSimulationType", (enumICCombustionSimulationType)Enum.Parse(typeof(enumICCombustionSimulationType), "eICFullEngineClosedValves"));
                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                          "ICForteSimulation", (enumICForteSimulationType)Enum.Parse(typeof(enumICForteSimulationType), "eICAutoMesh"));
                }
            }
            else
            {
                SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                       "ICCombustionSimulationType", (enumICCombustionSimulationType)Enum.Parse(typeof(enumICCombustionSimulationType), "eICFullEngineFullCycle"));
                SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                     "ICForteSimulation", (enumICForteSimulationType)Enum.Parse(typeof(enumICForteSimulationType), "eICAutoMesh"));
            }
            // For each geometry field, a checked box makes sure a parameter exists, and an
            // unchecked one removes any attached parameter. The plain value is written only when
            // no parameter is attached afterwards, so a parameterised value is not overwritten
            // from the locked text box.
            bool status = _idToCheckBox["Connecting Rod Length"].IsChecked;
            if (status)
            {
                createParameter("CRLength", "Connecting Rod Length");
            }
            else
                removeParameter("CRLength");

            if (getParameter("CRLength") == null)
            {
                // The unit written is the one the label showed when the value was loaded, or mm
                // when there was none.
                SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                    "CRLength", new Quantity(_idToText["Connecting Rod Length"].Text + " [" + unitOf("Connecting Rod Length") + "]"));
            }

            status = _idToCheckBox["Crank Radius"].IsChecked;
            if (status)
            {
                createParameter("CrankRadius", "Crank Radius");
            }
            else
                removeParameter("CrankRadius");

            // Example: Crank Radius text "45", with mm recorded at load and an unchecked box, is
            // written as the quantity "45 [mm]".
            if (getParameter("CrankRadius") == null)
            {
                SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                    "CrankRadius", new Quantity(_idToText["Crank Radius"].Text + " [" + unitOf("Crank Radius") + "]"));
            }

            status = _idToCheckBox["Piston Offset/Wrench"].IsChecked;
            if (status)
            {
                createParameter("PistonOffset", "Piston Offset/Wrench");
            }
            else
                removeParameter("PistonOffset");

            if (getParameter("PistonOffset") == null)
            {
                SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                    "PistonOffset", new Quantity(_idToText["Piston Offset/Wrench"].Text + " [" + unitOf("Piston Offset/Wrench") + "]"));
            }

            status = _idToCheckBox["Minimum Lift"].IsChecked;
            if (status)
            {
                createParameter("MinLift", "Minimum Lift");
            }
            else
                removeParameter("MinLift");

            if (getParameter("MinLift") == null)
            {
                SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                    "MinLift", new Quantity(_idToText["Minimum Lift"].Text + " [" + unitOf("Minimum Lift") + "]"));
            }

            // The option combo's current text is parsed into the option enum and stored.
            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                    "ICIVCandEVOOption", (enumICIVCandEVOoption)Enum.Parse(typeof(enumICIVCandEVOoption), _idToCombo["Input Option For IVC and EVO"].Text));
            // Only the file name of the shown path is kept and re-rooted in the engine folder, so
            // a path ending in lift.csv is stored as lift.csv inside the folder ICUtility returns.
            string path = _idToText["Valve Profile"].Text;
            path = ICUtility.GetICEFolderFilePath(Path.GetFileName(path));
            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                    "LiftCurvePath", path);

            // IVC and EVO always go back in degrees, whatever unit their labels show.
            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                    "IVC", new Quantity(_idToText["IVC"].Text + " [degree]"));
            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, eice,
                    "EVO", new Quantity(_idToText["EVO"].Text + " [degree]"));

            // Example: a case loaded with eICSMG and saved as Cartesian periodic sector gives
            // meshType eICAutoMesh. The two differ, so the solver is reactivated on the engine
            // data container with the new mesh kind.
            if (_forteMeshType != meshType)
            {
                ICESolverType type = (ICESolverType)Enum.Parse(typeof(ICESolverType), _idToCombo["Solver Type"].Text);
                enumICForteSimulationType iceFrt = (enumICForteSimulationType)Enum.Parse(typeof(enumICForteSimulationType), meshType);
                ActivateICESolverCommand.InvokeAndWait(icedata, type, iceFrt);
            }
            Close();
        }
        /// <summary>
        /// Returns the unit recorded when the field was loaded, or "mm" if addUnitToLabel saw no
        /// unit for it.
        /// </summary>
        private string unitOf(string id)
        {
            string unit;
            return _idToUnit.TryGetValue(id, out unit) ? unit : "mm";
        }
        /// <summary>
        /// Marks the dialog as cancelled for callers reading Cancelled, then closes.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs args)
        {
            _cancelled = true;
            Close();
        }
        /// <summary>
        /// Stores the selected text of the main panel's control at index 1 as SelectedSolver, then
        /// closes.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs args)
        {
            _selectedSolver = (((_mainPanel.Controls[1]) as ICEComboBox).SelectedText);
            Close();
        }

        /// <summary>
        /// Returns the first parameter associated with the named property of the engine entity, or
        /// null when none is.
        /// </summary>
        private DataReference getParameter(string name)
        {
            DataContainerReference icedata;
            DataReference eice;
            ICUtility.GetICEDataRefAndDataContainerRef(out icedata, out eice);

            DataReference oldParameter = null;
            DataReferenceSet oldParameters = GetParametersForEntityPropertyQuery.InvokeAndWait(eice, name);
            if (oldParameters.Count > 0)
            {
                oldParameter = ListOperations.First<DataReference>(oldParameters);
            }
            return oldParameter;
        }
        /// <summary>
        /// Reuses an existing parameter for the property, so repeated OK clicks do not create
        /// duplicates. Otherwise it creates one with the given display name, tied to the property.
        /// </summary>
        private DataReference createParameter(string name, string displayName)
        {
            DataContainerReference icedata;
            DataReference eice;
            ICUtility.GetICEDataRefAndDataContainerRef(out icedata, out eice);

            DataReference oldParameter = getParameter(name);

            if (oldParameter == null)
            {
                oldParameter = CreateInputParameterCommand.InvokeAndWait(displayName, eice, name);
            }
            return oldParameter;
        }
        /// <summary>
        /// Does nothing when no parameter is attached. Otherwise the parameter is detached from the
        /// property before it is deleted.
        /// </summary>
        private void removeParameter(string name)
        {
            DataContainerReference icedata;
            DataReference eice;
            ICUtility.GetICEDataRefAndDataContainerRef(out icedata, out eice);

            DataReference oldParameter = getParameter(name);
            if (oldParameter == null)
                return;

            DisassociateParameterCommand.InvokeAndWait(oldParameter, eice, name);
            DeleteParameterCommand.InvokeAndWait(oldParameter);
        }
        #endregion
    }
}
