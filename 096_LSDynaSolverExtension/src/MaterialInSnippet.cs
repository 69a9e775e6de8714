/*
 * Holds a stored text block as a Material entity; the constructor sets the text and ID, and
 * ToString and Text return it, leaving the inherited Curves list untouched.
 */
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension
{
    public class MaterialInSnippet : Material
    {
        string _materialstring;
                
        public MaterialInSnippet(string materialstring, long id)
        {
            _materialstring = materialstring;
            ID = id;
        }

        public override string ToString()
        {
            return _materialstring;
        }

        public string Text
        {
            get { return _materialstring; }
        }
    }
}
