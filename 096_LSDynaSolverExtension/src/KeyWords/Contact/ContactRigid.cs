/*
 * Contact variant whose extra card holds lcid, fcm and us in 10 columns each and a 50-column
 * unused1, written after the base card through writeSubOption. The constructor defaults the main
 * option to the nodes-to-rigid-body name, and Names lists the three rigid names.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.KeyWords;

namespace LSDynaSolverExtension.KeyWords.Contact
{
    public class ContactRigid : Contact, IKeyWord, IKeyWordSubset
    {
        private readonly List<string> _names = new List<string>()
        {
            "RIGID_NODES_TO_RIGID_BODY",
            "RIGID_BODY_ONE_WAY_TO_RIGID_BODY",
	        "RIGID_BODY_TWO_WAY_TO_RIGID_BODY"
        };

        /// <summary>
        /// Widths 10+10+10+50 give 80. Entries must match GetDefinition2 in order and width.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long),"lcid",10),
            Tuple.Create(typeof(long),"fcm",10),
            Tuple.Create(typeof(double),"us",10),
            Tuple.Create(typeof(string),"unused1",50)
        };

        public ContactRigid()
        {
            // Replaces Contact's AUTOMATIC_GENERAL default; the other rigid names can be set
            // through MainOption.
            base.Mainoption = "RIGID_NODES_TO_RIGID_BODY";// Sets default values for option string
        }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public long lcid { get; set; }

        public long fcm { get; set; }

        public double us { get; set; }

        public string unused1 { get; set; }

        public override List<string> Names
        {
            get { return _names; }
        }

        /// <summary>
        /// Through the re-listed interface this writes lcid, fcm, us and unused1 only.
        /// </summary>
        protected override string writeSubOption()
		{
            return KeyWordExtensionMethodClass.writeDyna((IKeyWordSubset)this);
		}

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
                 Tuple.Create((Func<object>)(()=>lcid), "lcid", 10),
                 Tuple.Create((Func<object>)(()=>fcm), "fcm", 10),
                 Tuple.Create((Func<object>)(()=>us), "us", 10),
                 Tuple.Create((Func<object>)(()=>unused1), "unused1", 50),
            };
        }
    }
}
