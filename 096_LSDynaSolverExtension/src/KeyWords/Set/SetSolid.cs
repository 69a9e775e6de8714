/*
 * Defines two element set keywords, *SET_SOLID and *SET_BEAM, with the same shape: a header,
 * writeDyna's text for the object, then the IDs of elements added through AddElement in ten-column
 * fields, eight per line. Each has a one-card layout of ID in ten columns and a seventy-column
 * string, listed by type and by live getter.
 */
using LSDynaSolverExtension.FEM;
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Set
{
    public class SetSolid: ElementComponent,IKeyWord, IKeyWordSubset
    {
		/// <summary>
		/// ID takes ten columns and unused1 seventy, filling an eighty-column card.
		/// </summary>
		private static readonly List<Tuple<Type,string, int>> Mydef = new List<Tuple<Type, string,int>>
		{
			Tuple.Create(typeof(long), "ID", 10),
			Tuple.Create(typeof(string), "unused1", 70),
		};
		public List<Tuple<Type,string, int>> GetDefinition() 
        { 
            return Mydef; 
        }
        
			public long id { get; set; }
		public string unused1 { get; set; }
		private List<string> _options = new List<string>(); 
		private readonly List<string> _names = new List<string>() { "*SET_SOLID" }; 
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
            // With three elements this yields the header, writeDyna's output and one line of three
            // right-aligned IDs followed by a newline.
            return 
                  "*SET_SOLID\n" + 
                  this.writeDyna() + 
                  writeElements();
        }

		public List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			// Entries must follow Mydef's order and widths; ID here is the inherited property.
			return new List<Tuple<Func<object>, string, int>>
			{
				Tuple.Create<Func<object>, string, int>(() => ID, "ID", 10),
				Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 70),
			};
		}
    }

    /// <summary>
    /// Same layout and output as SetSolid apart from the keyword text; the two share no code beyond
    /// ElementComponent, so a change to one has to be repeated in the other.
    /// </summary>
    public class SetBeam : ElementComponent, IKeyWord, IKeyWordSubset
    {
		private static readonly List<Tuple<Type,string, int>> Mydef = new List<Tuple<Type, string,int>>
		{
			Tuple.Create(typeof(long), "ID", 10),
			Tuple.Create(typeof(string), "unused1", 70),
		};
		public List<Tuple<Type,string, int>> GetDefinition() 
        { 
            return Mydef; 
        }
        
			public long id { get; set; }
		public string unused1 { get; set; }
		private List<string> _options = new List<string>(); 
		private readonly List<string> _names = new List<string>() { "*SET_BEAM" }; 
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
                  "*SET_BEAM\n" + 
                  this.writeDyna() + 
                  writeElements();
        }

		public List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			return new List<Tuple<Func<object>, string, int>>
			{
				Tuple.Create<Func<object>, string, int>(() => ID, "ID", 10),
				Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 70),
			};
		}
    }
}
