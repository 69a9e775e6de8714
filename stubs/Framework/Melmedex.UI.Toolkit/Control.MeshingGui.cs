// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class Control
    {
        /// <summary>The largest size the layout gives the control.</summary>
        public Drawing.Size MaximumSize { get; set; }

        /// <summary>The smallest size the layout gives the control.</summary>
        public Drawing.Size MinimumSize { get; set; }
    }

    public partial class Label
    {
        /// <summary>Where the text sits in the label.</summary>
        public Alignment Alignment { get; set; }
    }

    public partial class CheckBox
    {
        /// <summary>The box's state; checked is IsChecked.</summary>
        public CheckState CheckState
        {
            get { return IsChecked ? CheckState.Checked : CheckState.Unchecked; }
            set { IsChecked = value == CheckState.Checked; }
        }
    }

    public partial class ComboBox
    {
        public void InsertItem(int index, string item) { Items.Insert(index, item); }

        public void DeleteItemAt(int index) { Items.RemoveAt(index); }

        /// <summary>Removes every item; nothing stays selected.</summary>
        public void Clear()
        {
            Items.Clear();
            selectedIndex = -1;
        }
    }
}
