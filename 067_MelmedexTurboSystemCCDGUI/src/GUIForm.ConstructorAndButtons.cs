using System;
using System.Windows.Forms;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.CCDInterface;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.CCDGUI
{
    public partial class GUIForm : Form
    {
        /// <summary>
        /// Both this field and wbOperations point to the single object passed to the constructor.
        /// </summary>
        internal IVistaCCDBladeDesign guiDataModel;
        internal IWorkbenchOperations wbOperations;
        internal IFullContext context;

        /// <summary>
        /// The entry being validated and the tab it is on, so that btnOK can return the user there.
        /// </summary>
        private TextBox entry;
        private int tab;
        private int tabCp;

        public GUIForm(IVistaCCDBladeDesign data, IFullContext context)
        {
            if (!(data is IWorkbenchOperations))
                throw new Exception("Data source passed into GUIForm must be a IWorkbenchOperations object.");

            InitializeComponent();
            guiDataModel = data;
            this.wbOperations = data as IWorkbenchOperations;
            this.context = context;
            entry = new TextBox();
            tab = 0;
            this.wbOperations.SetWindowHandle(this.Handle);
        }

        /// <summary>
        /// Writes the entries to the project, runs the design and shows the values in the units in use.
        /// </summary>
        private void btnCalculate_Click(object sender, EventArgs e)
        {
            try
            {
                PopulateDataModel();
                wbOperations.UpdateBladeDesign(context, wbOperations.GetDataReference().Container);
                if (guiDataModel.SIunits)
                    useSI();
                else
                    useImperial();
                tabControl1.SelectTab(tabPageResults);
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, "Melmedex Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            calculationBox.Enabled = true;
            btnOK.Visible = false;
            lblErrorMsg.Text = "";
            tabControl1.SelectedIndex = tab;
            entry.Focus();
        }
    }
}
