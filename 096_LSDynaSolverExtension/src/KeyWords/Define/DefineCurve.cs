/*
 * Models a *DEFINE_CURVE keyword: one card of scaling, offset and type fields followed by the
 * curve's points. It inherits Points from Curve and turns each point into text through a
 * DefineCurveAtom, with the point's X as a1 and its Y as o1. ToString joins three parts in order:
 * the header, the writeDyna output for the eight-field card, and the point text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Define
{
    public class DefineCurve : Curve, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// This readonly static list is shared by all instances. Eight fields of width 10 fill 80
        /// characters.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create<Type, string, int>(typeof(long), "ID",10),
            Tuple.Create<Type, string, int>(typeof(long), "sidr",10),
            Tuple.Create<Type, string, int>(typeof(double), "sfa",10),
            Tuple.Create<Type, string, int>(typeof(double), "sfo",10),
            Tuple.Create<Type, string, int>(typeof(double), "offa",10),
            Tuple.Create<Type, string, int>(typeof(double), "offo",10),
            Tuple.Create<Type, string, int>(typeof(double), "dattyp",10),
            Tuple.Create<Type, string, int>(typeof(string), "unused1",10)
        };

        public List<Tuple<Type, String, int>> GetDefinition() 
        {
            return Mydef;
        }

        public Int64 id { get; set; }
        public Int64 sidr { get; set; }
        public Double sfa { get; set; }
        public Double sfo { get; set; }
        public Double offa { get; set; }
        public Double offo { get; set; }
        public Double dattyp { get; set; }
        public String unused1 { get; set; }

        /// <summary>
        /// Names returns this same list instance on every read, so an entry added through Names
        /// stays.
        /// </summary>
        readonly private List<string> _names = new List<string> { "*DEFINE_CURVE" };
        public List<string> Names { get { return _names; } }
        private List<string> _options = new List<string>();
        public List<string> Options { get { return _options; } set { _options = value; } }


        
        String writePoints()
        {
            // One atom is reused for all points, and its text is appended before the next point
            // overwrites a1 and o1.
            var i = new DefineCurveAtom();
            var x = new StringBuilder();
            // this must be done a bit specific for this keyword
            foreach (var point in this.Points)
            {
                i.a1 = point.X;
                i.o1 = point.Y;
                x.Append(i.ToString());
            }
            // With no points the loop never runs and this returns an empty string, so ToString
            // ends with the field card.
            return x.ToString();
        }

        public override String ToString()
        {
            // The point text follows the card. For the points (0,0) and (1,5), the atom is filled
            // first as a1=0, o1=0 and then as a1=1, o1=5.
            return "*DEFINE_CURVE\n" + this.writeDyna() + writePoints();
        }

        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, String, int>>
            {

            Tuple.Create<Func<object>, String, int>(()=>ID ,"ID", 10),
            Tuple.Create<Func<object>, String, int>(()=>sidr ,"sidr", 10),
            Tuple.Create<Func<object>, String, int>(()=>sfa ,"sfa", 10),
            Tuple.Create<Func<object>, String, int>(()=>sfo ,"sfo", 10),
            Tuple.Create<Func<object>, String, int>(()=>offa ,"offa", 10),
            Tuple.Create<Func<object>, String, int>(()=>offo ,"offo", 10),
            Tuple.Create<Func<object>, String, int>(()=>dattyp ,"dattyp", 10),
            Tuple.Create<Func<object>, String, int>(()=>unused1 ,"unused1", 10)
            };
        }

    }
}
