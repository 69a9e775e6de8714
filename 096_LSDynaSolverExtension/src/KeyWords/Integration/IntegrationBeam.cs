using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Integration
{
    /// <summary>
    /// Writes one *INTEGRATION_BEAM card whose six fields, 10+10+10+10+10+30, add up to an 80
    /// column line.
    /// </summary>
    public class IntegrationBeam : BeamIntegration, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Definition of the class attributes
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
            new Tuple<Type, String, int>(typeof(long), "ID", 10), //0
            new Tuple<Type, String, int>(typeof(long), "nip", 10), //1
            new Tuple<Type, String, int>(typeof(Double), "ra", 10),//2
            new Tuple<Type, String, int>(typeof(long), "icst", 10),//3
            new Tuple<Type, String, int>(typeof(long), "K", 10),    //4
            new Tuple<Type, String, int>(typeof(String), "unused1", 30) //5
        };
        /// <summary>
        /// Get defintion of the class attributes
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            // The same static list is returned to every caller, so changing it alters the layout
            // for all instances.
            return Mydef;
        }
        /// <summary>
        /// Other options for this keyword
        /// </summary>
        private List<String> _options = new List<String>();
        /// <summary>
        /// Name of this keyword
        /// </summary>
        private readonly List<String> _names = new List<String>{ "*INTEGRATION_BEAM" };

        /// <summary>
        /// The ID of this integration set
        /// </summary>
        public long id { get; set; }

        /// <summary>
        /// Number of integration points to generate
        /// Zero if points are to be entered manually in subsequent line(s).
        /// </summary>
        public long nip { get; set; }

        /// <summary>
        /// Cross-sectional radius of the beam
        /// Used to calculate the cross-sectional area of the beam
        /// </summary>
        public double ra { get; set; }

        /// <summary>
        /// Cross-section integration rule
        /// Only 0 is supported
        /// </summary>
        public long icst { get; set; }

        /// <summary>
        /// Consistent mass matrix flag
        /// No is only supported
        /// </summary>
        public long K { get; set; }

        /// <summary>
        /// unused
        /// </summary>
        public string unused1 { get; set; }

        public List<String> Names
        {
            get
            {
                return _names;
            }
        }

        public List<String> Options
        {
            get
            {
                return _options;
            }
            set
            {
                _options = value;
            }
        }

        public override String ToString()
        {
            // The card header comes first and the field line follows, both taken from the values
            // at call time.
            return "*INTEGRATION_BEAM\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        /// <summary>
        /// Deep copy this object
        /// </summary>
        /// <param name="copy">IntegrationBeam object to copy</param>
        internal void DeepCloneFields(IntegrationBeam copy)
        {
            // ID here refers to a member not declared in this file, while GetDefinition2 and
            // ToString write ID rather than the id property declared below.
            ID = copy.ID;
            nip = copy.nip;
            ra = copy.ra;
            icst = copy.icst;
            K = copy.K;
            // Options and integration points are not copied, only the six card fields.
            unused1 = copy.unused1;
        }


        /// <summary>
        /// Definition for LSDYNA
        /// Functions are constructed on the fly (at execution time)
        /// to always be up to date.
        /// </summary>
        /// <returns>Definition for LSDyna</returns>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {

            // A fresh list of lambdas is built on every call, so each one reads the current
            // property value when it is invoked rather than when the list is built.
            return new List<Tuple<Func<object>, string, int>>
            {
                new Tuple<Func<object>, string, int>( () =>  ID, "ID", 10),
                new Tuple<Func<object>, string, int>( () =>  nip, "nip", 10),
                new Tuple<Func<object>, string, int>( () =>  ra, "ra", 10),
                new Tuple<Func<object>, string, int>( () =>  icst, "icst", 10),
                new Tuple<Func<object>, string, int>( () =>  K, "K", 10),
                new Tuple<Func<object>, string, int>( () =>  unused1, "unused1", 30)
            };
        }

    }
}
