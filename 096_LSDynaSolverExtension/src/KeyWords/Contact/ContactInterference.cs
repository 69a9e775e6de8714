/*
 * Contact variant whose extra card holds two 10-column integer fields and a 60-column unused1, 80
 * in all, written after the base card through writeSubOption. The constructor defaults the main
 * option to the surface-to-surface interference name, and Names lists the three interference
 * names.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.KeyWords;

namespace LSDynaSolverExtension.KeyWords.Contact
{
    public class ContactInterference : Contact, IKeyWord, IKeyWordSubset
    {
        private readonly List<string> _names = new List<string>()
        {
            "NODES_TO_SURFACE_INTERFERENCE",
            "SURFACE_TO_SURFACE_INTERFERENCE",
            "ONE_WAY_SURFACE_TO_SURFACE_INTERFERENCE"
        };

        /// <summary>
        /// Widths 10+10+60 give 80. Entries must match GetDefinition2 in order and width.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long),"lcid1",10),
            Tuple.Create(typeof(long),"lcid2",10),
            Tuple.Create(typeof(string),"unused1",60)
        };

        public ContactInterference()
        {
            // Replaces Contact's AUTOMATIC_GENERAL default.
            base.Mainoption = "SURFACE_TO_SURFACE_INTERFERENCE";
        }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public long lcid1 { get; set; }

        public long lcid2 { get; set; }

        public string unused1 { get; set; }

        public override List<string> Names
        {
            get { return _names; }
        }

        /// <summary>
        /// Through the re-listed interface this writes lcid1, lcid2 and unused1 only.
        /// </summary>
        protected override string writeSubOption()
		{
            return KeyWordExtensionMethodClass.writeDyna((IKeyWordSubset)this);
		}

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
                 Tuple.Create((Func<object>)(()=>lcid1), "lcid1", 10),
                 Tuple.Create((Func<object>)(()=>lcid2), "lcid2", 10),
                 Tuple.Create((Func<object>)(()=>unused1), "unused1", 60)
            };
        }
    }
}
