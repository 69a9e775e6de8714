/*
 * Output-side counterpart of InputFile, which likewise passes an empty id when only a name is
 * given.
 */
using System;

namespace Melmedex.ACT.WorkBench.Schematic
{
	public class OutputFile : Melviren.ProjectSchematic.File
	{
		public OutputFile( String name ) : this(name, "")
		{
		}
		public OutputFile( String name, String id ) : base( name, id )
		{
		}
	}
}
