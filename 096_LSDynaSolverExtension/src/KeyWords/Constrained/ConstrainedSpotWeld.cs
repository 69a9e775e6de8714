/*
 * Represents a *CONSTRAINED_SPOTWELD keyword with two node ids and six double parameters on a
 * single card. A static Mydef gives the column types and widths, and GetDefinition2 pairs the same
 * columns with delegates that read this instance. ToString prefixes the writeDyna output with the
 * keyword header. Unlike the other constrained keywords shown, this one has no unused padding
 * column.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Constrained
{
    public class ConstrainedSpotWeld : FEM.Constraint, IKeyWord, IKeyWordSubset
    {
        #region Private Fields

        private readonly List<string> _names = new List<string>()
        {
            "*CONSTRAINED_SPOTWELD"
        };

        private List<string> _options = new List<string>();

        private static readonly List<Tuple<Type, string, int>> Mydef;

        #endregion Private Fields

        static ConstrainedSpotWeld()
        {
            // Two long node columns and six double columns, each 10 wide, add up to exactly 80. No
            // padding entry is therefore needed to complete the card.
            Mydef = new List<Tuple<Type, string, int>>()
            {                
                Tuple.Create(typeof(long) , "n1" , 10),
                Tuple.Create(typeof(long), "n2" , 10),
                Tuple.Create(typeof(double), "sn" ,10),
                Tuple.Create(typeof(double), "ss" , 10),
                Tuple.Create(typeof(double), "n" , 10),
                Tuple.Create(typeof(double), "m" ,10),
                Tuple.Create(typeof(double), "tf" ,10),
                Tuple.Create(typeof(double), "ep", 10)                       
        };
        }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        #region Public Properties

       
        /// <summary>
        /// n1 and n2 are the only integer columns, and everything after them is stored as double.
        /// </summary>
        public long n1 { get; set; }
        public long n2 { get; set; }
        public double sn { get; set; }
        public double ss { get; set; }
        public double n { get; set; }
        public double m { get; set; }
        public double tf { get; set; }
        public double ep { get; set; }
        
        #endregion Public Properties

        #region Public methods
        public List<string> Names
        {
            get { return _names; }
        }

        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        public override string ToString()
        {
            // The header literal must match _names, because nothing ties the two together.
            return "*CONSTRAINED_SPOTWELD\n" + ((IKeyWordSubset)this).writeDyna();
            
        }

        #endregion Public methods

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // A new list and new delegates are allocated on every call. A list fetched earlier
            // still reflects later property changes, because its delegates capture this rather
            // than copies of the values.
            return new List<Tuple<Func<object>, string, int>>()
                    {
                        Tuple.Create<Func<object>, string, int>(() => n1 , "n1" , 10),
                        Tuple.Create<Func<object>, string, int>(() => n2 , "n2" , 10),
                        Tuple.Create<Func<object>, string, int>(() => sn , "sn" , 10),
                        Tuple.Create<Func<object>, string, int>(() => ss , "ss" , 10),
                        Tuple.Create<Func<object>, string, int>(() => n , "n" , 10),
                        Tuple.Create<Func<object>, string, int>(() => m , "m" , 10),
                        Tuple.Create<Func<object>, string, int>(() => tf , "tf" , 10),
                        Tuple.Create<Func<object>, string, int>(() => ep , "ep" , 10),
                    };

        }
    }


}
