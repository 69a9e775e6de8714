/*
 * Describes a card of eight long values, K1 to K8, each ten columns wide for eighty in all.
 * GetDefinition gives the field types from one shared static list, and GetDefinition2 pairs the
 * same names and widths with getters for this instance's values.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Set.Detail
{
	public class SetSolidListAtom : IKeyWordSubset
	{
		/// <summary>
		/// Shared by every instance and handed out by reference, so changing the returned list
		/// alters the layout for all of them.
		/// </summary>
		private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> 
		{ 
			Tuple.Create(typeof(long), "K1", 10), 
			Tuple.Create(typeof(long), "K2", 10), 
			Tuple.Create(typeof(long), "K3", 10), 
			Tuple.Create(typeof(long), "K4", 10), 
			Tuple.Create(typeof(long), "K5", 10), 
			Tuple.Create(typeof(long), "K6", 10), 
			Tuple.Create(typeof(long), "K7", 10), 
			Tuple.Create(typeof(long), "K8", 10)
		};
		List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
		{ 
            return Mydef; 
		}

		public long K1 { get; set; }

		public long K2 { get; set; }

		public long K3 { get; set; }

		public long K4 { get; set; }

		public long K5 { get; set; }

		public long K6 { get; set; }

		public long K7 { get; set; }

		public long K8 { get; set; }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // A new list is built on each call, and each getter reads its property when invoked,
            // not when the list is made.
            return new List<Tuple<Func<object>, string, int>>
		    { 
			    Tuple.Create<Func<object>, string, int>(() => K1, "K1", 10), 
			    Tuple.Create<Func<object>, string, int>(() => K2, "K2", 10), 
			    Tuple.Create<Func<object>, string, int>(() => K3, "K3", 10), 
			    Tuple.Create<Func<object>, string, int>(() => K4, "K4", 10), 
			    Tuple.Create<Func<object>, string, int>(() => K5, "K5", 10), 
			    Tuple.Create<Func<object>, string, int>(() => K6, "K6", 10), 
			    Tuple.Create<Func<object>, string, int>(() => K7, "K7", 10), 
			    Tuple.Create<Func<object>, string, int>(() => K8, "K8", 10)
		    };
        }
	}
}
