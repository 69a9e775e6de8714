/*
 * Lets the user pick a quantity, either a named subtype from a category or a free-text name, and
 * hands it back to the dialog that opened it. The constructor builds everything in a fixed order:
 * the subtype-to-category map, then the label and input controls, then the grid that hosts them.
 * Changing the Quantity combo rebuilds the property grid and reloads the subtype list. OK records
 * the name through ICUtility under a group picked by the operation code, then passes it to the
 * opener's AddandSetNewVariable.
 */
using System.Collections.Generic;

using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.ICEngine.GUI
{
  public class AddQuanityDialog : Dialog
  {
    /// <summary>
    /// Receives the chosen name. ok_Click casts it to the dialog type that matches _operation, so
    /// the two must agree or the cast throws InvalidCastException.
    /// </summary>
    private Dialog _callingDialog;
    /// <summary>
    /// Supplies the species model, the inert flag and the species list. It is read only when the
    /// solution type is 3 or the Quantity is Species.
    /// </summary>
    private BCSettingDialog _maindialog;
    private TableLayoutPanel _mainPanel;
    private Button _ok;
    private Button _cancel;
    /// <summary>
    /// Starting size. BuildDialog also derives the main panel's limits from it, here 260x175 at
    /// most and 235x150 at least.
    /// </summary>
    private int initWidth = 260;
    private int initHeight = 175;


    private TableLayoutPanel _propPanel;

    private int _operation = 1; // 1 -Monitor, 2-Post, 3 -Patch, 4-iso surface
    private Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
    /// <summary>
    /// Holds both combos and the text box under the same keys as their labels in _idToLabel, so
    /// PopulatePropertyPanel can place a label and its input from one name.
    /// </summary>
    private Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();

    private Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
    private Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();

    /// <summary>
    /// Maps each subtype name to its category, which is the Quantity combo text. GetSubQtyString
    /// inverts it by filtering on the value.
    /// </summary>
    private Dictionary<string, string> _qntyMap = new Dictionary<string, string>();
    private UtilityClass _utility = new UtilityClass();

    public AddQuanityDialog(int Operation, Dialog dialog, BCSettingDialog maindialog)
    {
      _callingDialog = dialog;
      _operation = Operation;       
      _maindialog = maindialog;

      this.Location = new Point(100, 150);
      BuildUI();

    }
    public AddQuanityDialog() : this(1, null, null)
    {

    }


    private void BuildUI()
    {
      Text = "Add Quanity/Variable";
      Size = new Size(initWidth, initHeight);

      BuildDialog();
    }

    private void DetermineButtonState()
    { 
    }

    private void BuildDialog()
    {
      // The map must exist before InitializeControls, which fills the subtype combo from it.
      CreateQntyMap();
      InitializeControls();

      _mainPanel = InitializeMainPanel();
      Size szmax, szmin;
      szmax = new Size();
      szmin = new Size();

      szmax.Height = initHeight;
      szmax.Width = initWidth;
      szmin.Height = initHeight - 25;
      szmin.Width = initWidth - 25;
      _mainPanel.MaximumSize=szmax;
      _mainPanel.MinimumSize = szmin;

      SetControl(_mainPanel);
    }

    private void ok_Click(object sender, EventArgs args)
    {
      // The custom-name box is checked when "User Defined" is chosen, otherwise the subtype combo.
      if (string.IsNullOrEmpty("User Defined" == _idToCombo["Quantity"].Text
        ? _idToText["User Defined"].Text : _idToCombo["Quantity Subtype"].Text))
      {
        // An empty name keeps the dialog open, so no empty variable reaches the opener.
        MessageBox.Show("Please enter variable");
        return;
      }

      string qty = "";
      if ("User Defined" == _idToCombo["Quantity"].Text)
      {
        qty = _idToText["User Defined"].Text;
      }
      else
      {
        qty = _idToCombo["Quantity Subtype"].Text;
      }

      
      // Operation 4 is recorded under the same PostImage group as operation 2. Any other code
      // matches no branch, so nothing is recorded and the dialog just closes.
      if(_operation==1)
      {
        ICUtility.addExtraQaunity("Monitor", qty);
        MonitorDefCreateDialog dialog = (MonitorDefCreateDialog)_callingDialog;
        dialog.AddandSetNewVariable(qty);
      }
      else if (_operation == 2)
      {
        ICUtility.addExtraQaunity("PostImage", qty);
        PostImagesCreateDialog dialog = (PostImagesCreateDialog)_callingDialog;
        dialog.AddandSetNewVariable(qty);

      }
      else if (_operation == 3)
      {
        ICUtility.addExtraQaunity("Patch", qty);
        PatchDialog dialog = (PatchDialog)_callingDialog;
        dialog.AddandSetNewVariable(qty);
      }
       else if (_operation == 4)
      {       
        ICUtility.addExtraQaunity("PostImage", qty);
        AddIsoSurfaceDialog dialog = (AddIsoSurfaceDialog)_callingDialog;
        dialog.AddandSetNewVariable(qty);
      }
      Close();
    }
    
    private void cancel_Click(object sender, EventArgs args)
    {
      Close();
    }

    /// <summary>
    /// Needs _propPanel from InitializeControls. PopulatePropertyPanel and RefreshSubQntyList run
    /// here so the grid and the subtype list match the initial Quantity before the dialog is shown.
    /// </summary>
    private TableLayoutPanel InitializeMainPanel()
    {
      TableLayoutPanel mainPanel = new TableLayoutPanel();

      mainPanel.Rows.Add(TableLayoutSizeType.Percent, 10);
      mainPanel.Rows.Add(TableLayoutSizeType.Percent, 60);
      mainPanel.Rows.Add(TableLayoutSizeType.Percent, 30);
     
      mainPanel.Columns.Add(TableLayoutSizeType.Percent, 40);
      mainPanel.Columns.Add(TableLayoutSizeType.Percent, 60);
      

      mainPanel.Controls.Add(_propPanel, 1, 0, 1, 2);
      PopulatePropertyPanel();
      RefreshSubQntyList();

      _ok = _utility.GetButton("OK");
      _ok.Click += ok_Click;
      mainPanel.Controls.Add(_ok, 2, 0);

      _cancel = _utility.GetButton("Cancel");

      _cancel.Click += cancel_Click;
      mainPanel.Controls.Add(_cancel, 2, 1);

      return mainPanel;
    }


   
    /// <summary>
    /// Creates all three label/input pairs once. They are reused, not recreated, each time the
    /// property grid is rebuilt.
    /// </summary>
    private void InitializeControls()
    {
      List<string> labelNames = new List<string>();

      labelNames.Add("Quantity"); labelNames.Add("Quantity Subtype");labelNames.Add("User Defined");

      for (int i = 0; i < labelNames.Count; i++)
      {
        _idToLabel[labelNames[i]] = _utility.GetLabel(labelNames[i]);
      }

      int index = 0; 
      List<string> caseList = new List<string>();

      caseList.Clear();
      caseList = GetQtyString();
      // Index 0 is the Quantity combo. Only it gets the change handler, which keeps the rest of
      // the dialog in step with its selection.
      _idToCombo[labelNames[index]] = _utility.GetCombo(caseList, 0);

      _idToCombo[labelNames[index]].SelectionChanged += this.qtychanged_Changed;
      _idToInputControl[labelNames[index]] = _idToCombo[labelNames[index]];
      index++;    

     
      caseList.Clear();
      // Reads the Quantity combo created just above, so the subtype list starts with that
      // category's entries.
      caseList = GetSubQtyString();
      _idToCombo[labelNames[index]] = _utility.GetCombo(caseList, 0);           
      _idToInputControl[labelNames[index]] = _idToCombo[labelNames[index]];
      index++;

      _idToText[labelNames[index]] = _utility.GetTextBox("", false);
      _idToInputControl[labelNames[index]] = _idToText[labelNames[index]];
      index++;

      // Created last, but before InitializeMainPanel, which adds it to the main grid.
      _propPanel = new TableLayoutPanel();
    }


    private void qtychanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
    {
      PopulatePropertyPanel();
      RefreshSubQntyList();
    }

    /// <summary>
    /// Clears and re-adds the rows, columns and controls, so switching between User Defined and a
    /// category swaps the text box and the subtype combo without leaving duplicates. The two 50%
    /// rows match the two names that GetPropertyString always returns.
    /// </summary>
    private void PopulatePropertyPanel()
    {
      _propPanel.Controls.Clear();
      _propPanel.Rows.Clear();
      _propPanel.Columns.Clear();

      _propPanel.Columns.Add(TableLayoutSizeType.Percent, 40);
      _propPanel.Columns.Add(TableLayoutSizeType.Percent, 60);

      _propPanel.Rows.Add(TableLayoutSizeType.Percent, 50);
      _propPanel.Rows.Add(TableLayoutSizeType.Percent, 50);

      List<string> labelNames = GetPropertyString();

      int rowindex = 0;

      for (int i = 0; i < labelNames.Count; i++)
      {       
        _propPanel.Controls.Add(_idToLabel[labelNames[i]], i, rowindex);
        _propPanel.Controls.Add(_idToInputControl[labelNames[i]], i, rowindex+1);       
      }
    }

    /// <summary>
    /// Always returns two names: Quantity, then the text box key for User Defined, or the subtype
    /// combo key otherwise.
    /// </summary>
    private List<string> GetPropertyString()
    {
      List<string> labelNames = new List<string>();

      labelNames.Add("Quantity");
      if ("User Defined" == _idToCombo["Quantity"].Text)       
      {
        labelNames.Add("User Defined");
      }
      else
      {
        labelNames.Add("Quantity Subtype");
      }

      return labelNames;
    }

    private void RefreshSubQntyList()
    {
      // User Defined has no subtypes, so the previous subtype items are left as they are.
      if ("User Defined" == _idToCombo["Quantity"].Text)
      {
        return;
      }
      
      _idToCombo["Quantity Subtype"].Clear();

      List<string> caseList = new List<string>();

      if ("Species" == _idToCombo["Quantity"].Text)
      {
        // For example, species O2 and N2 give the items Mass fraction of O2 and Mass fraction of
        // N2.
        List<string> slist = _maindialog.GetSpeciesList();
        for(int i=0;i<slist.Count;i++)
        {
          caseList.Add("Mass fraction of " + slist[i]);
        }
      }
      else
      {
        caseList = GetSubQtyString();
      }

      for (int i = 0; i < caseList.Count; i++)
      {
        _idToCombo["Quantity Subtype"].AddItem(caseList[i]);
      }
      // The first item is selected only when there is one, so no index is set on an empty combo.
      if(caseList.Count>0)
        _idToCombo["Quantity Subtype"].SelectedIndex = 0;

    }     

    

    /// <summary>
    /// Builds the category list. The combustion-related categories and Species are offered only
    /// when ICUtility reports solution type 3. Mesh and User Defined always come last.
    /// </summary>
    private List<string> GetQtyString()
    {      
      List<string> caseList = new List<string>();

      int stype = ICUtility.getsolutionType();

      caseList.Add("Pressure"); caseList.Add("Density");caseList.Add("Velocity");
      caseList.Add("Temperature");caseList.Add("Turbulence");caseList.Add("Wall fluxes");

      if (stype == 3)
      {
        string mixtype = _maindialog.getSpciesModel();

        caseList.Add("Discrete phase variable");

        // Every species model except Laminar Finite Rate gets PDF. Only Partial Premixed also gets
        // Premixed combustion.
        if (mixtype != "Laminar Finite Rate")
        {
          caseList.Add("PDF");
        }
        if (mixtype == "Partial Premixed")
        {
          caseList.Add("Premixed combustion");
        }

        if (_maindialog.isInert()== true)
        {
          caseList.Add("Inert");
        }

        caseList.Add("Species");
      }
     

      caseList.Add("Mesh");
      caseList.Add("User Defined");

      return caseList;
    }


    /// <summary>
    /// With Quantity set to Temperature this yields Static temperature, Total temperature, Enthalpy
    /// and Entropy. A category that appears in no map value, such as Species or User Defined,
    /// yields an empty list.
    /// </summary>
    private List<string> GetSubQtyString()
    {
      
      List<string> caseList = new List<string>();

      foreach(string key in _qntyMap.Keys)
      {
        if(_qntyMap[key] == _idToCombo["Quantity"].Text)
        {
          caseList.Add(key);
        }
      }
      return caseList;
    }

    /// <summary>
    /// Species is absent on purpose, because its subtypes are built from the species list in
    /// RefreshSubQntyList instead of from this map.
    /// </summary>
    private void CreateQntyMap()
    {   
      _qntyMap["Static pressure"] = "Pressure";
      _qntyMap["Absolute pressure"] = "Pressure";

      _qntyMap["Density"] = "Density";

      _qntyMap["Velocity magnitude"] = "Velocity";
      _qntyMap["Mach number"] = "Velocity";
      _qntyMap["Cell Reynold’s number"] = "Velocity";

      _qntyMap["Static temperature"] = "Temperature";
      _qntyMap["Total temperature"] = "Temperature";
      _qntyMap["Enthalpy"] = "Temperature";
      _qntyMap["Entropy"] = "Temperature";

      _qntyMap["Turbulent kinetic energy"] = "Turbulence";
      _qntyMap["Turbulent intensity"] = "Turbulence";
      _qntyMap["Turbulent dissipation rate"] = "Turbulence";
      _qntyMap["Turbulent viscosity"] = "Turbulence";
      _qntyMap["Turbulent viscosity ratio"] = "Turbulence";
      _qntyMap["Wall Yplus"] = "Turbulence";

      _qntyMap["Total surface heat flux"] = "Wall fluxes";
      _qntyMap["Cell equivolume skew"] = "Mesh";

      _qntyMap["DPM concentration"] = "Discrete phase variable";

      _qntyMap["Mean mixture fraction"] = "PDF";
      _qntyMap["Mixture fraction variance"] = "PDF";
      _qntyMap["Progress variable"] = "Premixed combustion";
      _qntyMap["Turbulent flame speed"] = "Premixed combustion";
      _qntyMap["Inert mass fraction"] = "Inert";
    }

  }
}
