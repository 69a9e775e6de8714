/*
 * Execute reads the stored input file name under a read lock and joins it with the setup system's
 * working directory. It parses that file, then takes the input file object's Parameters list under
 * a write lock. Next it appends one new parameter data object for each parsed name and value pair.
 * The same data reference is bound as IMelmedexInputFile for reading and as InputFileDataObject
 * for writing.
 */
namespace Melmedex.MELMEDEX.Commands
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.Units;
	using Melmedex.MELMEDEX.Core;
	using Melmedex.MELMEDEX.DataModel;
	using Melmedex.ProjectSchematic.Queries;
    using Melmedex.MELMEDEX.DataModel.Tools;
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// Reads the parameters defined in an input file and adds them to the input file's parameter list.
	/// </summary>
	internal static class ParseParametersFromFile
	{
		internal static void Execute( IFullContext context, DataReference inputFileDataReference )
		{
			InputFileParser parser = new InputFileParser();
			string fileName = string.Empty;

			using( context.ContainerReadLock(inputFileDataReference.Container))
			{
				IMelmedexInputFile dataObject = context.Project.Bind<IMelmedexInputFile>( inputFileDataReference );
				fileName = dataObject.FileName;
			}

			// Find the full path to the setup directory
			string uniqueSystemDirectoryName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context,
				inputFileDataReference.Container);

			string setupDirectoryPath = context.Project.FileManager.GetActiveAddinDirectoryPath(
				uniqueSystemDirectoryName, "MELMEDEX" );
			// The parsed file is the copy in the setup directory, so the stored file name must be
			// a name relative to that directory.
			parser.ParseFile( Path.Combine( setupDirectoryPath, fileName ) );

			List<DataReference> associatedReferences = null;
            using (context.ContainerWriteLock(inputFileDataReference.Container))
			{

				InputFileDataObject dataObject = context.Project.Bind<InputFileDataObject>( inputFileDataReference );
				// Each Add in the loop below goes to the list obtained here.
				associatedReferences = dataObject.Parameters;
			}

			foreach( KeyValuePair<string, double> pair in parser.Parameters )
			{
				// A separate write lock is taken for each parameter rather than one lock around
				// the whole loop. Nothing here removes or checks existing entries, so every call
				// appends new parameter objects even when the same names already exist.
				using (context.ContainerWriteLock(inputFileDataReference.Container))
				{
					APDLParameterDataObject param = new APDLParameterDataObject( pair.Key, 
                        context.Project.GetContainerObject(inputFileDataReference.Container, Addin.MelmedexMagicKey) );
					// The Quantity is built from the parsed number alone, with no unit given.
					param.Value = new Quantity( pair.Value );
					associatedReferences.Add( param.GetDataReference() );
				}
			}
		}
	}
}
