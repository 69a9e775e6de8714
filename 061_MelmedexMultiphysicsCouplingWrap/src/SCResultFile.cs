namespace Melmedex.MultiphysicsCoupling.Wrappers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Encapsulates usage of the SCResultFile library in .NET
    /// </summary>
    public class SCResultFile : IDisposable
    {
        /// <summary>
        /// Capacity in characters of each chunk read from the native string calls; the buffers are
        /// sized one larger.
        /// </summary>
        const int MAXLEN = 100;
        /// <summary>
        /// Native handle returned by OpenResultFile(string, out int); stays -1 until a file has
        /// been opened.
        /// </summary>
        private int id = -1;
        private bool fileIsOpen;
        private string path;
        private string[] variables;
        /// <summary>
        /// Cache of level names keyed by chartable data name. It is filled lazily and emptied by
        /// Clean.
        /// </summary>
        private readonly Dictionary<string, string[]> levels;
        private readonly Dictionary<string, string> parentLevels;
        private readonly Dictionary<string, string[]> childLevels;
        private readonly Dictionary<string, string[]> levelDataNames;

        /// <summary>
        /// Runs once per AppDomain, before first use. If SCResultFile.dll cannot be found, the
        /// error is swallowed and no unload handler is registered. Every later native call then
        /// throws DllNotFoundException at the point of use.
        /// </summary>
        static SCResultFile()
        {
            try
            {
                OpenWrapper();
                // Registered only after OpenWrapper succeeded, so CloseWrapper is never called for
                // a wrapper that was not opened.
                AppDomain.CurrentDomain.DomainUnload += CurrentDomain_DomainUnload;
            }
            catch (DllNotFoundException)
            {
                // Suppress - quietly return without wrapping
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SCResultFile()
        {
            levels = new Dictionary<string, string[]>();
            parentLevels = new Dictionary<string, string>();
            childLevels = new Dictionary<string, string[]>();
            levelDataNames = new Dictionary<string, string[]>();
        }

        /// <summary>
        /// Initializes the native result file wrapper
        /// </summary>
        [DllImport("SCResultFile.dll", EntryPoint = "OpenWrapper")]
        private static extern void OpenWrapper();

        /// <summary>
        /// Releases the native result file wrapper
        /// </summary>
        [DllImport("SCResultFile.dll", EntryPoint = "CloseWrapper")]
        private static extern void CloseWrapper();

        /// <summary>
        /// Opens SC result ".sc0" file
        /// </summary>
        /// <param name="scResultFileName">Path to result file</param>
        /// <param name="iError">Error code</param>
        /// <returns>-1 if error, else 0</returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "OpenResultFile")]
        private static extern int OpenResultFile(string scResultFileName, out int iError);

        /// <summary>
        /// Closes SC result ".sc0" file
        /// </summary>
        /// <param name="instanceId">Result file id</param>
        /// <param name="iError">Error code</param>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "CloseResultFile")]
        private static extern void CloseResultFile(int instanceId, out int iError);

        /// <summary>
        /// Gets all the chartable data that exists in a result (".sc0") file
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="chartableDataNames">
        /// Char. set Max. 100 chars per call&#xD;New line char means new chunk of data that resulted from previous call
        /// </param>
        /// <param name="offset">Max. 100 chars per call</param>
        /// <param name="maxChars">Max. 100 chars per call</param>
        /// <param name="iError">Error code</param>
        /// <returns>
        /// -1 if the function is called again to receive more data
        /// An offset of -1 is returned if the end of the string is reached
        /// </returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetChartableDataNames")]
        private static extern int GetChartableDataNames(int instanceId, StringBuilder chartableDataNames, int offset, int maxChars, out int iError);

        /// <summary>
        /// Gets the corresponding levels of a chartable data
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="levelNames">
        /// Char. set Max. 100 chars per call&#xD;New line char means new chunk of data that resulted from previous call
        /// </param>
        /// <param name="offset">Max. 100 chars per call</param>
        /// <param name="maxChars">Max. 100 chars per call</param>
        /// <param name="chartabelDataName">Chartable data name</param>
        /// <param name="iError">Error code</param>
        /// <returns>
        /// -1 if the function is called again to receive more data
        /// An offset of -1 is returned if the end of the string is reached
        /// </returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetLevelNamesByChartableData")]
        private static extern int GetLevelNamesByChartableData(int instanceId, StringBuilder levelNames, int offset, int maxChars, string chartabelDataName, out int iError);

        /// <summary>
        /// Gets the Chartable/Child/Parent Data Names of a specific Level within the Results File. Please Note: Call order does not matter.
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="levelDataNames">
        /// Char. set Max. 100 chars per call&#xD;New line char means new chunk of data that resulted from previous call
        /// </param>
        /// <param name="offset">Max. 100 chars per call</param>
        /// <param name="maxChars">Max. 100 chars per call</param>
        /// <param name="level">Level</param>
        /// <param name="iError">Error code</param>
        /// <returns>
        /// -1 if the function is called again to receive more data
        /// An offset of -1 is returned if the end of the string is reached
        /// </returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetLevelDataNamesByLevel")]
        private static extern int GetLevelDataNamesByLevel(int instanceId, StringBuilder levelDataNames, int offset, int maxChars, string level, out int iError);

        /// <summary>
        /// Gets the name of the a Level's Parent
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="levelDataNames">
        /// Char. set Max. 100 chars per call&#xD;New line char means new chunk of data that resulted from previous call
        /// </param>
        /// <param name="offset">Max. 100 chars per call</param>
        /// <param name="maxChars">Max. 100 chars per call</param>
        /// <param name="level">Level</param>
        /// <param name="iError">Error code</param>
        /// <returns>
        /// -1 if the function is called again to receive more data
        /// An offset of -1 is returned if the end of the string is reached
        /// </returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetParentLevelName")]
        private static extern int GetParentlevelName(int instanceId, StringBuilder levelDataNames, int offset, int maxChars, string level, out int iError);

        /// <summary>
        /// Gets all of the Level's Children
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="levelDataNames">
        /// Char. set Max. 100 chars per call&#xD;New line char means new chunk of data that resulted from previous call
        /// </param>
        /// <param name="offset">Max. 100 chars per call</param>
        /// <param name="maxChars">Max. 100 chars per call</param>
        /// <param name="level">Level</param>
        /// <param name="iError">Error code</param>
        /// <returns>
        /// -1 if the function is called again to receive more data
        /// An offset of -1 is returned if the end of the string is reached
        /// </returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetChildLevelNames")]
        private static extern int GetChildLevelNames(int instanceId, StringBuilder levelDataNames, int offset, int maxChars, string level, out int iError);

        /// <summary>
        /// Gets end index for a particular Chartable Data
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="levelName">Level data name</param>
        /// <param name="iError">Error code</param>
        /// <returns>End index of given chartable data name</returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetEndIndexByLevel")]
        private static extern uint GetEndIndexByLevel(int instanceId, [MarshalAs(UnmanagedType.BStr)]string levelName, out int iError);

        /// <summary>
        /// Sets the Chartable Data Name, Level Name, Start and End Indices for chart data extraction. Has to be called before GetChartableData(...).
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="chartableDataName">Name of Chartable Data</param>
        /// <param name="levelName">Name of Level</param>
        /// <param name="startIndex">Start Index</param>
        /// <param name="endIndex">End Index</param>
        /// <param name="iError">Error code</param>
        /// <returns>Total Number of Chartable Data Points according to start and end indices</returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "SetChartInfo")]
        private static extern uint SetChartInfo(int instanceId, [MarshalAs(UnmanagedType.BStr)]string chartableDataName, [MarshalAs(UnmanagedType.BStr)]string levelName, uint startIndex, uint endIndex, out int iError);

        /// <summary>
        /// Sets the Chartable Data Name, Base Level Name Base Level Result Index and the Refinement Level. 
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="chartableDataName">Name of Chartable Data</param>
        /// <param name="baseLevelName">The Base Level Name</param>
        /// <param name="baseLevelIndex">The Result Index for the Base Level</param>
        /// <param name="refinementLevel">Refinement LOD (Level of Detail)</param>
        /// <param name="iError">Error code</param>
        /// <returns>Size of refined incoming data array</returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "SetChartInfoForRefinement")]
        private static extern uint SetChartInfoForRefinement(int instanceId, [MarshalAs(UnmanagedType.BStr)]string chartableDataName, [MarshalAs(UnmanagedType.BStr)]string baseLevelName, uint baseLevelIndex, [MarshalAs(UnmanagedType.BStr)]string refinementLevel, out int iError);

        /// <summary>
        /// Gets exactly the number of chartable data points provided in last call to SetChartInfo(...)
        /// The name of the sought after variable and the start and stop indices for the variable are provided
        /// in the most recent call to SetChartInfo(...)
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="dataArray">The buffer holding the chartable data</param>
        /// <param name="iError">Error code</param>
        /// <returns>Number of chartable data values put into buffer</returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetChartableData")]
        private static extern uint GetChartableData(int instanceId, [Out]double[] dataArray, out int iError);

        /// <summary>
        /// Gets the level indices of start of new levels
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="dataArray">Indices</param>
        /// <param name="iError">Error code</param>
        /// <returns>Number of indices</returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetLevelIndices")]
        private static extern uint GetLevelIndices(int instanceId, [Out]uint[] dataArray, out int iError);

        /// <summary>
        /// Gets results data for levels (for example, frames, time steps, etc.)
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="levelData">Name of the chartable data contained in the Level</param>
        /// <param name="levelName">Name of the Level</param>
        /// <param name="dataArray">The buffer holding the level data</param>
        /// <param name="startIndex">Start and end indices for extraction purposes</param>
        /// <param name="endIndex">End indices for extraction purposes</param>
        /// <param name="iError">Error code</param>
        /// <returns>Number of level data values put into buffer</returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetLevelData")]
        private static extern uint GetLevelData(int instanceId, [MarshalAs(UnmanagedType.BStr)]string levelData, [MarshalAs(UnmanagedType.BStr)]string levelName, [Out]double[] dataArray, uint startIndex, uint endIndex, out int iError);

        /// <summary>
        /// Gets the current post processing mode of the result file
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="iError">Error code</param>
        /// <returns>-1 for undefined, 1 for transient and 2 for static</returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetMode")]
        private static extern int GetMode(int instanceId, out int iError);

        /// <summary>
        /// Refreshes the post-processing object. Any incomplete result sets are completed.
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="iError">Error code</param>
        /// <returns>
        /// 0 for nothing new
        /// 1 for new results available
        /// 2 for runtime lock
        /// </returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "Refresh")]
        private static extern int Refresh(int instanceId, out int iError);

        /// <summary>
        /// Gets last error description.
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="errorDescription">
        /// Char. set Max. 100 chars per call&#xD;
        /// New line char means new chunk of data that resulted from previous call
        /// </param>
        /// <param name="offset">Max. 100 chars per call</param>
        /// <param name="maxChars">Max. 100 chars per call</param>
        /// <returns>
        /// -1 if the function is called again to receive more data&#xD;
        /// An offset of -1 is returned if the end of the string is reached
        /// </returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetLastErrorDescription")]
        private static extern int GetLastErrorDescription(int instanceId, StringBuilder errorDescription, int offset, int maxChars);

        /// <summary>
        /// Gets the result time step.
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="iError">Error code</param>
        /// <returns>1 for time step resolved</returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetResultStep")]
        private static extern int GetResultStep(int instanceId, out int iError);

        /// <summary>
        /// Gets the result time.
        /// </summary>
        /// <param name="instanceId">result file id</param>
        /// <param name="iError">Error code</param>
        /// <returns>The result time to extract data at </returns>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "GetResultTime")]
        private static extern double GetResultTime(int instanceId, out int iError);

        /// <summary>
        /// Deletes a particular Chartable Data Name from the SC Result File
        /// </summary>
        /// <remarks>
        /// IMPORTANT: Since there is no way to delete data from the actual SCRESULT file, this command simply removes the 
        ///       chartable data names from the cached structure. This can cause problems during the user
        ///       select questions such as time step and coordinate selection.
        /// 
        /// IMPORTANT: The same effect can be accomplished by simply calling SCAddData(...) to add a data item that has the same name!
        /// </remarks>
        /// <param name="instanceId">result file id</param>
        /// <param name="chartableDataName">The chartable data name to remove</param>
        /// <param name="iError">Error code</param>
        /// <exception cref="System.IO.IOException"></exception>
        [DllImport("SCResultFile.dll", EntryPoint = "DeleteChartableData")]
        private static extern void DeleteChartableData(int instanceId, [MarshalAs(UnmanagedType.BStr)]string chartableDataName, out int iError);

        /// <summary>
        /// The path of the result file
        /// </summary>
        public string Path
        {
            get { return path; }
            set
            {
                // Clean must run before the assignment. CloseResultFile inside Clean checks the
                // old path, and the cached names belong to the old file. Assigning the same path
                // keeps the open file and the caches.
                if (path != value)
                {
                    Clean();
                }

                path = value;
            }
        }

        /// <summary>
        /// Gets a list of a given levels children. Including children of children.
        /// </summary>
        /// <param name="levelName">The name of the Level</param>
        /// <returns>List of children of the level. Returns an empty list if no children were found.</returns>
        public List<string> Children(string levelName)
        {
            // Depth-first pre-order: each child comes right before its own descendants. For A with
            // children B and C, where B has child D, the result is B, D, C. A cycle in the native
            // level tree would recurse without end.
            var children = new List<string>();
            var directChildren = GetChildLevelNames(levelName);

            // GetChildLevelNames returns a non-null array in the code shown; this check only
            // guards the loop.
            if (directChildren != null)
            {
                foreach (var childLevel in directChildren)
                {
                    children.Add(childLevel);
                    children.AddRange(Children(childLevel));
                }
            }

            return children;
        }

        /// <summary>
        /// Gets a list of a given levels parents. Including parents of parents.
        /// </summary>
        /// <param name="levelName">The name of the level</param>
        /// <returns>List of parents of the level. Returns an empty list if the level has no parents(MSV1 simulations).</returns>
        public List<string> Parents(string levelName)
        {
            var parents = new List<string>();

            // A null or empty name ends the walk. The native reader reports a level with no parent
            // as the text "NULL", which also ends it. The result runs from the nearest parent to
            // the root.
            if (!string.IsNullOrEmpty(levelName))
            {
                var parent = GetParentlevelName(levelName);
                if (!string.IsNullOrEmpty(parent) && parent != "NULL")
                {
                    parents.Add(parent);
                    parents.AddRange(Parents(parent));
                }
            }

            return parents;
        }

        /// <summary>
        /// Opens an SC result file
        /// </summary>
        /// <param name="scResultFileName">Path to SC result file</param>
        /// <exception cref="System.IO.IOException"></exception>
        public void OpenResultFile(string scResultFileName)
        {
            int iError;

            // Monitor locks are re-entrant on the same thread. That is why the nested calls below,
            // through Path, Clean and Refresh, do not deadlock.
            lock (this)
            {
                // Setting a different path closes the previous file and clears the caches.
                // fileIsOpen is then false and the new file gets opened below.
                Path = scResultFileName;

                if (!fileIsOpen)
                {
                    id = OpenResultFile(Path, out iError);

                    if (iError != 0)
                    {
                        // The error text is read with the current id, which may still be the value
                        // from before this failed open.
                        throw new IOException(GetLastErrorDescription(), iError);
                    }

                    // The flag must be set before Refresh. Refresh calls OpenResultFile again
                    // while fileIsOpen is false, so setting the flag later would recurse.
                    fileIsOpen = true;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Closes an SC result file
        /// </summary>
        public void CloseResultFile()
        {
            // Returns without calling the native close when no path is set or when nothing is
            // open.
            if (path == null || !fileIsOpen)
            {
                return;
            }

            int iError;

            lock (this)
            {
                CloseResultFile(id, out iError);
                if (iError != 0 && File.Exists(path))
                {
                    throw new IOException(GetLastErrorDescription());
                }

                fileIsOpen = false;
            }
        }

        /// <summary>
        /// Gets chartable data names
        /// </summary>
        /// <returns>Chartable data names in an array</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public string[] GetChartableDataNames()
        {
            // An empty cached array counts as not cached, so a file with no chartable data is
            // asked again on every call.
            if (variables == null || variables.Length == 0)
            {
                if (!fileIsOpen)
                {
                    OpenResultFile(Path);
                }

                // don't bother getting variables if we are in the check in/check out window
                if (GetMode() != 1)
                {
                    int iError;

                    string variableString;
                    lock (this)
                    {
                        variableString = ExecuteStringBuilderMethod("GetChartableDataNames", out iError);
                    }

                    if (iError != 0)
                    {
                        throw new IOException(GetLastErrorDescription());
                    }

                    // The native reader returns names joined by ';'. Empty segments, such as those
                    // from a trailing separator, are dropped.
                    variables = variableString.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                }
            }

            return variables;
        }

        /// <summary>
        /// Looks a key up in one of the caches under the lock that their writes take.
        /// </summary>
        private bool TryGetCached<T>(Dictionary<string, T> cache, string key, out T value)
        {
            lock (this)
            {
                return cache.TryGetValue(key, out value);
            }
        }

        /// <summary>
        /// Gets the level names where a chartabled data existed
        /// </summary>
        /// <param name="chartableDataName">Name of chartable data</param>
        /// <returns>The level names as a string array</returns>
        public string[] GetLevelNamesByChartableData(string chartableDataName)
        {
            // If the mode check below skips the native read, namesOfLevels keeps its default and
            // null is returned. Nothing is cached in that case.
            if (!TryGetCached(levels, chartableDataName, out string[] namesOfLevels))
            {
                if (!fileIsOpen)
                {
                    OpenResultFile(Path);
                }

                // dont bother getting levels if we are in the check in/check out window
                if (GetMode() != 1)
                {
                    int iError;
                    string levelNameString;
                    lock (this)
                    {
                        levelNameString = ExecuteStringBuilderMethod("GetLevelNamesByChartableData", out iError, chartableDataName);
                    }

                    if (iError != 0)
                    {
                        throw new IOException(GetLastErrorDescription());
                    }

                    // split, remove the NULL entry, and store in cache
                    var namesOfLevelsList = new List<string>(levelNameString.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                    // The native list contains a "NULL" placeholder. Remove drops only its first
                    // occurrence.
                    namesOfLevelsList.Remove("NULL");

                    namesOfLevels = namesOfLevelsList.ToArray();

                    // Another thread may have stored this key since TryGetValue above, so the
                    // entry is overwritten instead of calling Add, which would throw on a
                    // duplicate.
                    lock (this)
                    {
                        if (levels.ContainsKey(chartableDataName))
                        {
                            levels[chartableDataName] = namesOfLevels;
                        }
                        else
                        {
                            levels.Add(chartableDataName, namesOfLevels);
                        }
                    }
                }
            }

            return namesOfLevels;
        }

        /// <summary>
        /// Gets the levels data names by level
        /// </summary>
        /// <param name="level">Name of level</param>
        /// <returns>List of data names</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public string[] GetLevelDataNamesByLevel(string level)
        {
            // Same pattern as the level lookup. In mode 1 this returns null and caches nothing.
            if (!TryGetCached(levelDataNames, level, out string[] namesOfLevelDatas))
            {
                if (!fileIsOpen)
                {
                    OpenResultFile(Path);
                }

                // dont bother getting levels if we are in the check in/check out window
                if (GetMode() != 1)
                {
                    int iError;
                    string levelDataNameString;
                    lock (this)
                    {
                        levelDataNameString = ExecuteStringBuilderMethod("GetLevelDataNamesByLevel", out iError, level);
                    }

                    if (iError != 0)
                    {
                        throw new IOException(GetLastErrorDescription());
                    }

                    // split, remove the NULL entry, and store in cache
                    var namesOfLevelDataList = new List<string>(levelDataNameString.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                    namesOfLevelDataList.Remove("NULL");

                    namesOfLevelDatas = namesOfLevelDataList.ToArray();

                    lock (this)
                    {
                        if (levelDataNames.ContainsKey(level))
                        {
                            levelDataNames[level] = namesOfLevelDatas;
                        }
                        else
                        {
                            levelDataNames.Add(level, namesOfLevelDatas);
                        }
                    }
                }
            }

            return namesOfLevelDatas;
        }

        /// <summary>
        /// Gets the end index a particular chartable data
        /// </summary>
        /// <param name="levelName">Name of level data</param>
        /// <returns>End index</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public uint GetEndIndexByLevel(string levelName)
        {
            if (!fileIsOpen)
            {
                OpenResultFile(Path);
            }

            int iError;
            uint result;
            lock (this)
            {
                result = GetEndIndexByLevel(id, levelName, out iError);
            }

            if (iError != 0)
            {
                throw new IOException(GetLastErrorDescription());
            }

            return result;
        }

        /// <summary>
        /// Gets the name of a child levels parent
        /// </summary>
        /// <param name="level">Name of child level</param>
        /// <returns>Name of parent levenl</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public string GetParentlevelName(string level)
        {
            // The raw native string is cached, including the "NULL" placeholder for a root level.
            // Parents relies on that placeholder. Unlike the name lists, there is no mode check
            // here.
            if (!TryGetCached(parentLevels, level, out string parentLevelName))
            {
                if (!fileIsOpen)
                {
                    OpenResultFile(Path);
                }

                int iError;
                string parentLevel;
                lock (this)
                {
                    // The name must match the private extern's C# name, GetParentlevelName with a
                    // lowercase 'l', not the native entry point name.
                    parentLevel = ExecuteStringBuilderMethod("GetParentlevelName", out iError, level);
                }

                if (iError != 0)
                {
                    throw new IOException(GetLastErrorDescription());
                }

                lock (this)
                {
                    if (parentLevels.ContainsKey(level))
                    {
                        parentLevels[level] = parentLevel;
                    }
                    else
                    {
                        parentLevels.Add(level, parentLevel);
                    }
                }

                parentLevelName = parentLevel;
            }

            return parentLevelName;
        }

        /// <summary>
        /// Gets the child level of a level
        /// </summary>
        /// <param name="level">Name of the level</param>
        /// <returns>Child levels</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public string[] GetChildLevelNames(string level)
        {
            // No mode check here. The lookup always reaches the native reader, and a level with no
            // children yields an empty array, not null.
            if (!TryGetCached(childLevels, level, out string[] childrenNames))
            {
                if (!fileIsOpen)
                {
                    OpenResultFile(Path);
                }

                int iError;

                string childrenList;
                lock (this)
                {
                    childrenList = ExecuteStringBuilderMethod("GetChildLevelNames", out iError, level);
                }

                if (iError != 0)
                {
                    throw new IOException(GetLastErrorDescription());
                }

                // split, remove the NULL entry, and store in cache
                var childLevelList = new List<string>(childrenList.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                childLevelList.Remove("NULL");

                childrenNames = childLevelList.ToArray();

                lock (this)
                {
                    if (childLevels.ContainsKey(level))
                    {
                        childLevels[level] = childrenNames;
                    }
                    else
                    {
                        childLevels.Add(level, childrenNames);
                    }
                }
            }

            return childrenNames;
        }

        /// <summary>
        /// Sets the Chartable Data Name, Level Name, Start and End Indices for chart data extraction. 
        /// Has to be called before GetChartableData(...).
        /// </summary>
        /// <param name="chartableDataName">Name of chartable data</param>
        /// <param name="levelName">Name of level</param>
        /// <param name="startIndex">Start index</param>
        /// <param name="endIndex">End End index</param>
        /// <returns>Total Number of Chartable Data Points according to start and end indices</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public uint SetChartInfo(string chartableDataName, string levelName, uint startIndex, uint endIndex)
        {
            // The native reader keeps this selection per file id, and GetChartableData reads
            // whatever was set last. A SetChartInfo followed by GetChartableData from different
            // threads can interleave, because the lock is taken separately for each call.
            if (!fileIsOpen)
            {
                OpenResultFile(Path);
            }

            int iError;
            uint size;
            lock (this)
            {
                size = SetChartInfo(id, chartableDataName, levelName, startIndex, endIndex, out iError);
            }

            if (iError != 0)
            {
                throw new IOException(GetLastErrorDescription());
            }

            return size;
        }

        /// <summary>
        /// Sets the Chartable Data Name, Base Level Name Base Level Result Index and the Refinement Level. 
        /// </summary>
        /// <param name="chartableDataName">Name of Chartable Data</param>
        /// <param name="baseLevelName">The Base Level Name</param>
        /// <param name="baseLevelIndex">The Result Index for the Base Level</param>
        /// <param name="refinementLevel">Refinement LOD (Level of Detail)</param>
        /// <remarks>
        /// This can be interpreted as: load all data values at baseLevelIndex and every k times steps thereafter,
        /// where k is the refinementLevel.
        /// </remarks>
        /// <returns>Size of refined incoming data array</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public uint SetChartInfoForRefinement(string chartableDataName, string baseLevelName, uint baseLevelIndex, string refinementLevel)
        {
            if (!fileIsOpen)
            {
                OpenResultFile(Path);
            }

            int iError;
            uint size;
            lock (this)
            {
                // Per the remarks, a base index of 3 with a refinement of "2" selects result
                // indices 3, 5, 7 and so on. The refinement is passed as a string, as the native
                // signature requires.
                size = SetChartInfoForRefinement(id, chartableDataName, baseLevelName, baseLevelIndex, refinementLevel, out iError);
            }

            if (iError != 0)
            {
                throw new IOException(GetLastErrorDescription());
            }

            return size;
        }

        /// <summary>
        /// Gets exactly the number of chartable data points provided in last call to SetChartInfo(...)
        /// </summary>
        /// <remarks>
        /// The name of the sought after variable and the start and stop indices for the variable are provided 
        /// in the most recent call to SetChartInfo(...)
        /// </remarks>
        /// <param name="dataArray">The buffer holding the chartable data</param>
        /// <returns>Number of chartable data values put into buffer</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public uint GetChartableData(double[] dataArray)
        {
            // The caller owns dataArray. It must hold at least the count returned by the preceding
            // SetChartInfo, since the native call fills it directly.
            if (!fileIsOpen)
            {
                OpenResultFile(Path);
            }

            int iError;
            uint size;
            lock (this)
            {
                size = GetChartableData(id, dataArray, out iError);
            }

            if (iError != 0)
            {
                throw new IOException(GetLastErrorDescription());
            }

            return size;
        }

        /// <summary>
        /// Gets the level indices of start of new levels
        /// </summary>
        /// <param name="dataArray">Indices</param>
        /// <returns>Number of indices</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public uint GetLevelIndices(uint[] dataArray)
        {
            if (!fileIsOpen)
            {
                OpenResultFile(Path);
            }

            int iError;
            uint numberOfIndices;
            lock (this)
            {
                numberOfIndices = GetLevelIndices(id, dataArray, out iError);
            }

            if (iError != 0)
            {
                throw new IOException(GetLastErrorDescription());
            }

            return numberOfIndices;
        }

        /// <summary>
        /// Return the LEVEL specified with base name LEVELDATA, and allows extraction of specific indices given START and END parameter
        /// </summary>
        /// <param name="levelData">Name of the chartable data contained in the Level</param>
        /// <param name="levelName">Name of the Level</param>
        /// <param name="dataArray">The buffer holding the level data</param>
        /// <param name="startIndex">Start and end indices for extraction purposes</param>
        /// <param name="endIndex">End indices for extraction purposes</param>
        /// <returns>Number of level data values put into buffer</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public uint GetLevelData(string levelData, string levelName, double[] dataArray, uint startIndex, uint endIndex)
        {
            if (!fileIsOpen)
            {
                OpenResultFile(Path);
            }

            int iError;
            uint sizeOfReturnedArray;
            lock (this)
            {
                sizeOfReturnedArray = GetLevelData(id, levelData, levelName, dataArray, startIndex, endIndex, out iError);
            }

            if (iError != 0)
            {
                throw new IOException(GetLastErrorDescription());
            }

            return sizeOfReturnedArray;
        }

        /// <summary>
        /// Gets the current post processing mode of the result file   
        /// </summary>
        /// <returns>-1 for undefined, 1 for transient and 2 for static</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public int GetMode()
        {
            if (!fileIsOpen)
            {
                OpenResultFile(Path);
            }

            int iError;
            int result;
            lock (this)
            {
                result = GetMode(id, out iError);
            }

            if (iError != 0)
            {
                throw new IOException(GetLastErrorDescription());
            }

            return result;
        }

        /// <summary>
        /// Gets last error description
        /// </summary>
        /// <returns>Description</returns>
        public string GetLastErrorDescription()
        {
            string description = string.Empty;
            // The buffer holds MAXLEN + 1 = 101 characters, and each call asks for up to MAXLEN
            // characters.
            var buffer = new StringBuilder(MAXLEN + 1);
            int offset = 0;
            int retVal;

            do
            {
                // Runs even when no file is open. In that case the id is -1, as it is after a
                // failed open.
                retVal = GetLastErrorDescription(id, buffer, offset, MAXLEN);
                // The offset moves forward by a full chunk each time. For a 250-character message,
                // the reads start at 0, 100 and 200, and the loop stops once the return value is
                // not positive.
                offset += MAXLEN;

                description += buffer.ToString();
            }
            while (retVal > 0);

            return description;
        }

        /// <summary>
        /// Refreshes the post-processing object. Any incomplete result sets are completed.
        /// </summary>
        /// <returns>
        /// 0 for nothing new
        /// 1 for new results available
        /// 2 for runtime lock
        /// </returns>
        /// <exception cref="System.IO.IOException"></exception>
        public int Refresh()
        {
            if (!fileIsOpen)
            {
                OpenResultFile(Path);
            }

            int iError;
            int result;
            lock (this)
            {
                // The check is made inside the lock so the error text is read before another
                // thread can make a native call that replaces it.
                result = Refresh(id, out iError);
                if (iError != 0)
                {
                    throw new IOException(GetLastErrorDescription());
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the result time step.
        /// </summary>
        /// <returns>The result time step</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public int GetResultStep()
        {
            if (!fileIsOpen)
            {
                OpenResultFile(Path);
            }

            int iError;
            int result;
            lock (this)
            {
                result = GetResultStep(id, out iError);
                if (iError != 0)
                {
                    throw new IOException(GetLastErrorDescription());
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the result time.
        /// </summary>
        /// <returns>The result time to extract data at</returns>
        /// <exception cref="System.IO.IOException"></exception>
        public double GetResultTime()
        {
            if (!fileIsOpen)
            {
                OpenResultFile(Path);
            }

            int iError;
            double result;
            lock (this)
            {
                result = GetResultTime(id, out iError);
                if (iError != 0)
                {
                    throw new IOException(GetLastErrorDescription());
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes a particular Chartable Data Name from the SC Result File
        /// </summary>
        /// <remarks>
        /// IMPORTANT: Since there is no way to delete data from the actual SCRESULT file, this command simply removes the 
        ///       chartable data names from the cached structure. This can cause problems during the user
        ///       select questions such as time step and coordinate selection.
        /// 
        /// IMPORTANT: The same effect can be accomplished by simply calling SCAddData(...) to add a data item that has the same name!
        /// </remarks>
        /// <param name="chartableDataName">The chartable data name to remove</param>
        /// <exception cref="System.IO.IOException"></exception>
        public void DeleteChartableData(string chartableDataName)
        {
            if (!fileIsOpen)
            {
                OpenResultFile(Path);
            }

            int iError;
            lock (this)
            {
                // This changes only the native reader's cached names, not the file. Only the local
                // variables cache is reset below; the level caches keep any entries for the
                // deleted name.
                DeleteChartableData(id, chartableDataName, out iError);

                if (iError != 0)
                {
                    throw new IOException(GetLastErrorDescription());
                }

                // Since we just removed the Chartable Data Names from the SC Results file, lets set these caches to null
                variables = null;
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // This closes the native file and clears the caches. The path is kept, so a later call
            // reopens the same file.
            Clean();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Drives the chunked native string calls. The extern is found by its C# name, and the
        /// arguments are laid out as id, buffer, offset, maxChars, then any extras, then the out
        /// error code last.
        /// </summary>
        private string ExecuteStringBuilderMethod(string method, out int errorCode, params object[] additionalParameters)
        {
            // find the method - search for non-public, static methods that are declared in this class only
            MethodInfo mi = typeof(SCResultFile).GetMethod(method,
                BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

            if (mi == null)
            {
                throw new InvalidOperationException("No method with the name " + method + " exists");
            }

            // call the method - make sure the first 4 parameters are set correctly
            errorCode = 0;
            var agg = string.Empty;
            // Same buffer size as GetLastErrorDescription: MAXLEN + 1 = 101, with MAXLEN chars per chunk.
            var sb = new StringBuilder(101);
            List<object> parameters = new List<object> { id, sb, 0, MAXLEN };

            if (additionalParameters != null)
            {
                parameters.AddRange(additionalParameters);
            }
            // Reflection writes the out parameter back into the argument array, so the error code
            // must stay the last element.
            parameters.Add(errorCode);
            object[] objArray = parameters.ToArray();

            int returnValue;
            do
            {
                // If the native call throws, Invoke wraps the exception in
                // TargetInvocationException.
                returnValue = (int)mi.Invoke(null, objArray);
                errorCode = (int)objArray[objArray.Length - 1];

                // The offset moves forward by maxChars (100) after each chunk: 0, 100, 200 and so
                // on. The same buffer is reused and read again every pass.
                objArray[2] = ((int)objArray[2]) + ((int)objArray[3]);
                agg += sb.ToString();
            }
            while (errorCode == 0 && returnValue > 0);

            return agg;
        }

        private static void CurrentDomain_DomainUnload(object sender, EventArgs e)
        {
            CloseWrapper();
            // The handler is removed after the native wrapper is released, so it runs only once.
            AppDomain.CurrentDomain.DomainUnload -= CurrentDomain_DomainUnload;
        }

        private void Clean()
        {
            lock (this)
            {
                // This closes through the public method, so its early return also applies here,
                // for example when nothing is open.
                CloseResultFile();
                variables = null;
                levels.Clear();
                parentLevels.Clear();
                childLevels.Clear();
                levelDataNames.Clear();
            }
        }
    }
}
