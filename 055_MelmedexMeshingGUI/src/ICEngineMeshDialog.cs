/*
 * Finds the system type entity of the container selected in the project schematic, fills the form
 * from three of its properties, and writes them back on OK. The constructor creates the five
 * inputs, lays them out as label and control rows plus a button row, and only then calls
 * ReadValues. WriteValues replaces three keys in the parsed pairs, joins the pairs back together
 * and issues one set-property command per property.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.UI;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Toolkit;

namespace Melmedex.Meshing.GUI
{
    /// <summary>
    /// The IC engine mesh settings of the Mesh cell selected in the schematic, opened by "Set Values"
    /// on its Mesh Settings property (ICEngineMeshSettings). The mesh type, inflation and number of
    /// inflation layers are kept as "name=value" pairs in the system type's ICEngineMeshPanelValues
    /// (pairs of other names there are kept as they are), the mesh size in RefMeshSize (mm) and the
    /// set up on edit in ICEngineAutoSetup. OK writes the values back, Cancel leaves them.
    /// </summary>
    public class ICEngineMeshDialog : Dialog
    {
        /// <summary>
        /// Each name serves as a row label and as its control's Tag. The mesh type, inflation and
        /// layer count names are also keys in the stored pair string. Mesh size and auto setup live
        /// in their own properties, so only their labels use these names.
        /// </summary>
        internal const string MeshType = "Mesh Type";
        internal const string MeshSize = "Mesh Size";
        internal const string Inflation = "Inflation";
        internal const string InflationLayers = "Num_Inflation_Lyr";
        internal const string AutoSetup = "Automatically Setup On Edit";

        private readonly GuiOperationContext _context;
        private readonly DataReference _systemType;
        private readonly UtilityClass _utility = new UtilityClass();
        /// <summary>
        /// Holds every pair that ReadValues parses, so names the dialog does not edit are joined
        /// back unchanged on write.
        /// </summary>
        private readonly Dictionary<string, string> _panelValues = new Dictionary<string, string>();

        private readonly ICEComboBox _meshType;
        private readonly TextBox _meshSize;
        private readonly ICEComboBox _inflation;
        private readonly TextBox _inflationLayers;
        private readonly CheckBox _autoSetup;

        public ICEngineMeshDialog(GuiOperationContext context)
        {
            _context = context;
            Text = "IC Engine Mesh Settings";
            MinimizeBox = false;
            MaximizeBox = false;

            DataContainerReference container = context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
            // First throws when the selected container has no MechanicalSystemType entity. When
            // there are several, the first one returned is the one edited.
            _systemType = ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, container, "MechanicalSystemType").First();

            _meshType = _utility.GetCombo(new List<string> { "Medium", "Fine", "Coarse" });
            // Mesh size starts as "0" and keeps that text when RefMeshSize reads as null.
            _meshSize = _utility.GetTextBox("0", true);
            _inflation = _utility.GetCombo(new List<string> { "No", "Yes" });
            _inflationLayers = _utility.GetTextBox("4", true);
            _autoSetup = _utility.GetCheckBox();

            TableLayoutPanel layout = _utility.GetLabelComboLayout();
            AddRow(layout, MeshType, _meshType);
            AddRow(layout, MeshSize, _meshSize);
            AddRow(layout, Inflation, _inflation);
            AddRow(layout, InflationLayers, _inflationLayers);
            AddRow(layout, AutoSetup, _autoSetup);

            Button ok = _utility.GetButton("OK");
            Button cancel = _utility.GetButton("Cancel");
            ok.Click += ok_Click;
            cancel.Click += cancel_Click;
            // A row is added after the five field rows for the buttons, with OK in column 0 and
            // Cancel in column 1.
            layout.Rows.Add(TableLayoutSizeType.Auto, 100.0f);
            layout.SetCell(ok, layout.Rows.Count - 1, 0);
            layout.SetCell(cancel, layout.Rows.Count - 1, 1);
            AcceptButton = ok;
            CancelButton = cancel;
            SetControl(layout);

            // Must run after every control exists, because it writes into each of them.
            ReadValues();
        }

        /// <summary>A row of a label and the control that edits the value of that name (its Tag).</summary>
        private void AddRow(TableLayoutPanel layout, string name, Control input)
        {
            // The layout comes with its first row.
            if (layout.GetCell(0, 0) != null)
                layout.Rows.Add(TableLayoutSizeType.Auto, 100.0f);
            int row = layout.Rows.Count - 1;
            input.Tag = name;
            layout.SetCell(_utility.GetLabel(name), row, 0);
            layout.SetCell(input, row, 1);
        }

        private void ReadValues()
        {
            string panelValues;
            Quantity meshSize;
            bool autoSetup;
            using (_context.CommandContext.ContainerReadLock(_systemType.Container))
            {
                // All three properties are read under one read lock on the entity's container, so
                // they come from the same state of the data.
                panelValues = (string)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, _systemType, "ICEngineMeshPanelValues");
                meshSize = (Quantity)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, _systemType, "RefMeshSize");
                autoSetup = (bool)GetEntityPropertyQuery.InvokeAndWait(_context.CommandContext, _systemType, "ICEngineAutoSetup");
            }

            Dictionary<string, string> values = _panelValues;
            // A null property is read as an empty string, which gives no pairs.
            _utility.createPropertyDictionaryFromString(panelValues ?? "", ref values);

            string value = "";
            _utility.GetPropertyValueFromPropertyDictionary(panelValues ?? "", MeshType, ref value);
            _meshType.setItem(value);
            _utility.GetPropertyValueFromPropertyDictionary(panelValues ?? "", Inflation, ref value);
            _inflation.setItem(value);
            _utility.GetPropertyValueFromPropertyDictionary(panelValues ?? "", InflationLayers, ref value);
            if (value != "")
                _inflationLayers.Text = value;
            if (meshSize != null)
                _meshSize.Text = meshSize.GetConvertedValue("mm").ToString(CultureInfo.CurrentCulture);
            _autoSetup.IsChecked = autoSetup;
        }

        private void WriteValues()
        {
            // Text typed last is checked as the box is left.
            _meshSize.Leave();
            _inflationLayers.Leave();

            _panelValues[MeshType] = _meshType.Text;
            _panelValues[Inflation] = _inflation.Text;
            _panelValues[InflationLayers] = _inflationLayers.Text;
            // Each pair becomes key=value, and pairs are joined with ";" in the dictionary's
            // enumeration order, e.g. "Mesh Type=Fine;Inflation=Yes;Num_Inflation_Lyr=4".
            string panelValues = string.Join(";", _panelValues.Select(pair => pair.Key + "=" + pair.Value));
            // Parsed in the current culture, the same culture ReadValues formats with, so a value
            // shown and left unchanged reads back as the same number.
            double meshSize = double.Parse(_meshSize.Text, NumberStyles.Float, CultureInfo.CurrentCulture);

            IProtectedContext context = _context.CommandContext;
            SetEntityPropertyCommand.InvokeAndWait(context, _systemType, "ICEngineMeshPanelValues", panelValues);
            SetEntityPropertyCommand.InvokeAndWait(context, _systemType, "RefMeshSize", new Quantity(meshSize, "mm"));
            SetEntityPropertyCommand.InvokeAndWait(context, _systemType, "ICEngineAutoSetup", _autoSetup.IsChecked);
        }

        private void ok_Click(object sender, Melmedex.UI.Toolkit.EventArgs e)
        {
            // Values are written before DialogResult is set, so a caller that sees OK finds the
            // entity already updated.
            WriteValues();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancel_Click(object sender, Melmedex.UI.Toolkit.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
