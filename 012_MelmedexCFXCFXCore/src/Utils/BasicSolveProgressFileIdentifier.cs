/*
 * Lists the files that keep a basic solve's progress: the persisted output patterns alone form
 * ProgressFiles, and the temporary monitor files, those patterns and the solver output patterns
 * together form AppendedProgressFiles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melmedex.CFX.CFXCore.Utils
{
    internal class BasicSolveProgressFileIdentifier : ProgressFileIdentifer
    {
		private static ReadOnlyCollection<string> temporaryMonFiles = new ReadOnlyCollection<string>(new List<String>() { "mon", "mon.old", "gui-err.txt" });
		
		private static ReadOnlyCollection<string> persistedOutputFiles = new ReadOnlyCollection<string>(new List<String>()
            {   
				"*.nlh",
				"*.gst"
            });

		internal static ReadOnlyCollection<string> TemporaryMonFiles
		{
			get { return temporaryMonFiles; }
		}

		internal static ReadOnlyCollection<string> PersistedOutputFiles
		{
			get { return persistedOutputFiles; }
		}

		internal override ReadOnlyCollection<string> ProgressFiles
		{
			get { return persistedOutputFiles; }
		}

		internal override IEnumerable<string> AppendedProgressFiles
		{
		 get
		    {
		    // A fresh list is built on each read, in this order: the three monitor names, then the
		    // two persisted patterns, then the two output patterns. That is seven entries, and
		    // callers can change it without touching the shared static lists.
		    List<String> appendedFiles = new List<string>(temporaryMonFiles);
			appendedFiles.AddRange( persistedOutputFiles );
            appendedFiles.Add("*.out");
            appendedFiles.Add("*.stdout");
		    return appendedFiles;

		    }
		}
	
      
    }
}
