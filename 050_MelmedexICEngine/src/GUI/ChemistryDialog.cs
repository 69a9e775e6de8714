/*
 * Builds a settings panel for one of five chemistry sections, chosen by an operation code: mixture
 * properties, premixed and flame speed models, flamelet parameters, inert model, or pollutants.
 * InitializeControls creates every input once and files it in dictionaries keyed by its label
 * text. The layout methods then place those controls by key, and selection handlers rebuild the
 * affected sub-panel when a choice changes. RefreshData loads values from the owning
 * BCSettingDialog's property map, and SaveSpeciesPropertiesToDictionaty writes them back under the
 * same keys. The owner is called during construction, so it must be set before BuildUI runs.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Locale;
using Melmedex.UI.Toolkit;
using Melmedex.ICEngine;
using Melmedex.ICEngine.GUI;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.ICEngine.GUI
{
    /// <summary>
    /// Create Chemistry data
    /// </summary>
    public class ChemistryDialog : TableLayoutPanel
    {
        /// <summary>
        /// Selects the section: 1 mixture properties, 2 premixed and flame speed, 3 flamelet
        /// parameters, 4 inert model, 5 pollutants. It decides both what InitializePropertyPanel
        /// lays out and which keys GetPrpertystringList saves. Any other value gives an empty
        /// property panel and saves no keys.
        /// </summary>
        private int _operation;
        /// <summary>
        /// Owning dialog that supplies the species list and the stored property map. Several
        /// handlers call back into it after a change so that it can rebuild its own dependent
        /// panels.
        /// </summary>
        private BCSettingDialog  _dialog;

        public ChemistryDialog(int Operation, BCSettingDialog dialog)
        {
            _operation = Operation;

            // Must be assigned before BuildUI, because InitializeControls reads the owner's
            // species list and the populate methods call back into the owner.
            _dialog = dialog;
            this.Location = new Melmedex.UI.Toolkit.Drawing.Point(100, 150);
            BuildUI();
         
        }

     
      
        /// <summary>
        /// Opens the mixture-properties section (operation 1) and passes no owning dialog.
        /// </summary>
        public ChemistryDialog()
            : this(1, null)
        {
        }

       


        private void BuildUI()
        {
            // Runs first because BuildDialog and the property panel read the group boxes and
            // sub-panels that InitializeControls creates through InitializeGroups.
            InitializeControls();


            BuildDialog();


        }




        private void DetermineButtonState()
        {


        }
        private void BuildDialog()
        {
            // The whole dialog is one 100% by 100% cell that holds the main panel.
            _mainPanel = InitializeMainPanel();
            this.Columns.Add(TableLayoutSizeType.Percent, 100.0);

            this.Rows.Add(TableLayoutSizeType.Percent, 100.0);
            this.Controls.Add(_mainPanel, 0, 0);


        }

        private TableLayoutPanel InitializeMainPanel()
        {
            TableLayoutPanel panel = new TableLayoutPanel();
            panel.Columns.Add(TableLayoutSizeType.Percent, 100.0);
            panel.Rows.Add(TableLayoutSizeType.Percent, 100.0);
           

            panel.Controls.Add(InitializePropertyPanel(), 0, 0);
          

            // Runs after the controls are placed, so values stored in the owner's map replace the
            // defaults given in InitializeControls.
            RefreshData();
            return panel;
        }
        /// <summary>
        /// Arranges the section's group boxes for the current _operation. For operation 2 there are
        /// three columns (50/40/10) and two rows (25/75): the premixed group goes at (0, 0) and the
        /// flame speed group at (1, 0), with the last two arguments 1 and 2 giving its span.
        /// </summary>
        private TableLayoutPanel InitializePropertyPanel()
        {
            TableLayoutPanel panel = new TableLayoutPanel();

            if (_operation == 1)
            {

                panel.Columns.Add(TableLayoutSizeType.Percent, 100.0);
                panel.Rows.Add(TableLayoutSizeType.Percent, 100.0);

                panel.Controls.Add(_grpMixtureModel, 0, 0);
            }

            else if (_operation == 2)
            {
                panel.Columns.Add(TableLayoutSizeType.Percent, 50);
                panel.Columns.Add(TableLayoutSizeType.Percent, 40);
                panel.Columns.Add(TableLayoutSizeType.Percent, 10);

                panel.Rows.Add(TableLayoutSizeType.Percent, 25.0);
                panel.Rows.Add(TableLayoutSizeType.Percent, 75.0);



                panel.Controls.Add(_grpCnGEquation, 0, 0);
                panel.Controls.Add(_grpFlameSpeed, 1, 0, 1, 2);
            }
            else if (_operation == 4)
            {
                panel.Columns.Add(TableLayoutSizeType.Percent, 40);
                panel.Columns.Add(TableLayoutSizeType.Percent, 60);

                panel.Rows.Add(TableLayoutSizeType.Percent, 25.0);
                panel.Rows.Add(TableLayoutSizeType.Percent, 75.0);



                panel.Controls.Add(_grpInertModel, 0, 0);
                panel.Controls.Add(_inerCompositionPanel, 1, 0);
                // Starts hidden to match the Inert Model combo's initial "Off". It is shown only
                // by inertmodelchanged_Changed.
                _inerCompositionPanel.Visible = false;

            }
            else if (_operation == 3)
            {

                panel.Columns.Add(TableLayoutSizeType.Percent, 100);


                panel.Rows.Add(TableLayoutSizeType.Percent, 100.0);



                panel.Controls.Add(_flameleteparamPanel, 0, 0);

            }
            else if (_operation == 5)
            {
                panel.Columns.Add(TableLayoutSizeType.Percent, 100);
                panel.Rows.Add(TableLayoutSizeType.Percent, 100.0);



                panel.Controls.Add(_pollutantPanel, 0, 0);
            }
                
        

            return panel;


        }
      

   
        private void cancel_Click(object sender, EventArgs args)
        {
           
        }
        /// <summary>
        /// Handles the three inert modes. "Off" hides both the ratio and the composition, "Fixed
        /// H/C Ratio" shows only the ratio text and label, and any other text ("User Specified")
        /// shows only the composition wrapper. The owner then repopulates its initialization panel
        /// and refreshes its control events so that it follows the new mode.
        /// </summary>
        private void inertmodelchanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {

            if (_idToCombo["Inert Model"].Text == "Off")
            {
                _inerCompositionPanel.Visible = false;
                _idToText["H/C Ratio"].Visible = false;
                _idToLabel["H/C Ratio"].Visible = false;

            }
            else if (_idToCombo["Inert Model"].Text == "Fixed H/C Ratio")
            {
                _inerCompositionPanel.Visible = false;
                _idToText["H/C Ratio"].Visible = true;
                _idToLabel["H/C Ratio"].Visible = true;
            }
            else
            {
                _idToText["H/C Ratio"].Visible = false;
                _idToLabel["H/C Ratio"].Visible = false;

                _inerCompositionPanel.Visible = true;

               

            }

            _dialog.PopulateInitializationPropertiesPanel();
           _dialog.RefreshControlEvents();

        }
        private void flamemodelchanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            // GetFlameSpeedPanelStringList depends on the model, so a change of model swaps the
            // whole set of constants shown.
            PopulateFlameSpeedPanel();

        }
        
        private void equation_Toggle(object sender, EventArgs args)
        {
            // The G Equation state decides whether Flame Curvature is listed under Peters, so each
            // toggle rebuilds the flame speed panel.
            PopulateFlameSpeedPanel();

        }
      
        private void materialinput_Changed(object sender, ComboBoxSelectionChangedEventArgs args) 
        {
                    // Swaps between the mixture material combo and the two file rows, depending on
                    // the new material input.
                    PopulateMateriaMixturePanel();
        }

        private void mixturematerialchanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {

            // A different mixture changes the species that apply, so the owner rebuilds its
            // species-dependent panels.
            _dialog.PopulateSpceisRelatedPanels();



        }
      
       
        /// <summary>
        /// Creates every control once. The ind counter walks labels in list order, and each block
        /// below uses exactly one label. Inserting a label therefore needs a matching block at the
        /// same position: ind 0 is "Material Input", 1 is "Mixture Material", 2 is "Chemkin File",
        /// and so on up to 26, "Fuel Hydrogen Number".
        /// </summary>
        private void InitializeControls()
        {
            List<string > labels = new List<string>();
            labels.Add("Material Input");
            labels.Add("Mixture Material");
            labels.Add("Chemkin File");
            labels.Add("Thermal Data File");
            labels.Add("Flame Speed Model");
            labels.Add("Turbulent Lenght Scale Constant");
            labels.Add("Turbulent Flame Speed Constant");
            labels.Add("Stretch Factor Coefficient");
            labels.Add("Wall Damping Coefficient");
            labels.Add("Turbulent Scmidt Number");
            labels.Add("Ewald Corrector");
            labels.Add("Blind Modifier");
            labels.Add("Flame Curvature");
            labels.Add("C Equation");
            labels.Add("G Equation");
            labels.Add("Number of Unsteady Flamelet");
            labels.Add("Inert Model");
            labels.Add("H/C Ratio");
            labels.Add("Thermal");
            labels.Add("Prompt");
            labels.Add("Fuel Carbon Number(Nox)");
            labels.Add("Equivalence Ratio");
            labels.Add("Number of Post Iterations");
            labels.Add("Soot Model");
            labels.Add("Fuel");
            labels.Add("Fuel Carbon Number(Soot)");
            labels.Add("Fuel Hydrogen Number");


            UtilityClass tempUtilObj = new UtilityClass();
            for (int index = 0; index < labels.Count; index++)
            {
                // Every key gets a label. Only "Turbulent Scmidt Number" and "Blind Modifier" also
                // get a check box, which starts hidden. The flame speed panel places it, and save
                // and refresh persist it under the key plus "|Parameter".
                _idToLabel[labels[index]] = tempUtilObj.GetLabel(labels[index]);
                if (labels[index] == "Turbulent Scmidt Number" || labels[index] == "Blind Modifier")
                {

                    _idToParaCheckBox[labels[index]] = tempUtilObj.GetCheckBox();
                    _idToParaCheckBox[labels[index]].Visible = false;
                }
            }

            List<string> comboStrings = new List<string>();
    
            // Index into labels. It starts at 0, so the first combo below is stored under
            // "Material Input".
            int ind = 0;

            comboStrings.Clear();
            comboStrings.Add("Fluent");
            comboStrings.Add("Chemkin\\Thermal Data File");
            _idToCombo[labels[ind]] = tempUtilObj.GetCombo(comboStrings, 0);
            _idToCombo[labels[ind]].SelectionChanged+= new ComboBoxSelectionChangedEventDelegate(materialinput_Changed);

            // Every input also goes into _idToInputControl, the single map that layout, save and
            // refresh use whatever the control type.
            _idToInputControl[labels[ind]] = _idToCombo[labels[ind]];
            ind++;


            comboStrings.Clear();
            comboStrings = GetMixtureMaterialStringList();
            _idToCombo[labels[ind]] = tempUtilObj.GetCombo(comboStrings, 0);
            _idToCombo[labels[ind]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(mixturematerialchanged_Changed);
            _idToInputControl[labels[ind]] = _idToCombo[labels[ind]];
            ind++;



            _idToText[labels[ind]] = tempUtilObj.GetTextBox("", false);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            // File rows get a Browse button in _idToButton. The mixture panel places a button
            // under an input only when its key is present in that map.
            _idToButton[labels[ind]] = tempUtilObj.GetButton("Browse");
            _idToButton[labels[ind]].Click += new EventDelegate(browse_Click1);
            ind++;



            _idToText[labels[ind]] = tempUtilObj.GetTextBox("", false);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            _idToButton[labels[ind]] = tempUtilObj.GetButton("Browse");
            _idToButton[labels[ind]].Click += new EventDelegate(browse_Click2);
            ind++;

            comboStrings.Clear();
            comboStrings.Add("Zimont");
            comboStrings.Add("Peters");
            _idToCombo[labels[ind]] = tempUtilObj.GetCombo(comboStrings, 0);
            _idToCombo[labels[ind]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(flamemodelchanged_Changed);
            _idToInputControl[labels[ind]] = _idToCombo[labels[ind]];
            ind++;

            // Defaults for the Zimont constants: length scale 0.37, flame speed 0.52, stretch
            // factor 0.26, wall damping 1 and Schmidt number 0.7. The last two are also shown
            // under Peters.
            _idToText[labels[ind]] = tempUtilObj.GetTextBox("0.37", true);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            ind++;

            _idToText[labels[ind]] = tempUtilObj.GetTextBox("0.52", true);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            ind++;

            _idToText[labels[ind]] = tempUtilObj.GetTextBox("0.26", true);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            ind++;

            _idToText[labels[ind]] = tempUtilObj.GetTextBox("1", true);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            ind++;

            _idToText[labels[ind]] = tempUtilObj.GetTextBox("0.7", true);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            ind++;

            comboStrings.Clear();
            comboStrings.Add("Yes");
            comboStrings.Add("No");
            // "Ewald Corrector" keeps index 0, so it starts at "Yes".
            _idToCombo[labels[ind]] = tempUtilObj.GetCombo(comboStrings, 0);

            _idToInputControl[labels[ind]] = _idToCombo[labels[ind]];
            ind++;

            comboStrings.Clear();
            comboStrings.Add("Yes");
            comboStrings.Add("No");
            _idToCombo[labels[ind]] = tempUtilObj.GetCombo(comboStrings, 0);
            _idToInputControl[labels[ind]] = _idToCombo[labels[ind]];
            // "Blind Modifier" starts at index 1, which is "No".
            _idToCombo[labels[ind]].SelectedIndex = 1;

            ind++;

            comboStrings.Clear();
            comboStrings.Add("Yes");
            comboStrings.Add("No");
            _idToCombo[labels[ind]] = tempUtilObj.GetCombo(comboStrings, 0);
            _idToInputControl[labels[ind]] = _idToCombo[labels[ind]];
            // "Flame Curvature" also starts at index 1, "No".
            _idToCombo[labels[ind]].SelectedIndex = 1;

            ind++;
            // "C Equation" starts checked and "G Equation" unchecked. Both Toggled handlers
            // rebuild the flame speed panel.
            _idToRadioButton[labels[ind]] = tempUtilObj.GetRadioButton(true);
            _idToRadioButton[labels[ind]].Toggled += new EventDelegate(equation_Toggle);

            _idToInputControl[labels[ind]] = _idToRadioButton[labels[ind]];
            ind++;


            _idToRadioButton[labels[ind]] = tempUtilObj.GetRadioButton(false);
            _idToRadioButton[labels[ind]].Toggled += new EventDelegate(equation_Toggle);

            _idToInputControl[labels[ind]] = _idToRadioButton[labels[ind]];
            ind++;

            // The flamelet count defaults to "1", which leaves the Set Flamelet Parameter button
            // disabled.
            _idToText[labels[ind]] = tempUtilObj.GetTextBox("1", true);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            
            ind++;


            comboStrings.Clear();
            comboStrings.Add("Off");
            comboStrings.Add("Fixed H/C Ratio");
            comboStrings.Add("User Specified");
            _idToCombo[labels[ind]] = tempUtilObj.GetCombo(comboStrings, 0);
            // This handler uses the composition wrapper and the owner. Neither is touched here; it
            // runs only on a later selection change, after InitializeGroups has built the wrapper.
            _idToCombo[labels[ind]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(inertmodelchanged_Changed);
            _idToInputControl[labels[ind]] = _idToCombo[labels[ind]];
            ind++;

            // The H/C ratio default is 2.25. The field is hidden until "Fixed H/C Ratio" is
            // chosen.
            _idToText[labels[ind]] = tempUtilObj.GetTextBox("2.25", true);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            ind++;

            comboStrings.Clear();
            comboStrings.Add("No");
            comboStrings.Add("Yes");
            _idToCombo[labels[ind]] = tempUtilObj.GetCombo(comboStrings, 0);
            // "Thermal" starts at "No". Any change rebuilds the NOx panel, because its rows depend
            // on this combo.
            _idToCombo[labels[ind]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(pathway_Changed);

            _idToInputControl[labels[ind]] = _idToCombo[labels[ind]];
            ind++;


            comboStrings.Clear();
            comboStrings.Add("No");
            comboStrings.Add("Yes");
            _idToCombo[labels[ind]] = tempUtilObj.GetCombo(comboStrings, 0);
            // "Prompt" also starts at "No" and rebuilds the NOx panel. It additionally controls
            // whether the fuel species list is visible.
            _idToCombo[labels[ind]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(pathway_Changed);

            _idToInputControl[labels[ind]] = _idToCombo[labels[ind]];
            ind++;

            _idToText[labels[ind]] = tempUtilObj.GetTextBox("8", true);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            ind++;

            _idToText[labels[ind]] = tempUtilObj.GetTextBox("0.97", true);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            ind++;

            _idToText[labels[ind]] = tempUtilObj.GetTextBox("10", true);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            ind++;

            comboStrings.Clear();
            comboStrings.Add("Off");
            comboStrings.Add("Moss-Brookes");
            _idToCombo[labels[ind]] = tempUtilObj.GetCombo(comboStrings, 0);
            // A soot model change rebuilds the soot panel, which adds three fuel fields for
            // "Moss-Brookes".
            _idToCombo[labels[ind]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(sootModel_Changed);
            _idToInputControl[labels[ind]] = _idToCombo[labels[ind]];
            ind++;


            comboStrings.Clear();
            // The Fuel combo is filled from the owner's species list here.
            // RefreshPolutantSpeciesControls later rebuilds its items while keeping the current
            // text.
            comboStrings = _dialog.GetSpeciesList();
            
            _idToCombo[labels[ind]] = tempUtilObj.GetCombo(comboStrings, 0);
            // The Fuel combo is also wired to pathway_Changed, so a change of fuel rebuilds the
            // NOx panel.
            _idToCombo[labels[ind]].SelectionChanged += new ComboBoxSelectionChangedEventDelegate(pathway_Changed);

            _idToInputControl[labels[ind]] = _idToCombo[labels[ind]];
            ind++;

            _idToText[labels[ind]] = tempUtilObj.GetTextBox("8", true);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            ind++;

            _idToText[labels[ind]] = tempUtilObj.GetTextBox("18", true);
            _idToInputControl[labels[ind]] = _idToText[labels[ind]];
            ind++;


            // Runs last, because the populate methods index the dictionaries by key and would
            // throw KeyNotFoundException for any key not yet created.
            InitializeGroups();

        }



        /// <summary>
        /// The chosen path goes through CopyAndRegisterICEFile, and only a non-empty result updates
        /// the text box and the owner. The owner saves its species fractions before the path
        /// changes. The species panels are repopulated even when nothing was chosen.
        /// </summary>
        private void browse_Click1(object sender, EventArgs args)
        {
            string inputFilename = ICUtility.BrowseFile("Select Chemkin File:", "");
            inputFilename = ICUtility.CopyAndRegisterICEFile(inputFilename, null);
            if (!string.IsNullOrEmpty(inputFilename))
            {
                _dialog.savespceisFractions();
                _idToText["Chemkin File"].Text = inputFilename;
                _dialog.SetChemkinFilePath(inputFilename);

            }
            _dialog.PopulateSpceisRelatedPanels();

        }

        /// <summary>
        /// Returns 1 for "Fluent" or when the combo does not exist, and 2 for any other text, that
        /// is the Chemkin option.
        /// </summary>
        public int GetMarerialInputOption()
        {
            if (_idToCombo.ContainsKey("Material Input"))
            {
                if(_idToCombo["Material Input"].Text =="Fluent")
                    return (1);
                else
                    return (2);
            }
            return (1);
        }
        /// <summary>
        /// Returns the trimmed mixture name, or an empty string when the combo does not exist.
        /// </summary>
        public string GetMarerial()
        {
            string material = "";
            if (_idToCombo.ContainsKey("Mixture Material"))
            {
                material = _idToCombo["Mixture Material"].Text.Trim();
            }

            return (material);

        }
        /// <summary>
        /// Unlike the Chemkin browse, this neither saves species fractions nor repopulates the
        /// species panels. It only records the thermal data path.
        /// </summary>
        private void browse_Click2(object sender, EventArgs args)
        {
            string inputFilename = ICUtility.BrowseFile("Select Thermal Data File:", "");
            inputFilename = ICUtility.CopyAndRegisterICEFile(inputFilename, null);
            if (!string.IsNullOrEmpty(inputFilename))
            {
                _idToText["Thermal Data File"].Text = inputFilename;
                _dialog.SetThermDataFilePath(inputFilename);

            }

        }
        /// <summary>
        /// Creates every sub-panel before the populate calls, which write into them. There are two
        /// composition panels: _inertCompositionPanel holds the species rows inside the Composition
        /// group, and _inerCompositionPanel is the one-cell wrapper holding that group. The wrapper
        /// is what the property panel places and what the inert handler shows or hides.
        /// </summary>
        private void InitializeGroups()
        {
           
            _flameSpeedPanel = new TableLayoutPanel();
            _cngMixturePanel = new TableLayoutPanel();
          
            _flameleteparamPanel = new TableLayoutPanel();
            // Built directly from existing controls, so "Inert Model" and "H/C Ratio" must already
            // be in the dictionaries.
            _inertModelPanel = InitializeInertModelPanel();
            _inertCompositionPanel = new TableLayoutPanel();
            

            _inerCompositionPanel = new TableLayoutPanel();
            _inerCompositionPanel.Rows.Add(TableLayoutSizeType.Percent, 100.0);
            _inerCompositionPanel.Columns.Add(TableLayoutSizeType.Percent, 100.0);
            _pollutantPanel = new TableLayoutPanel() ;
            _sootPanel = new TableLayoutPanel();
            _noxPanel = new TableLayoutPanel();


          
            PopulateFlameSpeedPanel();
            // Besides laying out the mixture rows, this calls the owner's
            // PopulateSpceisRelatedPanels during construction.
            PopulateMateriaMixturePanel();
            PopulateFlameletParamModel();
            PopulateInertCompositionPanel();
           

             
            _cngEquationPanel = InitializeCnGEqautionPanel();
           



            // Group titles pass through Message.Format before display.
            _grpFlameSpeed = new  GroupBox(Message.Format("Flame Speed Model"));
            _grpFlameSpeed.SetControl(_flameSpeedPanel);
            _grpCnGEquation = new GroupBox(Message.Format("Premixed Model"));
            _grpCnGEquation.SetControl(_cngEquationPanel);


          
           


            _grpMixtureModel = new GroupBox(Message.Format("Mixture Properties"));
            _grpMixtureModel.SetControl(_cngMixturePanel);



            _grpInertModel = new GroupBox(Message.Format("Model"));
            _grpInertModel.SetControl(_inertModelPanel);
            _grpInertComposition = new GroupBox(Message.Format("Composition"));
            _grpInertComposition.SetControl(_inertCompositionPanel);


            // Places the Composition group in the wrapper's single cell.
            _inerCompositionPanel.Controls.Add(_grpInertComposition, 0, 0);



            _grpNOx = new GroupBox(Message.Format("Nox"));
            _grpNOx.SetControl(_noxPanel);

            _grpSoot = new GroupBox(Message.Format("Soot"));
            _grpSoot.SetControl(_sootPanel);

            // Runs after both pollutant groups exist, because each pollutant tab hosts one of
            // them.
            PopulatePollutantPanel();
          

           

        }
        /// <summary>
        /// Two-by-two grid in which entry i has its label at (i, 0) and its control at (i, 1). C
        /// Equation lands at (0, 0) and (0, 1), and G Equation at (1, 0) and (1, 1).
        /// </summary>
        private TableLayoutPanel InitializeCnGEqautionPanel()
        {
            TableLayoutPanel cngEuationPanel = new TableLayoutPanel();
            cngEuationPanel.Rows.Add(TableLayoutSizeType.Percent, 50.0);
            cngEuationPanel.Rows.Add(TableLayoutSizeType.Percent, 50.0);
            cngEuationPanel.Columns.Add(TableLayoutSizeType.Percent, 50.0);
            cngEuationPanel.Columns.Add(TableLayoutSizeType.Percent, 50.0);
            List<string> eqnsinputstring = new List<string>();
            eqnsinputstring.Add("C Equation");
            eqnsinputstring.Add("G Equation");

            int rowmultiplyier = 0;
            for (int i = 0; i < eqnsinputstring.Count; i++)
            {
                cngEuationPanel.Controls.Add(_idToLabel[eqnsinputstring[i]], i, rowmultiplyier);
                cngEuationPanel.Controls.Add(_idToInputControl[eqnsinputstring[i]], i, rowmultiplyier + 1);

            }
            return (cngEuationPanel);

        }
        /// <summary>
        /// Same two-by-two grid as the equation panel. H/C Ratio is hidden afterwards to match the
        /// initial "Off" inert mode.
        /// </summary>
        private TableLayoutPanel InitializeInertModelPanel()
        {

            TableLayoutPanel inertModel = new TableLayoutPanel();
            inertModel.Rows.Add(TableLayoutSizeType.Percent, 50.0);
            inertModel.Rows.Add(TableLayoutSizeType.Percent, 50.0);
            inertModel.Columns.Add(TableLayoutSizeType.Percent, 50.0);
            inertModel.Columns.Add(TableLayoutSizeType.Percent, 50.0);
            List<string> eqnsinputstring = new List<string>();
            eqnsinputstring.Add("Inert Model");
            eqnsinputstring.Add("H/C Ratio");

            int rowmultiplyier = 0;
            for (int i = 0; i < eqnsinputstring.Count; i++)
            {
                inertModel.Controls.Add(_idToLabel[eqnsinputstring[i]], i, rowmultiplyier);
                inertModel.Controls.Add(_idToInputControl[eqnsinputstring[i]], i, rowmultiplyier + 1);

            }
            _idToInputControl["H/C Ratio"].Visible = false;
            _idToLabel["H/C Ratio"].Visible = false;
            return (inertModel);

        }
        /// <summary>
        /// Rebuilds the mixture panel from scratch: it clears controls, rows and columns, then adds
        /// three columns (30/30/40) and ten 10% rows (i runs 0 to 9). Entry i goes at (i + 1, 0),
        /// its input at (i + 1, 1) and any Browse button at (i + 1, 2). In Chemkin mode Material
        /// Input uses index 1, Chemkin File 2 and Thermal Data File 3.
        /// </summary>
        private void PopulateMateriaMixturePanel()
        {
            UtilityClass tempUtilObj = new UtilityClass();
            List<string> Panelstringslist = GetMaterialPanelStringList();
            if (Panelstringslist.Count <= 0)
                return;

            int noCols = 9;

            _cngMixturePanel.Controls.Clear();
            _cngMixturePanel.Rows.Clear();
            _cngMixturePanel.Columns.Clear();

            _cngMixturePanel.Columns.Add(TableLayoutSizeType.Percent, 30.0);
            _cngMixturePanel.Columns.Add(TableLayoutSizeType.Percent, 30.0);
            _cngMixturePanel.Columns.Add(TableLayoutSizeType.Percent, 40.0);

            for (int i = 0; i <= noCols; i++)
                _cngMixturePanel.Rows.Add(TableLayoutSizeType.Percent, 10.0);

            int rowmultiplier = 0;
            for (int i = 0; i < Panelstringslist.Count; i++)
            {
                _cngMixturePanel.Controls.Add(_idToLabel[Panelstringslist[i]], i + 1, rowmultiplier);
                _cngMixturePanel.Controls.Add(_idToInputControl[Panelstringslist[i]], i + 1, rowmultiplier + 1);

                if (_idToButton.ContainsKey(Panelstringslist[i]))
                {
                    _cngMixturePanel.Controls.Add(_idToButton[Panelstringslist[i]], i + 1, rowmultiplier + 2);
                }


            }
            // The owner rebuilds its species panels each time this layout is rebuilt.
            _dialog.PopulateSpceisRelatedPanels();

        }
        /// <summary>
        /// Six rows (5/20/10/20/20/25) and three columns (35/35/30). The count label sits at (1, 0)
        /// and its text box at (1, 1), the parameter button at (3, 0) and the zone button at (4,
        /// 0), each with a span of 1 and 2.
        /// </summary>
        private void PopulateFlameletParamModel()
        {
            _flameleteparamPanel.Rows.Clear();
            _flameleteparamPanel.Columns.Clear();
            _flameleteparamPanel.Rows.Add(TableLayoutSizeType.Percent, 5.0);
            _flameleteparamPanel.Rows.Add(TableLayoutSizeType.Percent, 20.0);
            _flameleteparamPanel.Rows.Add(TableLayoutSizeType.Percent, 10.0);
            _flameleteparamPanel.Rows.Add(TableLayoutSizeType.Percent, 20.0);
            _flameleteparamPanel.Rows.Add(TableLayoutSizeType.Percent, 20.0);
            _flameleteparamPanel.Rows.Add(TableLayoutSizeType.Percent, 25.0);
            

            _flameleteparamPanel.Columns.Add(TableLayoutSizeType.Percent, 35.0);
            _flameleteparamPanel.Columns.Add(TableLayoutSizeType.Percent, 35.0);
            _flameleteparamPanel.Columns.Add(TableLayoutSizeType.Percent, 30.0);
            int colmultiplier = 1;
            _flameleteparamPanel.Controls.Add(_idToLabel["Number of Unsteady Flamelet"], colmultiplier, 0);
            _flameleteparamPanel.Controls.Add(_idToText["Number of Unsteady Flamelet"], colmultiplier, 1);


            // Each edit of the count re-evaluates whether the parameter button is enabled.
            _idToText["Number of Unsteady Flamelet"].TextChanged += new TextBoxTextChangedEventDelegate(NoFlmlet_changed);

            UtilityClass tempobj = new UtilityClass();
            // The two flamelet buttons are created here rather than in InitializeControls, so
            // their keys exist only after this method has run.
            _idToButton["Set Flamelet Parameter"] = tempobj.GetButton("Set Flamelet Parameter");
            _idToButton["Set Flamelet Parameter"].Click += new EventDelegate(setFlameletParam_Click);
            _idToButton["Set Flamelet Parameter"].MaximumSize = new UI.Toolkit.Drawing.Size(200, 30);

            _flameleteparamPanel.Controls.Add(_idToButton["Set Flamelet Parameter"], colmultiplier + 2, 0, 1, 2);

            _idToButton["Set Flamelet Fluid Zone"] = tempobj.GetButton("Set Flamelet Fluid Zone");
            _idToButton["Set Flamelet Fluid Zone"].Click += new EventDelegate(setFlameletZone_Click);
            _idToButton["Set Flamelet Fluid Zone"].MaximumSize = new UI.Toolkit.Drawing.Size(200, 30);
            _flameleteparamPanel.Controls.Add(_idToButton["Set Flamelet Fluid Zone"], colmultiplier + 3, 0, 1, 2);

            // Sets the initial enabled state from the default count "1", which disables the
            // button.
            SetFlametParamButtonStatus();

        }

        /// <summary>
        /// Lets the owner push a flamelet count into the text box. It does nothing if the box has
        /// not been created.
        /// </summary>
        public void RefreshFlameletPanel(int lNumber)
        {
            if (_idToText.ContainsKey("Number of Unsteady Flamelet"))
            {
                _idToText["Number of Unsteady Flamelet"].Text = lNumber.ToString();
            }
        
        }


        private void setFlameletParam_Click(object sender, EventArgs args)
        {
            // Convert.ToInt32 parses the count. The button is enabled only when this text parsed
            // to a value above 1.
            int flameletnumber = Convert.ToInt32(_idToText["Number of Unsteady Flamelet"].Text);
            FlameletPrams dialog = new FlameletPrams(_dialog, flameletnumber);
            dialog.ShowDialog();
        }
        private void setFlameletZone_Click(object sender, EventArgs args)
        {
            // Opens the zone dialog with only the owner; no count is passed.
            SetFlameleteZones dialog = new SetFlameleteZones(_dialog);
            dialog.ShowDialog();
        }
        private void NoFlmlet_changed(object sender, EventArgs args)
        {
            SetFlametParamButtonStatus();
        }
        /// <summary>
        /// The parameter button is enabled only for more than one flamelet. For example, "1"
        /// disables it and "3" enables it. Empty or non-numeric text disables it.
        /// </summary>
        private void SetFlametParamButtonStatus()
        {
            string flsNumber = _idToText["Number of Unsteady Flamelet"].Text;
            if (string.IsNullOrEmpty(flsNumber))
            {
                _idToButton["Set Flamelet Parameter"].Enabled = false;
                return;
            }
            try
            {
                int lflame = Convert.ToInt32(flsNumber);
                if (lflame > 1)
                {
                    _idToButton["Set Flamelet Parameter"].Enabled = true;
                }
                else
                    _idToButton["Set Flamelet Parameter"].Enabled = false;

            }
            catch (Exception)
            {
                // Convert.ToInt32 throws FormatException for text such as "abc" and
                // OverflowException for values beyond the int range, such as "99999999999". Both
                // leave the button disabled.
                _idToButton["Set Flamelet Parameter"].Enabled = false;
            }
        }
        /// <summary>
        /// Clears and rebuilds the flame speed panel: three columns (45/50/5) and seven 10% rows.
        /// Entry i goes at (i + 1, 0), its input at (i + 1, 1) and any parameter check box at (i +
        /// 1, 2). Under Zimont, "Turbulent Scmidt Number" is entry 5, so it occupies (6, 0), (6, 1)
        /// and (6, 2).
        /// </summary>
        private void PopulateFlameSpeedPanel()
        {
            List<string> Panelstringslist = GetFlameSpeedPanelStringList();
            if (Panelstringslist.Count <= 0)
                return;

            int noCols = 6;

            _flameSpeedPanel.Controls.Clear();
            _flameSpeedPanel.Rows.Clear();
            _flameSpeedPanel.Columns.Clear();

            _flameSpeedPanel.Columns.Add(TableLayoutSizeType.Percent, 45.0);
            _flameSpeedPanel.Columns.Add(TableLayoutSizeType.Percent, 50.0);
            _flameSpeedPanel.Columns.Add(TableLayoutSizeType.Percent, 5.0);

            for (int i = 0; i <= noCols; i++)
                _flameSpeedPanel.Rows.Add(TableLayoutSizeType.Percent, 10.0);

           int rowmultiplier = 0;
            for (int i = 0; i < Panelstringslist.Count; i++)
            {
                _flameSpeedPanel.Controls.Add(_idToLabel[Panelstringslist[i]], i + 1, rowmultiplier);
                _flameSpeedPanel.Controls.Add(_idToInputControl[Panelstringslist[i]], i + 1, rowmultiplier + 1);

                if (_idToParaCheckBox.ContainsKey(Panelstringslist[i]))
                {
                    _flameSpeedPanel.Controls.Add(_idToParaCheckBox[Panelstringslist[i]], i + 1, rowmultiplier + 2);
                }


            }
        }
        /// <summary>
        /// Lays out one label and text box per inert species under the key "InertSpecies-" plus the
        /// species name. The label and text box are created only if the key is missing, so
        /// rebuilding the panel reuses the boxes and their typed values. Entry i goes at (i + 1, 0)
        /// and (i + 1, 1).
        /// </summary>
        private void PopulateInertCompositionPanel()
        {
          

            List<string> Panelstringslist = GetInertCompositionSpeciesStringList();
            if (Panelstringslist.Count <= 0)
                return;

            int noCols = 6;

            _inertCompositionPanel.Rows.Clear();
            _inertCompositionPanel.Columns.Clear();

            _inertCompositionPanel.Columns.Add(TableLayoutSizeType.Percent, 40.0);
            _inertCompositionPanel.Columns.Add(TableLayoutSizeType.Percent, 40.0);
            _inertCompositionPanel.Columns.Add(TableLayoutSizeType.Percent, 30.0);

            for (int i = 0; i <= noCols; i++)
                _inertCompositionPanel.Rows.Add(TableLayoutSizeType.Percent, 10.0);

            int rowmultiplier = 0;
            for (int i = 0; i < Panelstringslist.Count; i++)
            {
                string nmaewlabel = "InertSpecies-" +Panelstringslist[i];
                if(!_idToLabel.ContainsKey(nmaewlabel))
                _idToLabel[nmaewlabel] =_utility.GetLabel(Panelstringslist[i]);
                _inertCompositionPanel.Controls.Add(_idToLabel[nmaewlabel], i + 1, rowmultiplier);
                // Defaults are mole fractions: co2 0.1911, h2o 0.08803 and n2 0.72087, which sum
                // to 0.1911 + 0.08803 + 0.72087 = 1.0. o2 and co start at 0.
                double defaultValue = 0;
                if (Panelstringslist[i] == "co2")
                    defaultValue = 0.1911;
                else if (Panelstringslist[i] == "h2o")
                    defaultValue = 0.08803;
                else if (Panelstringslist[i] == "n2")
                    defaultValue = 0.72087;

                if (!_idToText.ContainsKey(nmaewlabel))
                _idToText[nmaewlabel] = _utility.GetTextBox(defaultValue.ToString(), true);
                // Registers the box in _idToInputControl, so save and refresh reach these keys
                // only once this method has run. For operation 4, GetPrpertystringList builds the
                // same prefixed keys.
                _idToInputControl[nmaewlabel] = _idToText[nmaewlabel];
                _inertCompositionPanel.Controls.Add(_idToInputControl[nmaewlabel], i + 1, rowmultiplier + 1);


            }
        }
        /// <summary>
        /// The same five names drive both the composition layout and the saved keys for operation
        /// 4, so editing this list changes both.
        /// </summary>
        private List<string> GetInertCompositionSpeciesStringList()
        {
            List<string> lSpeciesList = new List<string>();
            lSpeciesList.Add("co2");
            lSpeciesList.Add("h2o");
            lSpeciesList.Add("n2");
            lSpeciesList.Add("o2");
            lSpeciesList.Add("co");
            return (lSpeciesList);
        }
        /// <summary>
        /// True for any Inert Model text other than "Off". False when that text is "Off" or the
        /// combo does not exist.
        /// </summary>
        public bool isInert()
        {
            if (_idToCombo.ContainsKey("Inert Model"))
            {
                if (_idToCombo["Inert Model"].Text != "Off")
                    return (true);

            }
            return (false);
        }
        /// <summary>
        /// Zimont gives six entries: the model and five constants. Peters gives the model, Ewald
        /// Corrector, Blind Modifier, then Flame Curvature only if G Equation is checked, then wall
        /// damping and Schmidt number. That is six entries with G Equation checked and five
        /// without.
        /// </summary>
        private List<string> GetFlameSpeedPanelStringList()
        {
            List<string> Columanlist = new List<string>();
            Columanlist.Add("Flame Speed Model");
            if (_idToCombo["Flame Speed Model"].Text == "Zimont")
            {
                Columanlist.Add("Turbulent Lenght Scale Constant");
                Columanlist.Add("Turbulent Flame Speed Constant");
                Columanlist.Add("Stretch Factor Coefficient");
                Columanlist.Add("Wall Damping Coefficient");
                Columanlist.Add("Turbulent Scmidt Number");

            }
            else
            {
                Columanlist.Add("Ewald Corrector");
                Columanlist.Add("Blind Modifier");
                if (_idToRadioButton["G Equation"].IsChecked)
                {

                     Columanlist.Add("Flame Curvature");
                }
                Columanlist.Add("Wall Damping Coefficient");
                Columanlist.Add("Turbulent Scmidt Number");
                
            
            }
            return (Columanlist);
        }
        /// <summary>
        /// "Fluent" gives two entries (Material Input, Mixture Material). Any other text gives
        /// three: Material Input and the two file rows.
        /// </summary>
        private List<string> GetMaterialPanelStringList()
        {
            List<string> Columanlist = new List<string>();
            Dictionary<string, string> speciesMap = _dialog.GetSpeciesProperties();
            Columanlist.Add("Material Input");
            if (_idToCombo["Material Input"].Text == "Fluent")
            {
               

                Columanlist.Add("Mixture Material");

            }
            else
            {
                Columanlist.Add("Chemkin File");
                Columanlist.Add("Thermal Data File");
                
            }
            return (Columanlist);
        }
        /// <summary>
        /// Fixed choices. The combo starts at index 0, "n-heptane-air".
        /// </summary>
        private List<string> GetMixtureMaterialStringList()
        {

            List<string> sMixtureMaterial = new List<string>();
            sMixtureMaterial.Add("n-heptane-air");
            sMixtureMaterial.Add("n-octane-air");
            sMixtureMaterial.Add("methane-air");
            sMixtureMaterial.Add("diesel-air");
            return (sMixtureMaterial);
        }
        /// <summary>
        /// Puts the tab control in a single cell and replaces its tabs with a Nox tab and a Soot
        /// tab, each hosting its group. The species list is created before PopulateNOXPanel places
        /// it, and RefreshPolutantSpeciesControls then fills it.
        /// </summary>
        private void PopulatePollutantPanel()
        {
            _pollutantPanel.Columns.Clear();
            _pollutantPanel.Rows.Clear();
            _pollutantPanel.Columns.Add(TableLayoutSizeType.Percent, 100.0);
            _pollutantPanel.Rows.Add(TableLayoutSizeType.Percent, 100.0);

            _pollutantPanel.Controls.Add(_pollutantTabs,0, 0);
          
            _pollutantTabs.Tabs.Clear();
            
            Tab noxTab = new Tab("Nox");
            noxTab.SetControl(_grpNOx);
            _pollutantTabs.Tabs.Add(noxTab);

          
            
            Tab sootnoxTab = new Tab("Soot");
            sootnoxTab.SetControl(_grpSoot);
            _pollutantTabs.Tabs.Add(sootnoxTab);

            // Multi-select list of fuel species. Its selection is saved as "NOX Species List".
            _noxSpciesList = new ListBox();
            _noxSpciesList.IsMultiSelectable = true;
            
            PopulateNOXPanel();
            PopulateSootPanel();

            RefreshPolutantSpeciesControls();



        }

        /// <summary>
        /// Four columns (20/30/30/20) and seven rows. Row 0 is reserved for the "Fuel Species"
        /// label at (0, 0) and the species list at (1, 0) with a span of 5 and 1. That is why
        /// rowmultiplier starts at 1: entry i goes at (i + 1, 1) and its input at (i + 1, 2).
        /// </summary>
        private void PopulateNOXPanel()
        {
            List<string> Panelstringslist = GetNoxPanelStringList();
            if (Panelstringslist.Count <= 0)
                return;

            int noCols = 6;

            _noxPanel.Controls.Clear();
            _noxPanel.Rows.Clear();
            _noxPanel.Columns.Clear();

            _noxPanel.Columns.Add(TableLayoutSizeType.Percent, 20.0);
            _noxPanel.Columns.Add(TableLayoutSizeType.Percent, 30.0);
            _noxPanel.Columns.Add(TableLayoutSizeType.Percent, 30.0);
            _noxPanel.Columns.Add(TableLayoutSizeType.Percent, 20.0);

            for (int i = 0; i <= noCols; i++)
                _noxPanel.Rows.Add(TableLayoutSizeType.Percent, 10.0);

            int rowmultiplier = 1;
            for (int i = 0; i < Panelstringslist.Count; i++)
            {
                _noxPanel.Controls.Add(_idToLabel[Panelstringslist[i]], i + 1, rowmultiplier);
                _noxPanel.Controls.Add(_idToInputControl[Panelstringslist[i]], i + 1, rowmultiplier + 1);

                
            }
            // The label comes from the owner's GetLabel and is created once, then reused on every
            // rebuild.
            if (!_idToLabel.ContainsKey("Fuel Species"))
            {
                _idToLabel["Fuel Species"] = _dialog.GetLabel("Fuel Species");
            }
            _noxPanel.Controls.Add(_idToLabel["Fuel Species"],0, 0);
            _noxPanel.Controls.Add(_noxSpciesList, 1, 0, 5, 1);

            // The species list is shown only when Prompt is "Yes".
            if(_idToCombo["Prompt"].Text =="Yes")
                _noxSpciesList.Visible = true;
            else
                _noxSpciesList.Visible = false;

        }

        /// <summary>
        /// Same pattern as the mixture panel: three columns (30/30/40) and seven 10% rows. Entry i
        /// goes at (i + 1, 0) and its input at (i + 1, 1).
        /// </summary>
        private void PopulateSootPanel()
        {
            List<string> Panelstringslist = GetSootPanelStringList();
            if (Panelstringslist.Count <= 0)
                return;

            int noCols = 6;

            _sootPanel.Controls.Clear();
            _sootPanel.Rows.Clear();
            _sootPanel.Columns.Clear();

            _sootPanel.Columns.Add(TableLayoutSizeType.Percent, 30.0);
            _sootPanel.Columns.Add(TableLayoutSizeType.Percent, 30.0);
            _sootPanel.Columns.Add(TableLayoutSizeType.Percent, 40.0);

            for (int i = 0; i <= noCols; i++)
                _sootPanel.Rows.Add(TableLayoutSizeType.Percent, 10.0);

            int rowmultiplier = 0;
            for (int i = 0; i < Panelstringslist.Count; i++)
            {
                _sootPanel.Controls.Add(_idToLabel[Panelstringslist[i]], i + 1, rowmultiplier);
                _sootPanel.Controls.Add(_idToInputControl[Panelstringslist[i]], i + 1, rowmultiplier + 1);


            }
        }
        /// <summary>
        /// Shared by the Thermal, Prompt and Fuel combos. Each change rebuilds the NOx layout.
        /// </summary>
        private void pathway_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            PopulateNOXPanel();

        }

        private void sootModel_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
        {
            PopulateSootPanel();

        }

        /// <summary>
        /// Refills the Fuel combo and the NOx species list from the owner's current species while
        /// keeping what the user had. It applies only to operation 5 and only when the Fuel combo
        /// exists.
        /// </summary>
        public void RefreshPolutantSpeciesControls()
        {
            if (_operation != 5)
                return;
            List<string> listofspecies = new List<string>();
            listofspecies = _dialog.GetSpeciesList();
            if (!_idToCombo.ContainsKey("Fuel"))
                return;
            // The previous fuel text and species selection are captured before the lists are
            // cleared, because clearing discards them.
            string currentTex = _idToCombo["Fuel"].Text;
            List<string> currentspeciesfuel = new List<string>();

            foreach (ListBoxItem item in _noxSpciesList.SelectedItems)
            {

                currentspeciesfuel.Add(item.Text);
            }
            

            _noxSpciesList.Items.Clear();
            _idToCombo["Fuel"].Clear();
            for (int i = 0; i < listofspecies.Count; i++)
            {
                ListBoxItem item = new ListBoxItem(listofspecies[i]);
                _noxSpciesList.Items.Add(item);
                _idToCombo["Fuel"].AddItem(listofspecies[i]);
               
            }
            // With an empty species list, both controls stay empty and nothing is selected.
            if (listofspecies.Count > 0)
            {
                _idToCombo["Fuel"].setItem(currentTex);
                IList<int> selectedIndex = new List<int>();

                for (int i = 0; i < currentspeciesfuel.Count;i++)
                {
                    if (_noxSpciesList.Items.Contains(currentspeciesfuel[i]))
                    {
                        selectedIndex.Add(_noxSpciesList.Items.IndexOf(currentspeciesfuel[i]));
                    }
                   
                }
                // Previous species that are still present are reselected, and if none survive the
                // first species is selected. If "a" and "b" were selected and only "b" remains, at
                // index 3, the selection becomes [3]; if neither remains, it becomes [0].
                if (selectedIndex.Count <= 0)
                {
                    selectedIndex.Add(0);

                }
                _noxSpciesList.SelectIndices(selectedIndex);
            }
          
        }
        /// <summary>
        /// Thermal and Prompt are always listed. Post Iterations is added when either is "Yes", and
        /// the carbon number and equivalence ratio only when Prompt is "Yes". Thermal "Yes" with
        /// Prompt "No" gives three entries; Prompt "Yes" gives five.
        /// </summary>
        private List<string> GetNoxPanelStringList()
        {
            List<string> Columanlist = new List<string>();
            Columanlist.Add("Thermal");
            Columanlist.Add("Prompt");
            if (_idToCombo["Prompt"].Text == "Yes" || _idToCombo["Thermal"].Text == "Yes")
            {
                if (_idToCombo["Prompt"].Text == "Yes")
                {
                    Columanlist.Add("Fuel Carbon Number(Nox)");
                    Columanlist.Add("Equivalence Ratio");
                

                }
                Columanlist.Add("Number of Post Iterations");



            }
           
           
          
            return (Columanlist);
        }
        /// <summary>
        /// Only "Moss-Brookes" adds the three fuel fields. "Off" shows the model combo alone.
        /// </summary>
        private List<string> GetSootPanelStringList()
        {
            List<string> Columanlist = new List<string>();
           
            Columanlist.Add("Soot Model");
            if (_idToCombo["Soot Model"].Text == "Moss-Brookes")
            {
              
                Columanlist.Add("Fuel");
                Columanlist.Add("Fuel Carbon Number(Soot)");
                Columanlist.Add("Fuel Hydrogen Number");



            }
           

            return (Columanlist);
        }


        /// <summary>
        /// Lists the keys to save for the current section. Unlike the layout lists, it includes
        /// every key of the section whatever the current selections are, so hidden fields are saved
        /// as well. Operation 4 gives 2 + 5 = 7 keys.
        /// </summary>
        private List<string> GetPrpertystringList()
        {
            List<string> properyList = new List<string>();
            if (_operation == 1)
            {
                properyList.Add("Material Input");
                properyList.Add("Mixture Material");
                properyList.Add("Chemkin File");
                properyList.Add("Thermal Data File");

            }
            else if (_operation == 2)
            {

                properyList.Add("Flame Speed Model");
                properyList.Add("Turbulent Lenght Scale Constant");
                properyList.Add("Turbulent Flame Speed Constant");
                properyList.Add("Stretch Factor Coefficient");
                properyList.Add("Wall Damping Coefficient");
                properyList.Add("Turbulent Scmidt Number");
                properyList.Add("Ewald Corrector");
                properyList.Add("Blind Modifier");
                properyList.Add("Flame Curvature");
                properyList.Add("C Equation");
                properyList.Add("G Equation");

            }
            else if (_operation == 4)
            {
                properyList.Add("Inert Model");
                properyList.Add("H/C Ratio");
                List<string> Panelstringslist = GetInertCompositionSpeciesStringList();
                if (Panelstringslist.Count <= 0)
                    return(properyList);
                for (int i = 0; i < Panelstringslist.Count; i++)
                {
                    string lid = "InertSpecies-" + Panelstringslist[i];
                    properyList.Add(lid);
                }


            }
            else if (_operation == 3)
            {
                properyList.Add("Number of Unsteady Flamelet");
            }
            else if (_operation == 5)
            {
                properyList.Add("Thermal");
                properyList.Add("Prompt");
                properyList.Add("Fuel Carbon Number(Nox)");
                properyList.Add("Equivalence Ratio");
                properyList.Add("Number of Post Iterations");
                properyList.Add("Soot Model");
                properyList.Add("Fuel");
                properyList.Add("Fuel Carbon Number(Soot)");
                properyList.Add("Fuel Hydrogen Number");
            }



            return (properyList);
        }

        /// <summary>
        /// The two flags act independently. lValue true forces the Chemkin option and locks the
        /// combo; false unlocks it without changing the selection. lFlagChemkin true clears the
        /// Chemkin path in both the text box and the owner and locks the box; false only unlocks
        /// it.
        /// </summary>
        public void SetandDisableMaterialInputForDUFL(bool lValue, bool lFlagChemkin = false)
        {
            if (lValue == true)
            {



               ICUtility.setSelectedValue(_idToCombo["Material Input"], "Chemkin\\Thermal Data File");


                _idToCombo["Material Input"].Enabled = false;

            }
            else
            {
                _idToCombo["Material Input"].Enabled = true;
            }
            if (lFlagChemkin == true)
            {
                ICUtility.setSelectedValue(_idToText["Chemkin File"], "");
                _dialog.SetChemkinFilePath("");
                _idToText["Chemkin File"].Enabled = false;
            }
            else
            {
                _idToText["Chemkin File"].Enabled = true;
            }

        }

        /// <summary>
        /// Writes the section's values into the caller's dictionary. Keys without an input control
        /// are skipped, and entries already in the dictionary under other keys are left alone.
        /// </summary>
        public void SaveSpeciesPropertiesToDictionaty(ref Dictionary<string,string> oDictionary)
       
        {
           
            List<string> proertyliust = GetPrpertystringList();
            for (int i = 0; i < proertyliust.Count; i++)
            {
             
                    if (_idToInputControl.ContainsKey(proertyliust[i]))
                    {

                        Control tempControl = _idToInputControl[proertyliust[i]];

                        // Text boxes and combos store their text. A radio button stores "Yes" when
                        // checked and "No" otherwise.
                        if (tempControl is TextBox)
                        {

                            TextBox lTextbox = (TextBox)tempControl;
                            oDictionary[proertyliust[i]] = lTextbox.Text;


                        }
                        else if (tempControl is ComboBox)
                        {
                            ComboBox lComBobox = (ComboBox)tempControl;
                            oDictionary[proertyliust[i]] = lComBobox.Text;

                        }
                    else if (tempControl.GetType()== typeof(RadioButton))
                        {
                            RadioButton lRadioButton = (RadioButton)tempControl;
                        if (lRadioButton.IsChecked == true)
                            oDictionary[proertyliust[i]] = "Yes";
                        else
                            oDictionary[proertyliust[i]] = "No";

                    }
                    }
                    // A parameter check box is saved under the key plus "|Parameter", as "Checked"
                    // or "UnChecked", for example "Blind Modifier|Parameter" = "UnChecked".
                    if (_idToParaCheckBox.ContainsKey(proertyliust[i]))
                    {
                    if(_idToParaCheckBox[proertyliust[i]].CheckState == CheckState.Checked)
                        oDictionary[proertyliust[i]+"|Parameter"] = "Checked";
                    else
                        oDictionary[proertyliust[i] + "|Parameter"] = "UnChecked";
                }



                
            }

            if (_operation == 5)
            {
                // Selected species are joined with a trailing comma each, so "a" and "b" give
                // "a,b," and no selection gives an empty string. RefreshData drops the empty
                // trailing entry when reading it back.
                string lSpeclist="";
               foreach (ListBoxItem item in _noxSpciesList.SelectedItems)
                {
                    lSpeclist += item.Text + ",";

                }
                oDictionary["NOX Species List"] = lSpeclist;

            }



        }

        private void create_Click(object sender, EventArgs args)
        {
  
        }

        /// <summary>
        /// Reverse of the save. It walks every key in the owner's map, not only the current
        /// section's keys, and applies any key that matches a control.
        /// </summary>
        public void RefreshData()
        {

            Dictionary<string, string> exitingProperyMap = _dialog.GetSpeciesProperties();
          

            foreach (string key in exitingProperyMap.Keys)
            {
                if (_idToInputControl.ContainsKey(key))
                {

                    Control tempControl = _idToInputControl[key];

                    if (tempControl is TextBox)
                    {

                        TextBox lTextbox = (TextBox)tempControl;
                        lTextbox.Text = exitingProperyMap[key];
                        
                        
                    }
                    else if (tempControl is ComboBox)
                    {
                        ComboBox lComBobox = (ComboBox)tempControl;
                        // Combos are set by value through ICUtility.setSelectedValue rather than
                        // by index.
                        ICUtility.setSelectedValue(lComBobox, exitingProperyMap[key]);

                    }
                    else if (tempControl.GetType() == typeof(RadioButton))
                    {
                        RadioButton lRadioButton = (RadioButton)tempControl;
                        // Only the exact string "Yes" checks the radio button. Any other stored
                        // value unchecks it.
                        if (exitingProperyMap[key] == "Yes")
                            lRadioButton.IsChecked = true;
                        else
                            lRadioButton.IsChecked = false;

                    }
                }
                    // Keys containing "Parameter" are split on '|', and the first part names the
                    // check box. Only "Checked" checks it; any other value unchecks it.
                    if(key.Contains("Parameter"))
                    {
                    string[] lkeys = key.Split(new[] { '|' });                
                    if (_idToParaCheckBox.ContainsKey(lkeys[0]))
                    {
                        if (exitingProperyMap[key] == "Checked")
                            _idToParaCheckBox[lkeys[0]].CheckState = CheckState.Checked;
                        else
                            _idToParaCheckBox[lkeys[0]].CheckState = CheckState.Unchecked;
                    }
                }
            }


            // Restores the NOx species selection for operation 5. It returns early if the list
            // does not exist or no selection was stored. Names missing from the list are ignored,
            // and unlike RefreshPolutantSpeciesControls there is no fallback to index 0, so the
            // selection can end up empty.
            if (_operation == 5)
            {
                if (_noxSpciesList == null)
                    return;
                if (!exitingProperyMap.ContainsKey("NOX Species List"))
                    return;
                string lSpecies = exitingProperyMap["NOX Species List"];
                string[] items = lSpecies.Split(new Char[] { ',' },StringSplitOptions.RemoveEmptyEntries);
                IList<int> selectedlist = new List<int>();

                for (int i = 0; i < items.Length; i++)
                {
                    if (_noxSpciesList.Items.Contains(items[i]))
                    {
                        selectedlist.Add(_noxSpciesList.Items.IndexOf(items[i]));
                    }
                }

                _noxSpciesList.SelectIndices(selectedlist);

            }
               
          



        }
       
        /// <summary>
        /// Labels keyed by label text, plus "InertSpecies-" keys and "Fuel Species".
        /// </summary>
        private Dictionary<string,Label> _idToLabel = new Dictionary<string, UI.Toolkit.Label>();
        /// <summary>
        /// Every input control, whatever its type, keyed by the name used in the saved property
        /// map.
        /// </summary>
        private Dictionary<string, Control> _idToInputControl = new Dictionary<string, UI.Toolkit.Control>();
        private Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        private Dictionary<string, TextBox> _idToText = new Dictionary<string, UI.Toolkit.TextBox>();
        /// <summary>
        /// Browse buttons keyed by file label, plus the two flamelet buttons added in
        /// PopulateFlameletParamModel.
        /// </summary>
        private Dictionary<string, Button> _idToButton = new Dictionary<string, UI.Toolkit.Button>();
        private Dictionary<string, RadioButton> _idToRadioButton = new Dictionary<string, UI.Toolkit.RadioButton>();
        private Dictionary<string, string> _textToButton = new Dictionary<string, string>();
        /// <summary>
        /// Shared factory used by the inert composition rows. Other methods create their own
        /// UtilityClass instance.
        /// </summary>
        private UtilityClass _utility = new UtilityClass();
        private TableLayoutPanel _mainPanel;
        private GroupBox _grpFlameSpeed;

        private GroupBox _grpMixtureModel;
        private GroupBox _grpCnGEquation;

        private GroupBox _grpInertModel;
        private GroupBox _grpInertComposition;

        private GroupBox _grpNOx;
        private GroupBox _grpSoot;

        private TableLayoutPanel _flameSpeedPanel;
        private TableLayoutPanel _cngMixturePanel;
        private TableLayoutPanel _cngEquationPanel;
        private TableLayoutPanel _flameleteparamPanel;

        private TableLayoutPanel _inertModelPanel;
        /// <summary>
        /// Holds the species rows and sits inside the Composition group.
        /// </summary>
        private TableLayoutPanel _inertCompositionPanel;

        private TableLayoutPanel _pollutantPanel;
        private TableLayoutPanel _noxPanel;
        private TableLayoutPanel _sootPanel;
        /// <summary>
        /// Replaced by a new instance each time PopulatePollutantPanel runs.
        /// </summary>
        private ListBox _noxSpciesList;
        /// <summary>
        /// Created with the field so that PopulatePollutantPanel can place it and clear its tabs.
        /// </summary>
        TabControl _pollutantTabs = new TabControl();
        /// <summary>
        /// Parameter check boxes. Only "Turbulent Scmidt Number" and "Blind Modifier" have one.
        /// </summary>
        Dictionary<string, CheckBox> _idToParaCheckBox = new Dictionary<string, CheckBox>();
        /// <summary>
        /// One-cell wrapper around the Composition group. It is placed in the operation 4 layout
        /// and shown or hidden by the inert model handler.
        /// </summary>
        TableLayoutPanel _inerCompositionPanel;


    }

}
