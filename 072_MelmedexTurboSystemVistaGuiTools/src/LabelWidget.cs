/*
 * Wraps a Label as a form widget that holds no data: it reports no design point, the property name
 * "none", index -1 and never parameterized, and its populate, unit and result members do nothing.
 * Its only behaviour is a Click handler that calls Focus on the label; the constructor attaches it
 * and RemoveEvents removes it.
 */
using System;
using System.Windows.Forms;
using Melmedex.TurboSystem.VistaGuiTools;
using Melmedex.Core.DataModel;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    public class LabelWidget : IFormWidget
    {
        private Label _editor;

        public LabelWidget(Label editor)
        {
            _editor = editor;
            _editor.Click += _editor_Click;
        }

        void _editor_Click(object sender, EventArgs e)
        {
            _editor.Focus();
        }

        public void RemoveEvents()
        {
            _editor.Click -= _editor_Click;
        }

        public DataReference DesignPoint
        {
            get { return null; }
        }

        public string PropertyName
        {
            get { return "none"; }
        }

        /// <summary>
        /// The setter discards every value, so Index always reads -1.
        /// </summary>
        public int Index
        {
            get { return -1; }
            set { }
        }

        public Control Ctrl
        {
            get { return _editor; }
        }

        public bool Parameterized()
        {
            return false;
        }

        public void PopulateDataModel(bool SIunits)
        {}

        public void PopulateGUI(bool SIunits)
        {}

        public void PopulateResults(bool SIunits)
        {}

        public void SwitchUnits(bool SIunits)
        {}

        public void ClearResults(bool unitsFlag)
        {}
    }
}
