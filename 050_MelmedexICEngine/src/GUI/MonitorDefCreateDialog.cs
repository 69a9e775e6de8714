/*
 * Builds a dialog that creates or edits one monitor definition and hands it to the owning settings
 * dialog as a name plus a "key=value;" description. The constructor stores the operation and the
 * owner. Operation 1 adds a Create button; operation 2 adds an OK button and loads the selected
 * monitor. InitializeControls fills dictionaries keyed by label text, and only then does
 * InitializeMainPanel lay those controls out. Selection handlers on the Type, Report Type, Field
 * Variable, Injection Fate and zone controls rebuild the dependent lists and regenerate the
 * suggested name. GetSavingString writes the description and RefreshData parses the same format
 * back into the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

// Class:
//    MonitorDefCreateDialog 
// Description:
//    Defines how a monitor create / edit dialog behaves, and has a couple of UI
//    components optimized for setting up ice monitors.
// Base Class:
//    Melmedex.UI.Toolkit.Dialog

namespace Melmedex.ICEngine.GUI
{
   public class MonitorDefCreateDialog: Melmedex.UI.Toolkit.Dialog
   {
           #region Class Member Variables

      /// <summary>
      /// Owning settings dialog. Every label, button, combo and text box here comes from it, and it
      /// also supplies the injection list, the monitor selected for editing, and the monitor list
      /// that receives the result.
      /// </summary>
      BCSettingDialog _dialog;
      /// <summary>
      /// Mode flag read throughout. 1 gives the Create button. 2 gives the OK button, loads the
      /// selected monitor and stops SetName from overwriting the loaded name.
      /// </summary>
      int _operation;
      /// <summary>
      /// Starting dialog size. BuildDialog also derives the main panel limits from these: at most
      /// 450 by 400 and at least 75 smaller each way, 375 by 325.
      /// </summary>
      int initWidth=450;
      int initHeight=400;

      // Main Panel
      TableLayoutPanel _mainPanel;
      /// <summary>
      /// Holds the Point X, Point Y, Point Z and Radius inputs; it takes the zone list's place in
      /// _zonePanel when the type is neither Volume, Surface nor DPM Monitor.
      /// </summary>
      TableLayoutPanel _pointMonitorPanel;
      /// <summary>
      /// Holds Name, Type and the type-dependent property inputs; PopulateMonitorPanel rebuilds its
      /// grid on each type change.
      /// </summary>
      TableLayoutPanel _monitorpanel;
      /// <summary>
      /// Single-cell container showing the zone list or the point panel, whichever
      /// typechanged_Changed adds.
      /// </summary>
      TableLayoutPanel _zonePanel;

      /// <summary>
      /// All four dictionaries are keyed by label text ("Type", "Name", "Report Type", ...).
      /// _idToInputControl holds every input whatever its kind and drives layout, saving and
      /// loading; _idToCombo and _idToText hold the same controls by their concrete type. Any key
      /// read before InitializeControls has run throws.
      /// </summary>
      Dictionary<string, Label>_idToLabel=new Dictionary<string, Label>();
      Dictionary<string, Control> _idToInputControl=new Dictionary<string, Control>();
      Dictionary<string, ICEComboBox> _idToCombo=new Dictionary<string, ICEComboBox>();
      Dictionary<string, TextBox> _idToText=new Dictionary<string, TextBox>();
      /// <summary>
      /// Lists zones, plane views or injections depending on the type; its selection is saved as
      /// the "zones" entry and, for DPM monitors, feeds the generated name.
      /// </summary>
      ListBox _monitorNSList;
      /// <summary>
      /// Keys in use are "Apply" (create mode), "Edit" (edit mode) and "Cancel".
      /// </summary>
      Dictionary<string, Button>_idToButton=new Dictionary<string, Button>();
      UtilityClass _utility = new UtilityClass();
      #endregion // Class Member Variables

      #region Constructors

      // Function: MonitorDefCreateDialog
      //
      // Description: Constructor.  Performs all object initialization for
      //  a MonitorDefCreateDialog.
      //
      public MonitorDefCreateDialog(int Operation,BCSettingDialog dialog)
      {
         // Both fields must be set before BuildUI, since building the controls asks _dialog for
         // them and the layout branches on _operation.
         _dialog = dialog;
         _operation = Operation;
         Location = new Point( 100, 150 );
         BuildUI();// Call our member to build the UI.

      }

      /// <summary>
      /// Chains to the main constructor in create mode with no owning dialog.
      /// </summary>
      public MonitorDefCreateDialog():this(1,null)
      {


      }
     #endregion // Constructors

      #region Member Functions

        // Function: BuildUI
      //
      // Description: Private member function to build the UI for the dialog.
      //
      private void BuildUI()
      {
         Text = "Monitor Definition";
        Size= new Size(initWidth,initHeight);
         // InitializeControls has to run first, because the layout code reads the dictionaries and
         // panels it creates.
         InitializeControls();
         BuildDialog();
      }

      void DetermineButtonState()
      {


      }
   
      // Function: BuildDialog()
      //
      // Description: Private member function to assemble the contents of
      //              the dialog.
      //
      private void BuildDialog()
      {
          _mainPanel = InitializeMainPanel(); // Initialize main panel.

          // Keeps the main panel between 375 by 325 and 450 by 400 for the initial 450 by 400
          // size.
          Size max = new Size();
          Size min = new Size();
          max.Height = initHeight;
          max.Width = initWidth;
          min.Height = initHeight - 75;
          min.Width = initWidth - 75;
          _mainPanel.MaximumSize = max;
          _mainPanel.MinimumSize = min;
          SetControl(_mainPanel);
      }

        // Function: InitializeMainPanel
      //
      // Description: Private member function to initialize the main panel
      //              return - A TableLayoutPanel with several rows and columns
      //              controls added in the appropriate locations.
      //
      private TableLayoutPanel InitializeMainPanel()
      {
         // In this toolkit's Controls.Add(control, a, b) the first index is the row and the second
         // the column. The monitor panel shows this: its labels go to rows 0 to 3 of column 0,
         // with their inputs in column 1 of a two-column grid.
         TableLayoutPanel mainPanel = new TableLayoutPanel();

         // Panel must be at least 1x1
         mainPanel.Columns.Add( TableLayoutSizeType.Percent, 5 );
         mainPanel.Columns.Add( TableLayoutSizeType.Percent, 37);
         mainPanel.Columns.Add( TableLayoutSizeType.Percent, 58 );

         // Add four rows.
         mainPanel.Rows.Add( TableLayoutSizeType.Percent, 5 );
         mainPanel.Rows.Add(TableLayoutSizeType.Percent, 60);
         mainPanel.Rows.Add(TableLayoutSizeType.Percent, 40);
         mainPanel.Rows.Add( TableLayoutSizeType.Percent, 15 );

         // count is the column here. The zones label goes to row 0 and the zone panel below it to
         // row 1, both in column 1; after the increment the monitor panel takes row 1, column 2,
         // to their right.
         int count=1;
         _idToLabel["zones"]=_dialog.GetLabel("Zones");
         mainPanel.Controls.Add(_idToLabel["zones"], 0, count);
         _zonePanel.Columns.Add( TableLayoutSizeType.Percent, 100 );
         _zonePanel.Rows.Add(TableLayoutSizeType.Percent, 100);
         mainPanel.Controls.Add(_zonePanel, 1, count);

        
        
         count++;
         mainPanel.Controls.Add(_monitorpanel,1,count);//There add the monitor panel


         _zonePanel.Controls.Add(_monitorNSList);

         // In edit mode the saved values are loaded once before the lists are built, so the
         // populate calls below read the saved Type.
         if(_operation==2)
         {

            RefreshData();

         }

         // Order matters. PopulateMonitorPanel and RefreshReportType read the Type text, and
         // RefreshFieldVariable reads the Report Type that RefreshReportType has just reset to its
         // first entry.
         PopulateMonitorPanel();//Then add things to the monitor panel
         PopulatePointMonPanel();
         RefreshReportType();
         RefreshFieldVariable();
         PopulateZoneList();



       // The refreshes above reset Report Type to index 0 and clear and refill the zone list.
       // Loading the saved values a second time restores them and selects zones that now exist in
       // the list.
       if(_operation==2)
         {

            RefreshData();

         }
         // Add the OK / Cancel panel to the bottom row of the panel.
         mainPanel.Controls.Add(InitializeOkButtonPanel(), 3, 0, 1, 3);

         return mainPanel;
      }


        // Function:InitializeOkButtonPanel
//
// Description: Private member function to create a panel with the
//              create or OK button and the close button.
private TableLayoutPanel InitializeOkButtonPanel() {

    // Two rows (70/30) and five columns (30/5/30/5/30). The mode button sits at row 0, column 0
    // and Close at row 0, column 4, with the narrow columns as spacing.
    TableLayoutPanel ButtonPanel = new TableLayoutPanel();

    ButtonPanel.Rows.Add(TableLayoutSizeType.Percent, 70);
    ButtonPanel.Rows.Add(TableLayoutSizeType.Percent, 30);
    ButtonPanel.Columns.Add(TableLayoutSizeType.Percent, 30);
    ButtonPanel.Columns.Add(TableLayoutSizeType.Percent, 5);
    ButtonPanel.Columns.Add(TableLayoutSizeType.Percent, 30);
    ButtonPanel.Columns.Add(TableLayoutSizeType.Percent, 5);
    ButtonPanel.Columns.Add(TableLayoutSizeType.Percent, 30);


    // Create mode wires the button to apply_Click, which adds the monitor but leaves the dialog
    // open.
    if (_operation == 1) {
        _idToButton["Apply"] = _dialog.GetButton("Create");

        _idToButton["Apply"].Click +=this.apply_Click ;
        ButtonPanel.Controls.Add(_idToButton["Apply"], 0, 0);
    }
    // Edit mode uses an OK button whose handler replaces the monitor and closes on success; any
    // other operation value gets only the Close button.
    if(_operation==2)
    {
        _idToButton["Edit"] = _dialog.GetButton("OK");
        _idToButton["Edit"].Click +=edit_Click ;
        
        ButtonPanel.Controls.Add(_idToButton["Edit"], 0, 0);
    }
    _idToButton["Cancel"] = _dialog.GetButton("Close");
    _idToButton["Cancel"].Click +=cancel_Click ;
    ButtonPanel.Controls.Add(_idToButton["Cancel"], 0, 4);
    return ButtonPanel;
}



// Function: cancel_Click
//
// Description: Private member function for the cancel button click event.
//              Simply closes the dialog.
//
void cancel_Click( object sender, Melmedex.UI.Toolkit.EventArgs args )
{
  
    Close();

}




/// <summary>
/// Rebuilds the Report Type choices for the current Type and selects the first. When
/// GetReportTypeString returns nothing, as for DPM Monitor, the combo keeps its previous items and
/// selection.
/// </summary>
void RefreshReportType()
{


    List<string> reporttypestrings = GetReportTypeString();
    if (reporttypestrings.Count <= 0)
    {
        return;
    }

    _idToCombo["Report Type"].Clear();
    for (int i = 0; i < reporttypestrings.Count; i++)
    {
        _idToCombo["Report Type"].AddItem(reporttypestrings[i]);
    }
    // For example, Type "Volume" ends with "Volume Integral" selected, while "Surface" or "Probe"
    // ends with "Integral".
    _idToCombo["Report Type"].SelectedIndex = 0;
}

/// <summary>
/// Refills the Field Variable choices without choosing a selection; AddandSetNewVariable selects
/// one afterwards.
/// </summary>
void RefreshFieldVariableList()
{

    _idToCombo["Field Variable"].Clear();
    List<string> quantilist = GetFieldVariableString();
    for (int i = 0; i < quantilist.Count; i++)
    {
        _idToCombo["Field Variable"].AddItem(quantilist[i]);
    }
}
/// <summary>
/// Report types that name a quantity themselves disable Field Variable, and SetName then leaves it
/// out of the name. For example, "Mass Flow Rate" gives "mass-flow-rate-mon".
/// </summary>
void RefreshFieldVariable()
{
    string reporttype = _idToCombo["Report Type"].Text;
    if (reporttype == "Mass Flow Rate" || reporttype == "Volume" || reporttype == "Mass" || reporttype == "Volume Flow Rate")
    {
        _idToCombo["Field Variable"].Enabled = false;
    }
    else
    {
        
        _idToCombo["Field Variable"].Enabled = true;
    }

}
/// <summary>
/// Volume gets eight report types and Surface and Probe share six. Any other type, such as DPM
/// Monitor, gets an empty list.
/// </summary>
List<string> GetReportTypeString()
{
    List<string> reportoptions = new List<string>();
    if (_idToCombo["Type"].Text == "Volume")
    {
        reportoptions.Add("Volume Integral");
        reportoptions.Add("Max");
        reportoptions.Add("Min");
        reportoptions.Add("Volume-Average");
        reportoptions.Add("Mass-Average");
        reportoptions.Add("Mass Integral");
        reportoptions.Add("Volume");
        reportoptions.Add("Mass");

    }
    else if (_idToCombo["Type"].Text == "Surface" || _idToCombo["Type"].Text == "Probe")
    {


        reportoptions.Add("Integral");
        reportoptions.Add("Flow Rate");
        reportoptions.Add("Mass Flow Rate");
        reportoptions.Add("Volume Flow Rate");
        reportoptions.Add("Area-Weighted Average");
        reportoptions.Add("Mass-Weighted Average");

    }



    return reportoptions;
}

/// <summary>
/// Seven fixed quantities come first, then solution-type extras, then the extra "Monitor"
/// variables, with "New Variable" always last so that picking it can open the add-variable dialog.
/// </summary>
List<string> GetFieldVariableString()
{
    var fieldOptions = new List<string>();



    fieldOptions.Add("Pressure");

    fieldOptions.Add("Density");

    fieldOptions.Add("Temperature");

    fieldOptions.Add("Velocity");

    fieldOptions.Add("Turbulent Kinetic Energy");

    fieldOptions.Add("Turbulent Dissipation Rate");

    fieldOptions.Add("Cell Equivolume Skew");

    if (ICUtility.getsolutionType() == (int)ICUtility.solutionTypeEnum.DPM)
    {
        fieldOptions.Add("Phi");
    }
    // Adds one entry per swirl plane, numbered from 1: three planes give Swirl1, Swirl2 and
    // Swirl3.
    if (ICUtility.getsolutionType() == (int)ICUtility.solutionTypeEnum.SWIRL)
    {
        List<string> Planenames = ICUtility.GetSwirlPlaneListstring();
        for (int i = 0; i < Planenames.Count; i++)
        {
            fieldOptions.Add("Swirl" + (i + 1));
        }

    }
    List<string> extravaribales = ICUtility.getExtraVariableList("Monitor");
    for (int i = 0; i < extravaribales.Count; i++)
    {
        fieldOptions.Add(extravaribales[i]);
    }
    fieldOptions.Add("New Variable");
    return fieldOptions;
}


/// <summary>
/// Clearing rows and columns first lets repeated calls rebuild the grid instead of adding to it.
/// </summary>
void PopulatePointMonPanel()
{
    List<string> pointmonitorproperty = new List<string>();
    pointmonitorproperty.Add("Point X");
    pointmonitorproperty.Add("Point Y");
    pointmonitorproperty.Add("Point Z");
    pointmonitorproperty.Add("Radius");


    _pointMonitorPanel.Rows.Clear();
    _pointMonitorPanel.Columns.Clear();



    int nProperty=5;
    int step = 100 / nProperty;
  
    _pointMonitorPanel.Columns.Add(TableLayoutSizeType.Percent, 40);
    _pointMonitorPanel.Columns.Add(TableLayoutSizeType.Percent, 40);
    _pointMonitorPanel.Columns.Add(TableLayoutSizeType.Percent, 20);

    // "<=" yields nProperty + 1 rows, six of 10% each.
    for (int i = 0; i <= nProperty; i++)
    {

    
        _pointMonitorPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 10);

    }



    int count = 0;
    // Property i goes to row i, with its label in column 0 and its input in column 1, so the four
    // point properties fill rows 0 to 3.
    for (int i = 0; i < pointmonitorproperty.Count; i++)
    {
        _pointMonitorPanel.Controls.Add(_idToLabel[pointmonitorproperty[i]], i, count);
        _pointMonitorPanel.Controls.Add(_idToInputControl[pointmonitorproperty[i]], i, count + 1);
    }
}
/// <summary>
/// Rebuilds the property grid for the current Type. Every key returned by GetMonitorPropertyString
/// must already exist in _idToLabel and _idToInputControl.
/// </summary>
void PopulateMonitorPanel()
{
    List<string> thepropertyconfig = GetMonitorPropertyString();

    _monitorpanel.Rows.Clear();
    _monitorpanel.Columns.Clear();



    int nProperty = 4;
    // step is 100 / 4 = 25, so each of the five rows gets 25%.
    int step = 100 / nProperty;
    //always need a zero one for the header
    _monitorpanel.Columns.Add(TableLayoutSizeType.Percent, 40);
    _monitorpanel.Columns.Add(TableLayoutSizeType.Percent, 60);

    for (int i = 0; i <= nProperty; i++)
    {

        //just to points position row, percent

        _monitorpanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, step);

    }


    int count = 0;
    for (int i = 0; i < thepropertyconfig.Count; i++)
    {
        _monitorpanel.Controls.Add(_idToLabel[thepropertyconfig[i]], i, count);
        _monitorpanel.Controls.Add(_idToInputControl[thepropertyconfig[i]], i, count + 1);
    }

   
}

/// <summary>
/// Name and Type always appear. A DPM Monitor adds only Injection Fate; every other type adds
/// Report Type and Field Variable, giving three or four entries.
/// </summary>
List<string> GetMonitorPropertyString()
{
// the monitor list panel
    List<string> thepropertyconfig = new List<string>();

    thepropertyconfig.Add("Name");
    thepropertyconfig.Add("Type");

    if (_idToCombo["Type"].Text == "DPM Monitor")
    {
        thepropertyconfig.Add("Injection Fate");

    }
    else
    {
        thepropertyconfig.Add("Report Type");

        thepropertyconfig.Add("Field Variable");

    }


    return thepropertyconfig;

}



/// <summary>
/// Report types and the property grid are rebuilt first, then the zone area is switched. Volume and
/// Surface show a multi-select zone list, DPM Monitor a single-select injection list, and any other
/// type the point panel. SetName runs last so the name uses the refreshed values.
/// </summary>
void typechanged_Changed( object sender, ComboBoxSelectionChangedEventArgs args )
{
    RefreshReportType();
    PopulateMonitorPanel();
    if (_idToCombo["Type"].Text == "Volume" || _idToCombo["Type"].Text == "Surface")
    {
        PopulateZoneList();
        _monitorNSList.Visible = true;
        _pointMonitorPanel.Visible = false;
        _monitorNSList.IsMultiSelectable = true;
        _zonePanel.Controls.Add(_monitorNSList);
        PopulateZoneList();


        _idToLabel["zones"].Text = "Zones";

    }
    else if( _idToCombo["Type"].Text == "DPM Monitor")
    {
        _idToLabel["zones"].Text = "Injection";
        _monitorNSList.Visible = true;
        _pointMonitorPanel.Visible = false;
        // A DPM name uses only one injection, so only one may be selected.
        _monitorNSList.IsMultiSelectable = false;

        _zonePanel.Controls.Add(_monitorNSList);
        PopulateZoneList();
    }
    else
    {
        _idToLabel["zones"].Text = "Probe Definition";
        // PopulateZoneList matches no branch for this type and leaves the list empty, so the saved
        // "zones" entry is empty.
        PopulateZoneList();
        _monitorNSList.Visible = false;
        _pointMonitorPanel.Visible = true;
        _zonePanel.Controls.Add(_pointMonitorPanel);

        

        }
     SetName();


}

void injectionFate_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
{
    SetName();

}
/// <summary>
/// Only a DPM name includes the selected injection, so other types ignore selection changes here.
/// </summary>
void injection_Changed( object sender, ListBoxSelectionChangedEventArgs args )
{

    if (_idToCombo["Type"].Text != "DPM Monitor")
        return;


    SetName();
}
/// <summary>
/// The enabled state must be updated before SetName, which checks it to decide whether to append
/// the field variable.
/// </summary>
void reporttypechanged_Changed( object sender, ComboBoxSelectionChangedEventArgs args )
{
  
    RefreshFieldVariable();
    SetName();
}
/// <summary>
/// The name is regenerated even for "New Variable"; choosing it then opens AddQuanityDialog modally
/// with this dialog and the owner.
/// </summary>
void fieldvariablechanged_Changed( object sender, ComboBoxSelectionChangedEventArgs args )
{


    SetName();
    if (_idToCombo["Field Variable"].Text == "New Variable")
    {
        AddQuanityDialog newdialog = new AddQuanityDialog(1, this,_dialog);

        newdialog.ShowDialog();
    }

}



/// <summary>
/// Volume lists fluid named selections, Surface wall named selections plus post plane views, and
/// DPM Monitor the injections plus "all-injections". Any other type lists nothing. The result is
/// sorted before it is shown.
/// </summary>
void PopulateZoneList()
{
    _monitorNSList.Items.Clear();
    List<string> zonenames = new List<string>();

    if (_idToCombo["Type"].Text == "Volume")
    {
        zonenames = ICUtility.GetNSList((int)ICUtility.nsTypeEnum.FLUID, null); //only nodal based variables

    }
    else if (_idToCombo["Type"].Text == "Surface")
    {
        zonenames = ICUtility.GetNSList((int)ICUtility.nsTypeEnum.WALL, null); //only nodal based variables

        List<string> planenames = ICUtility.GetPostPlaneViewList();
        for (int i = 0; i < planenames.Count; i++)
        {
            zonenames.Add(planenames[i]);
        }
    }
    else if( _idToCombo["Type"].Text == "DPM Monitor" )
    {
        //dpm monitor
        zonenames = _dialog.GetInjectionList();
        zonenames.Add("all-injections");
    }


    zonenames.Sort();
    for (int i = 0; i < zonenames.Count; i++)
    {
        _monitorNSList.Items.Add(zonenames[i]);
    }
 
}
/// <summary>
/// Creates every label and input and stores them under the label text. The blocks below take their
/// keys from labelnames through cindex, in order: Type, Name, Report Type, Field Variable,
/// Injection Fate, then the four point inputs. Reordering the list without reordering the blocks
/// attaches controls to the wrong keys.
/// </summary>
void InitializeControls()
{
   
    List<string> labelnames = new List<string>();

    labelnames.Add("Type");
    labelnames.Add("Name");
    labelnames.Add("Report Type");
    labelnames.Add("Field Variable");
    labelnames.Add("Injection Fate");

    labelnames.Add("Point X");
    labelnames.Add("Point Y");
    labelnames.Add("Point Z");
    labelnames.Add("Radius");


    //zone list is a list box
    for (int i = 0; i < labelnames.Count; i++)
    {
        _idToLabel[labelnames[i]] = _dialog.GetLabel(labelnames[i]);
    }




    List<string> typeoptions = new List<string>();

    int cindex = 0;





    typeoptions.Clear();
    typeoptions.Add("Volume");
    typeoptions.Add("Surface");
    typeoptions.Add("Probe");

    // DPM Monitor is offered only when the solution type is DPM.
    if (ICUtility.getsolutionType() == (int)ICUtility.solutionTypeEnum.DPM)
    {
        typeoptions.Add("DPM Monitor");
    }


    // The Type combo must exist before GetReportTypeString is called below, because that method
    // reads its text.
    _idToCombo[labelnames[cindex]] = _dialog.GetCombo(typeoptions);
    _idToCombo[labelnames[cindex]].SelectionChanged += this.typechanged_Changed;

    _idToInputControl[labelnames[cindex]] = _idToCombo[labelnames[cindex]];

    cindex++;




    _idToText[labelnames[cindex]] = _dialog.GetTextBox("");
    _idToInputControl[labelnames[cindex]] = _idToText[labelnames[cindex]];
    cindex++;
    typeoptions.Clear();

    typeoptions = GetReportTypeString();

    _idToCombo[labelnames[cindex]] = _dialog.GetCombo(typeoptions);
    _idToCombo[labelnames[cindex]].SelectionChanged += this.reporttypechanged_Changed;

    _idToInputControl[labelnames[cindex]] = _idToCombo[labelnames[cindex]];
    cindex++;

    typeoptions.Clear();

    typeoptions = GetFieldVariableString();
    _idToCombo[labelnames[cindex]] = _dialog.GetCombo(typeoptions);
    _idToCombo[labelnames[cindex]].SelectionChanged += this.fieldvariablechanged_Changed;

    _idToInputControl[labelnames[cindex]] = _idToCombo[labelnames[cindex]];
    cindex++;

    typeoptions.Clear();

    typeoptions.Add("influid-mass");
    typeoptions.Add("injected-mass");
    typeoptions.Add("vapor-mass");

    _idToCombo[labelnames[cindex]] = _dialog.GetCombo(typeoptions);
    _idToCombo[labelnames[cindex]].SelectionChanged += this.injectionFate_Changed;

    _idToInputControl[labelnames[cindex]] = _idToCombo[labelnames[cindex]];
    cindex++;



    _idToText[labelnames[cindex]] = _dialog.GetTextBox("0",true);
    _idToInputControl[labelnames[cindex]] = _idToText[labelnames[cindex]];
    cindex++;


    _idToText[labelnames[cindex]] = _dialog.GetTextBox("0", true);
    _idToInputControl[labelnames[cindex]] = _idToText[labelnames[cindex]];
    cindex++;

    _idToText[labelnames[cindex]] = _dialog.GetTextBox("0", true);
    _idToInputControl[labelnames[cindex]] = _idToText[labelnames[cindex]];
    cindex++;


    _idToText[labelnames[cindex]] = _dialog.GetTextBox("0", true);
    _idToInputControl[labelnames[cindex]] = _idToText[labelnames[cindex]];
    cindex++;

    // The zone list and the three panels are created last; InitializeMainPanel and the populate
    // methods use them, so this method must run before those.
    _monitorNSList = new ListBox();
    _monitorNSList.IsMultiSelectable = true;

    _monitorNSList.SelectionChanged += this.injection_Changed;


    _pointMonitorPanel = new TableLayoutPanel();
    _zonePanel = new TableLayoutPanel();
    _monitorpanel = new TableLayoutPanel();

}

/// <summary>
/// Suggests a name in create mode only; in edit mode the loaded name is kept.
/// </summary>
private void SetName()
{
    if (_operation == 2)
        return;

    string thename = "";
    if (_idToCombo["Type"].Text != "DPM Monitor")
    {
        string reporttype = _idToCombo["Report Type"].Text;
        reporttype = reporttype.ToLower();
        reporttype = reporttype.Replace(" ", "-");

        // Report type and field variable are lowercased, with spaces turned into hyphens. For
        // example, "Area-Weighted Average" with "Turbulent Kinetic Energy" becomes
        // "area-weighted-average-turbulent-kinetic-energy-mon".
        string n = reporttype;
        if (_idToCombo["Field Variable"].Enabled == true)
        {
            string quantity = "-" + _idToCombo["Field Variable"].Text;
            quantity = quantity.ToLower();
            quantity = quantity.Replace(" ", "-");

            n += quantity;
        }

        thename = n + "-mon";
    }
    else
    {
        // A DPM name joins the injection fate as shown, the first selected injection and "-mon",
        // for example "vapor-mass-all-injections-mon". With nothing selected it is
        // "vapor-mass-mon".
        string monitorzone = "";
        if (_monitorNSList.SelectedItems.Count > 0)
        {
            monitorzone = _monitorNSList.SelectedItems[0].Text;
            monitorzone =  "-"+monitorzone;
        }
          thename = _idToCombo["Injection Fate"].Text + monitorzone + "-mon";
    }

    //clean up the name for xml format
    thename = thename.Replace("<", "-");
    thename = thename.Replace(">", "-");
    // The generated name overwrites whatever the user typed in the Name box.
    _idToText["Name"].Text = thename;
}

/// <summary>
/// Lists the keys written into the description, in order. Name is left out because it is saved
/// separately, and all eight keys are written whatever the type.
/// </summary>
List<string> GetPrpertystringList()
{
    List<string> propertylists = new List<string>();


    propertylists.Add("Type");

    propertylists.Add("Report Type");

    propertylists.Add("Field Variable");
    propertylists.Add("Injection Fate");

    propertylists.Add("Point X");
    propertylists.Add("Point Y");
    propertylists.Add("Point Z");
    propertylists.Add("Radius");

    return propertylists;

}
    // Function: create_Click
    //
    // Description: Private member function that adds the monitor to the
    //              monitor list and closes the dialog.
    //
    void create_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
    {
        //get value from ui : 
        string name = "";
        // name and yString are filled by GetSavingString; yString must start empty because the
        // description is appended to it.
        string yString = "";
        GetSavingString(ref name, ref yString);




        if (!ICUtility.checkName(name))
        {
            MessageBox.Show(" The name cannot begin with a digit.");
            return;
        }


        // addtoMonitorList signals an existing name with -1, and the dialog closes only when the
        // add succeeds.
        int succ = _dialog.addtoMonitorList(name, yString);
        if (succ == -1)
        {
            MessageBox.Show("Monitor with this name already exists");
            return;

        }
        Close();
    }
    void apply_Click( object sender, Melmedex.UI.Toolkit.EventArgs args )
    {
    
   //get value from above list : 

        //two parts : discrption + yList;

        string name = "";
        string yString = "";
       
        // A zone or injection must be selected unless the type is Probe, whose position comes from
        // the point inputs.
        if (_monitorNSList.SelectedItems.Count == 0 && this._idToCombo["Type"].Text!="Probe")
        {
            MessageBox.Show("Zone not selected");
            return;

        }

      
        GetSavingString(ref name, ref yString);
        if (!ICUtility.checkName(name))
        {
            MessageBox.Show(" The name cannot begin with a digit.");
            return;
        }
        // SetName already replaces these characters, but a typed name can still contain them.
        if (name.Contains("<") || name.Contains(">"))
        {
            MessageBox.Show("Name can not contain characters '<' or '>'.");
            return;
          
        }
        // The dialog stays open both after success and after a duplicate; only the Close button
        // closes it.
        int succ=_dialog.addtoMonitorList(name, yString);

        if(succ==-1)
        {
           MessageBox.Show("Monitor with this name already exists");
        }
 
    }



    // Function: edit_Click
    //
    // Description: Private member function for the Ok button in edit mode.
    //              Stores the edited monitor and closes the dialog.
    //
    void edit_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
    {

        //get value from above list : 

        //two parts : discrption + yList;

        string name = "";
        string yString = "";

        // Runs the same checks as apply_Click, but this handler replaces the monitor through
        // editMonitorList and closes on success.
        if (_monitorNSList.SelectedItems.Count == 0 && this._idToCombo["Type"].Text != "Probe")
        {
            MessageBox.Show("Zone not selected");
            return;

        }


        GetSavingString(ref name, ref yString);
        if (!ICUtility.checkName(name))
        {
            MessageBox.Show(" The name cannot begin with a digit.");
            return;
        }
        if (name.Contains("<") || name.Contains(">"))
        {
            MessageBox.Show("Name can not contain characters '<' or '>'.");
            return;
        }
        // editMonitorList also signals a name clash with -1, which keeps the dialog open.
        int succ = _dialog.editMonitorList(name, yString);

        if (succ == -1)
        {
            MessageBox.Show("Monitor with this name already exists");
            return;

        }
  
        Close();
    }

    /// <summary>
    /// Appends to oDiscription, producing for example "Type=Volume;Report Type=Max;Field
    /// Variable=Pressure;Injection Fate=influid-mass;Point X=0;Point Y=0;Point
    /// Z=0;Radius=0;zones=fluid1,fluid2,;". Every zone is followed by a comma, the last one
    /// included, and with no selection the entry is "zones=;". RefreshData parses this format, so
    /// both must change together.
    /// </summary>
    void GetSavingString(ref string oName, ref string oDiscription)
    {

        oName = _idToText["Name"].Text;

        List<string> propertylists = GetPrpertystringList();

        for (int i = 0; i < propertylists.Count; i++)
        {

            oDiscription = oDiscription + propertylists[i];
            oDiscription = oDiscription + "=";
            var control = _idToInputControl[propertylists[i]];
            if (control is TextBox)
            {
                TextBox textControl = (TextBox)control;
                oDiscription = oDiscription + textControl.Text;
            }
            else if (control is ComboBox)
            {
                ComboBox comboControl = (ComboBox)control;
                oDiscription = oDiscription + comboControl.Text;
            }
            oDiscription = oDiscription + ";";
        }
        oDiscription = oDiscription + "zones=";
        foreach (ListBoxItem x in _monitorNSList.SelectedItems)
        {
            oDiscription = oDiscription + x.Text;
            oDiscription = oDiscription + ",";
        }
        oDiscription = oDiscription + ";";
    }

    /// <summary>
    /// Refills the Field Variable choices and selects iCurrentValue, so a newly added variable
    /// appears and is chosen.
    /// </summary>
    public void AddandSetNewVariable(string iCurrentValue)
    {
        //should call my add quanitis list


        RefreshFieldVariableList();
        //should set the values

        ICUtility.setSelectedValue(_idToCombo["Field Variable"], iCurrentValue);

    }
    /// <summary>
    /// Loads the monitor that the owner reports as selected, parsing the description format that
    /// GetSavingString writes.
    /// </summary>
    void RefreshData()
    {
       
        //here we need to refresh data

        //1. get name and property string from selected item

        string selectedName = "";
        string selectedString = "";

        _dialog.getSelectedMonitorKey(ref selectedName, ref selectedString);
        // An empty description means no monitor is selected; the dialog is closed and nothing is
        // loaded.
        if (selectedString == "")
        {
            MessageBox.Show("No item is selected");
            this.Close();
            return;
        }


        _idToText["Name"].Text = selectedName;

        string s = selectedString;

        // Splitting on ';' leaves an empty last piece after the final ';', which the length check
        // below skips.
        foreach (string startValue in s.Split(';'))
        {
            string[] startValueSplit = startValue.Split('=');

            // Pieces without "=" are skipped; for the others only the text between the first and
            // second "=" is used.
            if (startValueSplit.Length < 2)
                continue;
            // Keys with no input control, such as "zones", skip this step; ComboBox values are
            // chosen through ICUtility.setSelectedValue.
            if (_idToInputControl.ContainsKey(startValueSplit[0]))
            {
                var control = _idToInputControl[startValueSplit[0]];
                if (control is TextBox)
                {
                    TextBox textControl = (TextBox)control;
                    textControl.Text = startValueSplit[1];
                }
                else if (control is ComboBox)
                {
                    ComboBox comboControl = (ComboBox)control;
                    ICUtility.setSelectedValue(comboControl, startValueSplit[1]);
                }
            }
        
            if (startValueSplit[0] == "zones")
            {
                // The trailing comma yields an empty name, and names missing from the current list
                // are dropped. Zones can therefore only be selected after PopulateZoneList has
                // listed them for the saved type.
                string[] selectednames = startValueSplit[1].Split(',');
                List<int> selectedindex = new List<int>();
                for (int i = 0; i < selectednames.Length; i++)
                {

                    if (_monitorNSList.Items.Contains(selectednames[i]))
                    {
                        selectedindex.Add(_monitorNSList.Items.IndexOf(selectednames[i]));
                    }
                }


                _monitorNSList.SelectIndices(selectedindex);

            }


        }

    }
      #endregion // Member Functions

   } // class
} // namespace
