/*
 * Input-side schematic file; building it from just a name passes an empty id to the base File.
 */
using System;

namespace Melmedex.ACT.WorkBench.Schematic
{
	public class InputFile : Melviren.ProjectSchematic.File
	{
		public InputFile( String name ) : this(name, "")
		{
		}
		public InputFile( String name, String id ) : base( name, id )
		{
		}
	}
}
