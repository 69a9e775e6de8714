/*
 * Wraps a stored text block as an EquationOfState entity; the constructor sets the text and ID,
 * and ToString and Text both return that text unchanged.
 */
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension
{
    public class EosInSnippet : EquationOfState
    {
        string _eosstring;
                
        public EosInSnippet(string eosstring, long id)
        {
            _eosstring = eosstring;
            ID = id;
        }

        public override string ToString()
        {
            return _eosstring;
        }

        public string Text
        {
            get { return _eosstring; }
        }
    }
}
