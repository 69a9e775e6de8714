/*
 * Carries a stored text block as a FemHourglass entity: the constructor records the text and the
 * ID, and both ToString and Text hand back that same text.
 */
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension
{
    public class HourglassInSnippet : FemHourglass
    {
        private string _hourglassstring;

        public HourglassInSnippet(string hourglassstring, long id)
        {
            _hourglassstring = hourglassstring;
            ID = id;
        }

        public override string ToString()
        {
            return _hourglassstring;
        }

        public string Text
        {
            get { return _hourglassstring; }
        }
    }
}
