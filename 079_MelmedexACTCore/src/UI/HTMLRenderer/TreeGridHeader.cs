/*
 * Column header settings for a tree grid: caption text, width, and flags for editing and resizing.
 * New headers are editable, resizable and centred, while Text stays null and Width stays zero
 * until set.
 */
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    public class TreeGridHeader : ITreeGridHeader
    {
        public TreeGridHeader()
        {
            Editable  = true;
            Resizable = true;
            Align     = Alignment.Center;
        }

        public string Text
        {
            get;
            set;
        }

        public int Width
        {
            get;
            set;
        }

        public bool Editable
        {
            get;
            set;
        }

        public bool Resizable
        {
            get;
            set;
        }

        public Alignment Align
        {
            get;
            set;
        }
    }
}
