/*
 * Holds the *CONSTRAINED_SPOTWELD_ID keyword, which places an id row ahead of the same eight
 * spot-weld columns as ConstrainedSpotWeld. Mydef lists ten column definitions covering two
 * 80-character groups. GetDefinition2 mirrors them with delegates bound to this instance, and its
 * first delegate reads ID rather than the id property declared below. ToString writes the keyword
 * header and then the writeDyna output.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Constrained
{
    public class ConstrainedSpotWeldId : FEM.Constraint, IKeyWord, IKeyWordSubset
    {
        #region Private Fields

        private readonly List<string> _names = new List<string>()
        {
            "*CONSTRAINED_SPOTWELD_ID"
        };

        private List<string> _options = new List<string>();

        private static readonly List<Tuple<Type, string, int>> Mydef;

        #endregion Private Fields

        static ConstrainedSpotWeldId()
        {
            // ID at width 10 plus unused1 at 70 gives the first 80 characters. The following eight
            // 10-wide columns give another 80.
            Mydef = new List<Tuple<Type, string, int>>()
            {
                Tuple.Create(typeof(long), "ID" , 10),
                Tuple.Create(typeof(string) , "unused1", 70),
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
        /// This lowercase id is not read by GetDefinition2, which takes the first column from ID.
        /// Assigning id alone therefore leaves the written identifier unchanged.
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// This 70-wide padding string stays null unless set.
        /// </summary>
        public string unused1 { get; set; }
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
            // The header string duplicates _names and must be kept equal to it.
            return "*CONSTRAINED_SPOTWELD_ID\n" + ((IKeyWordSubset)this).writeDyna();
        }

        #endregion Public methods
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // The order matches Mydef, with ID first and unused1 second, then the eight spot-weld
            // columns. Each delegate reads its value only when invoked.
            return new List<Tuple<Func<object>, string, int>>()
                    {
                        Tuple.Create<Func<object>, string, int>(() => ID , "ID" , 10),
                        Tuple.Create<Func<object>, string, int>(() => unused1 , "unused1" , 70),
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
