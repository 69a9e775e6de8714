/*
 * Writes a part set keyword as the *SET_PART_LIST header, the output of writeDyna for this object,
 * and the IDs of parts added through AddFEMPart, eight ten-column IDs per line. Its first card has
 * ID, da1 to da4 and a thirty-column string, totalling eighty columns, given as types in
 * GetDefinition and as getters in GetDefinition2.
 */
using LSDynaSolverExtension.FEM;
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Set
{
    public class SetPartList: PartComponent,IKeyWord, IKeyWordSubset
    {
		/// <summary>
		/// Static and shared across instances; its order and widths must match GetDefinition2 field
		/// for field.
		/// </summary>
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
		private readonly List<string> _names = new List<string>() { "*SET_PART_LIST" }; 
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
        /// <summary>
        /// With no parts added, writeItems contributes an empty string, so the output ends right
        /// after the writeDyna text.
        /// </summary>
        public override string ToString()
        {
            return 
                  "*SET_PART_LIST\n" + 
                  this.writeDyna() + 
                  writeElements();
        }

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
