/*
 * Defines or edits a post-processing image: its name, the surfaces it is drawn on, and settings
 * for view, quantity, interval and table. The constructor builds every input control first
 * (InitializeControls) and then lays them out (BuildDialog). GetPrpertystringList then decides
 * which settings are shown and saved. Saving flattens the choices into a key=value; string that
 * goes to the owning BCSettingDialog, and edit mode parses that same string back in RefreshData.
 * Combo changes re-run the layout. Right-clicking an iso surface opens a menu that edits or
 * deletes it through AddIsoSurfaceDialog and ICUtility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Attributes;
using Melmedex.Utilities;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.ICEngine;
using Melmedex.ICEngine.GUI;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;


namespace Melmedex.ICEngine.GUI
{
  /// <summary>
  /// Operation 1 builds a create dialog whose Create button leaves it open for more images.
  /// Operation 2 builds an edit dialog with an OK button, filled from the owner's selected image.
  /// </summary>
  public class PostImagesCreateDialog : Dialog
  {
    /// <summary>
    /// Owner that supplies the styled labels, buttons, text boxes and combos, and that stores or
    /// edits the resulting images.
    /// </summary>
    private BCSettingDialog _dialog;
    private int _operation;

    /// <summary>
    /// Shared by every instance. It numbers the default name image&lt;N&gt;, advances after each
    /// successful add and can be reset through setNumOfImages.
    /// </summary>
    private static int _counter = 1;

    /// <summary>
    /// BuildDialog lets the main panel shrink by 75 in each direction, so these defaults give a
    /// minimum of 425 by 465.
    /// </summary>
    private int initWidth = 500;
    private int initHeight = 540;

    private TableLayoutPanel _mainPanel;
    /// <summary>
    /// Holds the label/input pairs. PopulatePropertPanel clears and refills it whenever the visible
    /// settings change.
    /// </summary>
    private TableLayoutPanel _attributePanel = new TableLayoutPanel();

    private ListBox _surfaceList;
    /// <summary>
    /// All these maps are keyed by the internal setting names from InitializeControls, including
    /// the spellings Qauntity and Fequency. The saved description uses the same keys, so a renamed
    /// key no longer matches stored images in RefreshData.
    /// </summary>
    private Dictionary<String, Label> _idToLabel = new Dictionary<String, Label>();
    /// <summary>
    /// Holds every input, text box or combo, and is what saving and loading go through. _idToText
    /// and _idToCombo hold the same objects by type.
    /// </summary>
    private Dictionary<String, Control> _idToInputControl = new Dictionary<String, Control>();
    private Dictionary<String, ICEComboBox> _idToCombo = new Dictionary<String, ICEComboBox>();
    private Dictionary<String, TextBox> _idToText = new Dictionary<String, TextBox>();
    private Dictionary<String, Button> _idToButton = new Dictionary<String, Button>();
    
    private ContextMenu _rightclickMenu = new ContextMenu();
    
    /// <summary>
    /// Constructor
    /// </summary>
    public PostImagesCreateDialog(int operation, BCSettingDialog dialog)
    {
      _dialog = dialog; 
      _operation = operation;
      Location = new Point(100,150);
      BuildUI();
    }

    public PostImagesCreateDialog():this(1, null)
    {
    }
    
    private void BuildUI()
    {
      if (_operation == 1)
      {
        Text = "Create Image";
      }
      if (_operation == 2)
      {
        Text = "Edit Image";
      }
      
      Size = new Size(initWidth, initHeight);
      
      // Controls must exist before BuildDialog runs, because it places _surfaceList and
      // GetPrpertystringList reads the combo texts.
      InitializeControls();    
      BuildDialog();
    }
    
    private void DetermineButtonState()
    {
    }
    
    private void BuildDialog()
    {
      _mainPanel = InitializeMainPanel();
      
      // b is the maximum size and a the minimum, 75 smaller in each direction.
      Size a = default(Size), b = default(Size);
      
      b.Height = initHeight;
      b.Width = initWidth;
      
      a.Height = initHeight-75;
      a.Width = initWidth-75;
       
      _mainPanel.MaximumSize = b;
      _mainPanel.MinimumSize = a;

      SetControl(_mainPanel);
    }

    private TableLayoutPanel InitializeMainPanel()
    {
      // Only the count is used here: 8 names give 100 / 9 = 11 percent per row under integer
      // division, and that height is applied to all 21 rows.
      List<String> names = new List<string>();
      names.Add("Name" );
      names.Add("View");
      names.Add("Qauntity" );
      names.Add("Start Interval" );
      names.Add("End Interval" );
      names.Add("Fequency" );
      names.Add("Animation" );
      names.Add("Overlay With Vectors" );

      // The Surfaces label is created here, not in InitializeControls, so it exists only once the
      // main panel is built.
      _idToLabel["Surfaces"] = _dialog.GetLabel("Surfaces");
      
      int numRows = names.Count;
      int percent = (100 / (numRows + 1));      
      
      TableLayoutPanel z = new TableLayoutPanel();
      z.Columns.Add(TableLayoutSizeType.Percent, 5);
      z.Columns.Add(TableLayoutSizeType.Percent, 34);
      z.Columns.Add(TableLayoutSizeType.Percent, 33);
      z.Columns.Add(TableLayoutSizeType.Percent, 23);
      z.Columns.Add(TableLayoutSizeType.Percent, 5);
      
      for (int i = 0; i <= 20; i++)
      {
        z.Rows.Add(TableLayoutSizeType.Percent, percent);
      }
      
      int k = 1;
      z.Controls.Add(_idToLabel["Surfaces"], 1, k);
      z.Controls.Add(_surfaceList, 2, k, 8, 1);
      
      _idToButton["IsoSurface"] = _dialog.GetButton("Add Iso Surface");
      _idToButton["IsoSurface"].Click += isoSurface_Click;
      z.Controls.Add(_idToButton["IsoSurface"], 10, k, 2, 1);
      
      z.Controls.Add(_attributePanel, 1, k + 1, 16, 2);
      k++;
      
      z.Controls.Add(InitializeOkButtonPanel(), 18, 0, 2, 5);
      // Order matters. The property panel is filled first, then PopulateZoneList replaces the
      // placeholder surfaces with the real ones. Only then does edit mode load stored values, so
      // surface names can be matched and the loaded intervals are not overwritten by
      // setCrankAngleWithInjection.
      PopulatePropertPanel();
      PopulateZoneList();
      if(_operation == 2)
      {
        RefreshData();
      }
      return z;
     
    }
    
    private void isoSurface_Click(object sender, EventArgs args)
    {
      AddIsoSurfaceDialog e = new AddIsoSurfaceDialog(1, this, _dialog);
      e.ShowDialog();
    }
    
    private TableLayoutPanel InitializeOkButtonPanel()
    {
      TableLayoutPanel z = new TableLayoutPanel();
      z.Rows.Add(TableLayoutSizeType.Percent, 70);     
      z.Rows.Add(TableLayoutSizeType.Percent, 30);
      
      z.Columns.Add(TableLayoutSizeType.Percent, 30);
      z.Columns.Add(TableLayoutSizeType.Percent, 5);
      z.Columns.Add(TableLayoutSizeType.Percent, 30);
      z.Columns.Add(TableLayoutSizeType.Percent, 5);
      z.Columns.Add(TableLayoutSizeType.Percent, 30);
 
      // Operation 1 saves through apply_Click and operation 2 through edit_Click; the Close button
      // is added in both modes.
      if (_operation == 1)
      {
        _idToButton["Apply"] = _dialog.GetButton("Create");
        _idToButton["Apply"].Click += apply_Click;
        z.Controls.Add(_idToButton["Apply"], 0, 0);
      } 
      if (_operation == 2)
      {
        _idToButton["Edit"] = _dialog.GetButton("OK");
        _idToButton["Edit"].Click += edit_Click;
        z.Controls.Add(_idToButton["Edit"], 0, 0);
      }  
      
      _idToButton["Cancel"] = _dialog.GetButton("Close");
      _idToButton["Cancel"].Click += cancel_Click;
      z.Controls.Add(_idToButton["Cancel"], 0, 4);
      
      return z;
    }
    private void cancel_Click(object sender, EventArgs args)
    {
      Close();
    }
    
    /// <summary>
    /// Loads the owner's selected image into the controls. The name goes to the Name box, and the
    /// description is split on ';' and then '=' into key/value pairs. A key that matches an input
    /// sets its text or combo selection, and the surfaces key selects each listed surface present
    /// in the list. For example, "surfaces=ice-symm,;View=ice-top-view;" selects ice-symm, skips
    /// the empty token after the trailing comma, and selects ice-top-view in the View combo.
    /// </summary>
    private void RefreshData()
    {
      string name = "";
      string discription = "";
      _dialog.getSelectedPostPlaneImageKey(ref name, ref discription);
      
      // An empty description is treated as meaning nothing is selected.
      if(discription == "")
      {
        MessageBox.Show("No item is selected");
        Close();
      }
      _idToText["Name"].Text = name;
      
      string s = discription;
      string[] tokens = s.Split(';');
      
      for (int i = 0; i < tokens.Length; ++i)
      {
        string[] pair = tokens[i].Split('=');
        // Tokens without '=', such as the empty one after the final ';', are skipped. When a token
        // holds extra '=' signs, only the first two parts are used.
        if (pair.Length >= 2)
        {
          if(_idToInputControl.ContainsKey(pair[0]))
          {
            var x = _idToInputControl[pair[0]];
            if(x is TextBox)
            {
              TextBox y = (TextBox) x;
              y.Text = pair[1];
            }
            else if(x is ComboBox)
            {
              ComboBox y = (ComboBox) x;
              ICUtility.setSelectedValue(y, pair[1]);
            }
          }
          
          // surfaces is not a key of _idToInputControl, so it is handled only here.
          if(pair[0] == "surfaces")
          {
            string[] subpair = pair[1].Split(',');
            List<int> indexs = new List<int>();
            for(int ii = 0; ii < subpair.Length; ii++)
            {
              if(_surfaceList.Items.Contains(subpair[ii]))
              {
                indexs.Add(_surfaceList.Items.IndexOf(subpair[ii]));
              }
            }
            _surfaceList.SelectIndices(indexs);
          }
        }
      }  
    }

    /// <summary>
    /// Creates every input once, including ones hidden later, so switching View, Table or DPM only
    /// re-lays existing controls and keeps their values. The blocks below take names in order
    /// through count, so the list order and the block order must stay aligned.
    /// </summary>
    private void InitializeControls()
    {
      List<String> names = new List<string>();
      names.Add("Name" );
      names.Add("View");
      names.Add("Custom View");
      names.Add("Qauntity" );
      names.Add("DPM" );
      names.Add("Injection" );
      names.Add("Start Interval" );
      names.Add("End Interval" );
      names.Add("Fequency" );
      names.Add("Animation" );
      names.Add("Overlay With Vectors" );
      names.Add("Table" );
      names.Add("Rows" );
      names.Add("Columns" );
      names.Add("Tag" );
      
      for (int i = 0; i < names.Count; i++)
      {
        // Fequency and Qauntity stay as keys, but their labels show Frequency and Quantity.
        if(names[i] == "Fequency")
        {
          _idToLabel[names[i]] = _dialog.GetLabel("Frequency");
        }
        else if(names[i] == "Qauntity")
        {
          _idToLabel[names[i]] = _dialog.GetLabel("Quantity");
        }
        else
        {
          _idToLabel[names[i]] = _dialog.GetLabel(names[i]);
        }
      }

      List<String> lst = new List<string>();
      
      int count = 0;      
      // The default name uses the shared counter, e.g. image3 when _counter is 3.
      _idToText[names[count]]         = _dialog.GetTextBox("image"+_counter.ToString(), false); 
      _idToInputControl[names[count]] = _idToText[names[count]] ; count++;
      
      lst.Clear();      
      lst = GetImageViewList();
      _idToCombo[names[count]] = _dialog.GetCombo(lst, 0);
      _idToCombo[names[count]].SelectionChanged += viewchanged_Changed;
      _idToInputControl[names[count]] = _idToCombo[names[count]] ; count++;
      
      _idToText[names[count]]             = _dialog.GetTextBox("default view", false); 
      _idToInputControl[names[count]]     = _idToText[names[count]] ; count++;

      lst.Clear();      
      lst = GetQaunityList();
      _idToCombo[names[count]] = _dialog.GetCombo(lst, 0);
      _idToCombo[names[count]].SelectionChanged += quantity_Changed;
      _idToInputControl[names[count]] = _idToCombo[names[count]] ; count++;
      
      lst.Clear();      
      lst.Add("Yes");
      lst.Add("No");
      _idToCombo[names[count]] = _dialog.GetCombo(lst, 0);
      _idToCombo[names[count]].SelectionChanged += dpmchanged_Changed;
      _idToInputControl[names[count]] = _idToCombo[names[count]] ; count++;

      lst.Clear();      
      lst = _dialog.GetInjectionList();
      _idToCombo[names[count]] = _dialog.GetCombo(lst, 0);
      _idToCombo[names[count]].SelectionChanged += injectionchanged_Changed;
      _idToInputControl[names[count]] = _idToCombo[names[count]] ; count++;
      
      _idToText[names[count]]         = _dialog.GetTextBox("0", true); 
      _idToInputControl[names[count]] = _idToText[names[count]] ; count++;
      
      // End Interval defaults to 720 except for solution type 2, where it starts at 0; solution
      // type 2 also relabels both interval fields as iterations below.
      double v = 0;
      if(ICUtility.getsolutionType()!=2)
      {
        v=720;
      }
      _idToText[names[count]]         = _dialog.GetTextBox(v.ToString(), true); 
      _idToInputControl[names[count]] = _idToText[names[count]] ; count++;

      _idToText[names[count]]         = _dialog.GetTextBox("4", true); 
      _idToInputControl[names[count]] = _idToText[names[count]] ; count++;
      
      lst.Clear();      
      lst.Add("Yes");
      lst.Add("No");
      _idToCombo[names[count]] = _dialog.GetCombo(lst, 0);
      _idToInputControl[names[count]] = _idToCombo[names[count]] ; count++;
      
      // By position this No/Yes combo is Overlay With Vectors and the next Yes/No combo is Table.
      // Table therefore starts at Yes, so Rows, Columns and Tag show at first, and both combos
      // re-lay the panel when changed.
      lst.Clear();      
      lst.Add("No");
      lst.Add("Yes");
      _idToCombo[names[count]] = _dialog.GetCombo(lst, 0);
      _idToCombo[names[count]].SelectionChanged += tablechanged_Changed;
      _idToInputControl[names[count]] = _idToCombo[names[count]] ; count++;

      lst.Clear();      
      lst.Add("Yes");
      lst.Add("No");
      _idToCombo[names[count]] = _dialog.GetCombo(lst, 0);
      _idToCombo[names[count]].SelectionChanged += tablechanged_Changed;
      _idToInputControl[names[count]] = _idToCombo[names[count]] ; count++;

      _idToText[names[count]]         = _dialog.GetTextBox("5", true); 
      _idToInputControl[names[count]] = _idToText[names[count]] ; count++;

      _idToText[names[count]]         = _dialog.GetTextBox("3", true); 
      _idToInputControl[names[count]] = _idToText[names[count]] ; count++;

      _idToText[names[count]]         = _dialog.GetTextBox("", false); 
      _idToInputControl[names[count]] = _idToText[names[count]] ; count++;

      // These four entries are replaced by PopulateZoneList while BuildDialog runs.
      _surfaceList = new ListBox();
      _surfaceList.IsMultiSelectable = true;
      _surfaceList.MouseDown += surfaceListlist_mousedown;
      _surfaceList.Items.Add("ice-cutplane1");
      _surfaceList.Items.Add("ice-cutplane2");
      _surfaceList.Items.Add("ice-cutplane3");
      _surfaceList.Items.Add("ice-symm");
      
      
      if(ICUtility.getsolutionType()==2)
      {
        _idToLabel["Start Interval"].Text = "Start Iteration";
        _idToLabel["End Interval"].Text = "End Iteration";
      }
      else
      {
        // Other solution types label the interval fields as crank angles, with the unit ICUtility
        // gives for each.
        _idToLabel["Start Interval"].Text = "Start Crank Angle"+ICUtility.getUnitFromVariable("Start Crank Angle");
        _idToLabel["End Interval"].Text = "End Crank Angle"+ICUtility.getUnitFromVariable("End Crank Angle");
      }
   
      // The menu stays hidden until surfaceListlist_mousedown shows it at the cursor.
      _rightclickMenu.Visible = false;
      
      MenuItem menuItem2 = new MenuItem();
      menuItem2.Text = "Edit Iso Surface";
      menuItem2.Clicked += menuitemedit_click;
      _rightclickMenu.Items.Add(menuItem2);

      MenuItem menuItem3 = new MenuItem();
      menuItem3.Text = "Delete Iso Sirface";
      menuItem3.Clicked += menuitemdelete_click;
      _rightclickMenu.Items.Add(menuItem3);
    } 
    
    /// <summary>
    /// A right-click opens the menu only when the first selected surface appears in ICUtility's iso
    /// surface list; cut planes and an empty selection get no menu.
    /// </summary>
    private void surfaceListlist_mousedown(object sender, MouseEventArgs args)
    {
      if (args.Button != MouseButton.Right)
      {
        return;
      }
      
      string selected = "";
      getSelectedSurfacekKey(ref selected);
      List<String> lst = new List<string>();
      ICUtility.getIsoSurfaceList(ref lst);
      
      if(!lst.Contains(selected))
      {
        return;
      }
      _rightclickMenu.Show(Melmedex.UI.Toolkit.Cursor.Position);
    }

    private void menuitemedit_click(object sender,  EventArgs args)
    {
      AddIsoSurfaceDialog dialog = new AddIsoSurfaceDialog(2, this, _dialog);
      dialog.ShowDialog();
      _rightclickMenu.Visible = false;
    }
    
    /// <summary>
    /// Deletes the first selected surface through ICUtility and reloads the list, which also clears
    /// the current selection.
    /// </summary>
    private void menuitemdelete_click(object sender,  EventArgs args)
    {
      string selected = "";
      getSelectedSurfacekKey(ref selected);

      ICUtility.deleteIsoSurface(selected);
      PopulateZoneList();
      _rightclickMenu.Visible = false;
    }
    
    /// <summary>
    /// Turns each post-plane view name into name-view and then appends ice-top-view and Custom
    /// View. Choosing Custom View makes the Custom View text field visible.
    /// </summary>
    private List<String> GetImageViewList()
    {
      List<String> viewlist =  ICUtility.GetPostPlaneViewList();
      List<String> lst = new List<string>();
      lst.Clear();
      for(int i = 0; i < viewlist.Count; i++)
      {
        lst.Add(viewlist[i]+"-view");
      }
      lst.Add("ice-top-view");
      lst.Add("Custom View");
      return lst;
    }

    /// <summary>
    /// Replaces the list contents with ICUtility's post-plane surfaces, dropping any current
    /// selection.
    /// </summary>
    public void PopulateZoneList()
    {
      _surfaceList.Items.Clear();
      
      List<String> arr = new List<string>();
      ICUtility.getPostPlaneSurfaces(ref arr);
      
      for (int i = 0; i < arr.Count; i++)
        _surfaceList.Items.Add(arr[i]);     
    
    }

    /// <summary>
    /// Chooses the settings that are both shown and saved, with Name always first. Custom View
    /// appears only for the Custom View view, and Rows, Columns and Tag only when Table is Yes.
    /// Injection is dropped when DPM is No, and both DPM and Injection are kept only for solution
    /// type 3. For example, solution type 2 with Table Yes gives 12 entries from Name to Tag,
    /// without Custom View, DPM or Injection.
    /// </summary>
    private List<String> GetPrpertystringList()
    {
      List<String> names = new List<string>();
      if(_idToCombo["View"].Text == "Custom View")
      {
        names.Add("Name" );
        names.Add("View");
        names.Add("Custom View");
        names.Add("Qauntity" );
        names.Add("DPM" );
        names.Add("Injection" );
        names.Add("Start Interval" );
        names.Add("End Interval" );
        names.Add("Fequency" );
        names.Add("Animation" );
        names.Add("Overlay With Vectors" );
        names.Add("Table" );
      }
      else
      {
        names.Add("Name" );
        names.Add("View");
        names.Add("Qauntity" );
        names.Add("DPM" );
        names.Add("Injection" );
        names.Add("Start Interval" );
        names.Add("End Interval" );
        names.Add("Fequency" );
        names.Add("Animation" );
        names.Add("Overlay With Vectors" );
        names.Add("Table" );
      }
      
      if(_idToCombo["Table"].Text == "Yes")
      {
        names.Add("Rows" );
        names.Add("Columns" );
        names.Add("Tag" );
      }
      
      if(_idToCombo["DPM"].Text == "No")
      {
        names.Remove("Injection");
      }

      if(ICUtility.getsolutionType()!=3)
      {
        names.Remove("DPM");
        names.Remove("Injection");
      }
      return names;
    }
    
    /// <summary>
    /// Builds the quantity choices: three fixed fields, Phi for solution type 3, then ICUtility's
    /// extra PostImage variables, with New Variable kept last.
    /// </summary>
    private List<String> GetQaunityList()
    {
      List<String> lst = new List<string>();
      lst.Add("Velocity-Magnitude");
      lst.Add("Temperature");
      lst.Add("Pressure");
      if(ICUtility.getsolutionType()==3)
      {
        lst.Add("Phi");
      }
      List<String> extraVariable =  ICUtility.getExtraVariableList("PostImage");
      
      for(int i = 0; i < extraVariable.Count; i++)
      {
        lst.Add(extraVariable[i]);
      }
      lst.Add("New Variable");
      return lst;
    }
    
    /// <summary>
    /// Rebuilds the attribute panel from GetPrpertystringList, so hidden settings leave the layout.
    /// </summary>
    private void PopulatePropertPanel()
    {
    
      List<String> names = new List<string>();
      names = GetPrpertystringList();
      if(names.Count <= 0)
      {
        return;
      }
      
      // remove all
      _attributePanel.Rows.Clear();
      _attributePanel.Columns.Clear();

      _attributePanel.Columns.Add(TableLayoutSizeType.Percent, 50);
      _attributePanel.Columns.Add(TableLayoutSizeType.Percent, 47);
      _attributePanel.Columns.Add(TableLayoutSizeType.Percent, 3);
      
      // Add label and text box in evenly sized table
      int numRows = 14;
      int percent = (100 / numRows);
      
      for (int i = 0; i <= numRows; i++)
      {
        _attributePanel.Rows.Add(TableLayoutSizeType.Percent, percent);
      }
      
      int row = 0;
      for(int i = 0; i < names.Count; i++)
      {
        _attributePanel.Controls.Add(_idToLabel[names[i]], i+1, row);
        _attributePanel.Controls.Add(_idToInputControl[names[i]], i+1, row+1);
      }
      // Runs on every layout refresh, so a change to View, Table, Overlay With Vectors, DPM or
      // Injection can overwrite the interval fields.
      setCrankAngleWithInjection();
    }
    
    /// <summary>
    /// Same checks and save as apply_Click, but it closes the dialog after a successful add.
    /// </summary>
    private void create_Click(object sender, EventArgs args)
    {
      string k = "";
      string v = "";      
            
      if(_surfaceList.SelectedItems.Count == 0)
      {
        MessageBox.Show("Surface not selected");
        return; 
      }
      
      GetSavingString(ref v ,ref k);
      
      int flag = _dialog.addtoPostPlaneImageList(v, k);
      
      if(flag == -1)
      {
        MessageBox.Show("Image with this name already exists");
        return;
      }
      _counter++;
      Close();
      
    }
    
    
    /// <summary>
    /// Create-mode handler. It needs at least one selected surface, saves through the owner and, on
    /// success, stays open with the next default name; with _counter at 3, the box becomes image4.
    /// </summary>
    private void apply_Click(object sender, EventArgs args)
    {
      string k = "";
      string v = "";      
            
      if(_surfaceList.SelectedItems.Count == 0)
      {
        MessageBox.Show("Surface not selected");
        return; 
      }
      
      // Arguments go as v then k, so v receives the name and k the description.
      GetSavingString(ref v ,ref k);
      
      int flag = _dialog.addtoPostPlaneImageList(v, k);
      
      // A result of -1 is shown as a name clash, and any other value counts as success.
      if(flag == -1)
      {
        MessageBox.Show("Image with this name already exists");
        return;
      }
      
      _counter++;
      _idToText["Name"].Text = "image"+_counter.ToString();
      
    }
    
    /// <summary>
    /// Edit-mode handler with the same surface check. It replaces the owner's entry through
    /// editPostPlaneImageList and closes on success.
    /// </summary>
    private void edit_Click(object sender, EventArgs args)
    {
      string k = "";
      string v = "";      
      if(_surfaceList.SelectedItems.Count == 0)
      {
        MessageBox.Show("Surface not selected");
        return; 
      }
      GetSavingString(ref v ,ref k);
      
      int flag = _dialog.editPostPlaneImageList(v, k);
      
      if(flag == -1)
      {
        MessageBox.Show("Image with this name already exists");
        return;
      }
      Close();
    }
    


    /// <summary>
    /// Writes the Name box to oName. It appends to oDiscription a surfaces entry and then one
    /// key=value; entry per visible setting, and callers pass an empty oDiscription. For example,
    /// ice-cutplane1 and ice-symm with View ice-top-view give
    /// "surfaces=ice-cutplane1,ice-symm,;View=ice-top-view;..." Values are written without
    /// escaping, so RefreshData relies on them holding no ';' or '=', and surface names holding no
    /// ','.
    /// </summary>
    private void GetSavingString(ref string oName, ref string oDiscription)
    {
      oName  = _idToText["Name"].Text;

      List<String> colList = new List<string>();
      colList = GetPrpertystringList();
      oDiscription = oDiscription+"surfaces=";
      foreach (ListBoxItem value in _surfaceList.SelectedItems)
      {
        oDiscription = oDiscription+value.Text;
        oDiscription = oDiscription+",";
      }
      oDiscription = oDiscription+";";


      // Starts at 1 because index 0 is always Name, which is stored in oName rather than in the
      // description.
      for(int i = 1; i < colList.Count; i++)
      {
        oDiscription = oDiscription+(colList[i]);
        oDiscription = oDiscription+"=";
        var t = _idToInputControl[colList[i]];
            
        // A combo contributes its displayed text, which RefreshData later selects again by value.
        if(t is TextBox)
        {
          TextBox b = (TextBox) t;
          oDiscription = oDiscription+b.Text;
        }
        else if(t is ComboBox)
        {
          ComboBox d = (ComboBox) t;
          oDiscription = oDiscription+d.Text;
        }
        oDiscription = oDiscription+";";
      
      }
    }

    private void viewchanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
    {
      PopulatePropertPanel();
    }
    
    private void tablechanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
    {
      PopulatePropertPanel();
    }
    
    private void dpmchanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
    {
      PopulatePropertPanel();
    }
    
    /// <summary>
    /// Selecting the last entry, New Variable, opens AddQuanityDialog with this dialog and the
    /// owner.
    /// </summary>
    private void quantity_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
    {
      if(_idToCombo["Qauntity"].Text == "New Variable")
      {
        AddQuanityDialog dialog = new AddQuanityDialog(2, this, _dialog);

        dialog.ShowDialog();
      }
    }
    
    private void RefreshFieldVariableList()
    {
      _idToCombo["Qauntity"].Clear();
      List<String> qlist = GetQaunityList();
      for (int i = 0; i < qlist.Count; i++)
      {
        _idToCombo["Qauntity"].AddItem(qlist[i]);
      }
    }
    
    /// <summary>
    /// Rebuilds the quantity combo from GetQaunityList so a newly added variable appears, then
    /// selects iCurrentValue.
    /// </summary>
    public void AddandSetNewVariable(string iCurrentValue)
    {
      RefreshFieldVariableList();
      ICUtility.setSelectedValue(_idToCombo["Qauntity"], iCurrentValue);
    }

    private void injectionchanged_Changed(object sender, ComboBoxSelectionChangedEventArgs args)
    {
      PopulatePropertPanel();
    }
    
    /// <summary>
    /// Fills the interval fields from the chosen injection.
    /// </summary>
    private void setCrankAngleWithInjection()
    {
      string v = "";

      // The DPM combo exists even when it is hidden for solution types other than 3, and it
      // defaults to Yes; only No resets the fields to 0 and 720.
      if(_idToCombo["DPM"].Text == "No")
      {
        _idToText["Start Interval"].Text = "0";
        _idToText["End Interval"].Text = "720";
        return;
      }
      if(_idToCombo["Injection"].Text == "")
      {
        return;
      }

      // Each bound is replaced only when the owner returns a non-empty value for the injection's
      // Start CA or End CA property.
      _dialog.getRequiredInjectionProperty(_idToCombo["Injection"].Text, "Start CA", ref v);
      if(v!="")
      {
        _idToText["Start Interval"].Text = v;
      }
      _dialog.getRequiredInjectionProperty(_idToCombo["Injection"].Text, "End CA", ref v);
      if(v!="")
      {
        _idToText["End Interval"].Text = v;
      }
    }
    
    /// <summary>
    /// Sets the shared counter, so the next new dialog proposes image&lt;Num&gt;.
    /// </summary>
    public static void setNumOfImages(int Num)
    {
      _counter = Num;
    }
    
    /// <summary>
    /// Returns the text of the first selected surface, or an empty string when nothing is selected.
    /// </summary>
    public void getSelectedSurfacekKey(ref string oSurface)
    {
      oSurface = "";
      if(_surfaceList.SelectedItems.Count > 0)
      {
        oSurface = _surfaceList.SelectedItems[0].Text;
      }
      
    } 
    
    /// <summary>
    /// Clears the caller's list and fills it with every surface's text, in list order.
    /// </summary>
    public void getAllSurface(ref List<string> oSurface)
    {
      oSurface.Clear();
      
      for(int i = 0; i < _surfaceList.Items.Count; i++)
      {
        oSurface.Add(_surfaceList.Items[i].Text);
      }
    } 
  }
}
