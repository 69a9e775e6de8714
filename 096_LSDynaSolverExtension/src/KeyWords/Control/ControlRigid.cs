/*
 * Models a control card with eight integer fields, each described twice. A static table of type,
 * name and column width is shared by all instances, and a list built on each call pairs the same
 * names and widths with getters that read the live property values. ToString puts the fixed
 * heading line in front of whatever KeyWordExtensionMethodClass.writeDyna returns for the object.
 * The two descriptions list the fields in the same order, and their widths of 8×10 add up to 80,
 * the width of one keyword input card.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Automation;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Common;
using Melmedex.ACT.Core;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords;

namespace LSDynaSolverExtension.KeyWords.Control
{
    public class ControlRigid : FemControl, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Built once in the static constructor and handed out by GetDefinition; readonly fixes the
        /// reference, not the list contents.
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef;

        public long lmf { get; set; }
        public long jntf { get; set; }
        public long orthmd { get; set; }
        public long partm { get; set; }
        public long sparse { get; set; }
        public long metalf { get; set; }
        public long plotel { get; set; }
        public long rbsms { get; set; }

        static ControlRigid()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(long), "lmf", 10),
                Tuple.Create(typeof(long), "jntf", 10),
                Tuple.Create(typeof(long), "orthmd", 10),
                Tuple.Create(typeof(long), "partm", 10),
                Tuple.Create(typeof(long), "sparse", 10),
                Tuple.Create(typeof(long), "metalf", 10),
                Tuple.Create(typeof(long), "plotel", 10),
                Tuple.Create(typeof(long), "rbsms", 10)
            };

        }

        /// <summary>
        /// Returns the shared static list itself, so a caller that edits it changes the definition
        /// for every ControlRigid.
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// Builds a fresh list on each call; each lambda captures this instance and reads its
        /// property when invoked, not when the list is built, so later assignments show up.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => lmf), "lmf", 10),
                Tuple.Create(new Func<object>(() => jntf), "jntf", 10),
                Tuple.Create(new Func<object>(() => orthmd), "orthmd", 10),
                Tuple.Create(new Func<object>(() => partm), "partm", 10),
                Tuple.Create(new Func<object>(() => sparse), "sparse", 10),
                Tuple.Create(new Func<object>(() => metalf), "metalf", 10),
                Tuple.Create(new Func<object>(() => plotel), "plotel", 10),
                Tuple.Create(new Func<object>(() => rbsms), "rbsms", 10)
            };
        }

        /// <summary>
        /// Options starts empty, and the setter replaces the list outright; assigning null makes
        /// the getter return null.
        /// </summary>
        private List<String> _options = new List<string>();
        private readonly List<String> _names = new List<string> { "*CONTROL_RIGID" };
        public List<string> Names { get { return _names; } }
        public List<string> Options { get { return _options; } set { _options = value; } }


        public override string ToString()
        {
            return "*CONTROL_RIGID\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

    }
}
