/*
 * Contact variant whose extra card holds three 10-column integer fields and a 50-column unused1,
 * 80 in all, written after the base card through writeSubOption. The constructor defaults the main
 * option to the surface-to-surface eroding name, and Names lists the three eroding names.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.KeyWords;

namespace LSDynaSolverExtension.KeyWords.Contact
{
    public class ContactEroding : Contact, IKeyWord, IKeyWordSubset
    {
        private readonly List<string> _names = new List<string>()
        {
            "ERODING_NODES_TO_SURFACE",
            "ERODING_SINGLE_SURFACE",
            "ERODING_SURFACE_TO_SURFACE"
        };

        /// <summary>
        /// Widths 10+10+10+50 give 80. Entries must match GetDefinition2 in order and width.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long),"isym",10),
            Tuple.Create(typeof(long),"erosop",10),
            Tuple.Create(typeof(long),"iadj",10),
            Tuple.Create(typeof(string),"unused1",50),
        };

        public ContactEroding()
        {
            // Replaces Contact's AUTOMATIC_GENERAL default; the other two eroding names can be set
            // through MainOption.
            base.Mainoption = "ERODING_SURFACE_TO_SURFACE";// Sets default values for option string
        }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public long isym { get; set; }

        public long erosop { get; set; }

        public long iadj { get; set; }

        public string unused1 { get; set; }

        public override List<string> Names
        {
            get { return _names; }
        }

        /// <summary>
        /// Through the re-listed interface this writes isym, erosop, iadj and unused1 only.
        /// </summary>
        protected override string writeSubOption()
		{
            return KeyWordExtensionMethodClass.writeDyna((IKeyWordSubset)this);
		}

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
                 Tuple.Create((Func<object>)(()=>isym), "isym", 10),
                 Tuple.Create((Func<object>)(()=>erosop), "erosop", 10),
                 Tuple.Create((Func<object>)(()=>iadj), "iadj", 10),
                 Tuple.Create((Func<object>)(()=>unused1), "unused1", 50),
            };
        }
    }
}
