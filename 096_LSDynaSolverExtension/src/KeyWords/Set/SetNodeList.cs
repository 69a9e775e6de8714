/*
 * Builds a node set keyword: a header line, then whatever writeDyna produces for this object, then
 * the member node IDs eight per line. The header card is ID, four doubles da1 to da4 and a
 * thirty-column string, eighty columns in all, listed once by type in GetDefinition and once with
 * live getters in GetDefinition2.
 */
using LSDynaSolverExtension.FEM;
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Set
{
    public class SetNodeList: NodeComponent,IKeyWord, IKeyWordSubset
    {
		private static readonly List<Tuple<Type,string, int>> Mydef = new List<Tuple<Type, string,int>>
		{
			Tuple.Create(typeof(long), "ID", 10),
			Tuple.Create(typeof(double), "da1", 10),
			Tuple.Create(typeof(double), "da2", 10),
			Tuple.Create(typeof(double), "da3", 10),
			Tuple.Create(typeof(double), "da4", 10),
			Tuple.Create(typeof(string), "unused1", 30),
		};
		public List<Tuple<Type,string, int>> GetDefinition() 
        { 
            return Mydef; 
        }
        
			public long id { get; set; }
		public double da1 { get; set; }
		public double da2 { get; set; }
		public double da3 { get; set; }
		public double da4 { get; set; }
		public string unused1 { get; set; }
		private List<string> _options = new List<string>(); 
		/// <summary>
		/// Both names are listed, but ToString always writes *SET_NODE_LIST as the header.
		/// </summary>
		private readonly List<string> _names = new List<string>() { "*SET_NODE_LIST", "*SET_NODE" }; 
		public List<string> Names
		{
			get
			{
				return _names;
			}
		}
		public List<string> Options 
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
			        
        private string writeElements()
        {
			return writeItems(); 
        }
        public override string ToString()
        {
            return 
                  "*SET_NODE_LIST\n" + 
                  this.writeDyna() + 
                  writeElements();
        }

		/// <summary>
		/// The first field reads the inherited ID, and each getter returns the current value when
		/// invoked; names and widths must match Mydef position by position.
		/// </summary>
		public List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			return new List<Tuple<Func<object>, string, int>>
			{
				Tuple.Create<Func<object>, string, int>(() => ID, "ID", 10),
				Tuple.Create<Func<object>, string, int>(() => da1, "da1", 10),
				Tuple.Create<Func<object>, string, int>(() => da2, "da2", 10),
				Tuple.Create<Func<object>, string, int>(() => da3, "da3", 10),
				Tuple.Create<Func<object>, string, int>(() => da4, "da4", 10),
				Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 30),
			};
		}
    }
}
