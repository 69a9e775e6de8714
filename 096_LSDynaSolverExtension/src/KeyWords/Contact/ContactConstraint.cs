/*
 * Contact variant whose extra card holds kpf in 10 columns and unused1 in 70, 80 in all, written
 * after the base card through writeSubOption. The constructor defaults the main option to the
 * surface-to-surface name.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.KeyWords;

namespace LSDynaSolverExtension.KeyWords.Contact
{
    public class ContactConstraint : Contact, IKeyWord, IKeyWordSubset
    {
        private readonly List<string> _names = new List<string>()
        {
            "CONSTRAINT_NODES_TO_SURFACE",
            "CONSTRAINT_SURFACE_TO_SURFACE"
        };

        /// <summary>
        /// Widths 10 and 70 add up to 80. Entries must match GetDefinition2 in order and width.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(double),"kpf",10),
            Tuple.Create(typeof(string),"unused1",70),
        };

        public ContactConstraint()
        {
            // Replaces Contact's AUTOMATIC_GENERAL default.
            base.Mainoption = "CONSTRAINT_SURFACE_TO_SURFACE";// Sets default values for option string
        }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public double kpf { get; set; }

        public string unused1 { get; set; }

        public override List<string> Names
        {
            get { return _names; }
        }

        /// <summary>
        /// Through the re-listed interface this writes kpf and unused1, not the base fields.
        /// </summary>
        protected override string writeSubOption()
		{
            return KeyWordExtensionMethodClass.writeDyna((IKeyWordSubset)this);
		}

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
                 Tuple.Create((Func<object>)(()=>kpf), "kpf", 10),
                 Tuple.Create((Func<object>)(()=>unused1), "unused1", 70),
            };
        }
    }
}
