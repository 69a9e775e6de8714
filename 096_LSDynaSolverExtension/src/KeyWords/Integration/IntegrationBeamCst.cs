using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Integration
{
    /// <summary>
    /// Adds a second card of eight 10 column fields, 80 columns in all, that follows the base
    /// *INTEGRATION_BEAM card.
    /// </summary>
    public class IntegrationBeamCst : IntegrationBeam, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Definition of the class attributes
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
            new Tuple<Type, String, int>(typeof(Double), "D1", 10), //0
            new Tuple<Type, String, int>(typeof(Double), "D2", 10), //1
            new Tuple<Type, String, int>(typeof(Double), "D3", 10), //2
            new Tuple<Type, String, int>(typeof(Double), "D4", 10), //3
            new Tuple<Type, String, int>(typeof(Double), "sref", 10), //4
            new Tuple<Type, String, int>(typeof(Double), "tref", 10), //5
            new Tuple<Type, String, int>(typeof(Double), "D5", 10),  //6
            new Tuple<Type, String, int>(typeof(Double), "D6", 10)  //7
        };

        /// <summary>
        /// Definition of the class attributes
        /// </summary>
        public new List<Tuple<Type, String, int>> GetDefinition()
        {
            // Because this uses new rather than override, a caller holding an IntegrationBeam
            // reference gets the base layout instead.
            return Mydef;
        }

        /// <summary>
        /// Relative position of the four corners of the quadrilateral cross section of the beam.
        /// They span the perimeter of this quadrilaterial beam element counter clockwise.
        /// </summary>
        public double D1 { get; set; }

        /// <summary>
        /// Together with D1, D3 and D4 these are the quad corners, listed counter clockwise.
        /// </summary>
        public double D2 { get; set; }

        public double D3 { get; set; }
        public double D4 { get; set; }

        /// <summary>
        /// Quadrilateral cross-section reference width for thickness and normal direction (t-direction). The relative distance of D1, D2, D3, and D4 is scaled by sref &lt; 0 and tref &lt; 0.
        /// </summary>
        public double sref { get; set; }

        /// <summary>
        /// Quadrilateral cross-section reference width for the shape edge direction (s-direction).
        /// </summary>
        public double tref { get; set; }

        /// <summary>
        /// Relative position inside the quad
        /// </summary>
        public double D5 { get; set; }

        /// <summary>
        /// D5 and D6 hold relative positions inside the quad.
        /// </summary>
        public double D6 { get; set; }

        public override String ToString()
        {
            // Copying into a plain IntegrationBeam makes copy.ToString write only the header and
            // first card, with no Cst fields.
            IntegrationBeam copy = new IntegrationBeam();
            copy.DeepCloneFields(this);
            // The base card is written first and this object's card second; swapping the two parts
            // would change the order of lines in the deck.
            return copy + KeyWordExtensionMethodClass.writeDyna(this);
        }

        /// <summary>
        /// Definition for LSDYNA
        /// Functions are constructed on the fly (at execution time)
        /// to always be up to date.
        /// </summary>
        /// <returns>Definition for LSDyna</returns>
        public  new List<Tuple<Func<object>, string, int>> GetDefinition2()
        {

            // The order here must match Mydef, since both describe the same columns.
            return new List<Tuple<Func<object>, string, int>>
            {
                new Tuple<Func<object>, string, int>( () =>  D1, "D1", 10),
                new Tuple<Func<object>, string, int>( () =>  D2, "D2", 10),
                new Tuple<Func<object>, string, int>( () =>  D3, "D3", 10),
                new Tuple<Func<object>, string, int>( () =>  D4, "D4", 10),
                new Tuple<Func<object>, string, int>( () =>  sref, "sref", 10),
                new Tuple<Func<object>, string, int>( () =>  tref, "tref", 10),
                new Tuple<Func<object>, string, int>( () =>  D5, "D5", 10),
                new Tuple<Func<object>, string, int>( () =>  D6, "D6", 10)
            };
        }
    }
}
