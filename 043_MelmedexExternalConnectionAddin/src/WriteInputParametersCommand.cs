using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using Melmedex.ParameterManager.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// Commmand to write input parameter values to their respective files
    /// </summary>
    /// <category>Connections</category>
    [Command("WriteInputParameters", Exposure = ExposureLevel.Protected)]
	public partial class WriteInputParametersCommand : ICommand
	{
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            string dirPath = GetWorkingDirectoryQuery.InvokeAndWait(context, Container);

            IEnumerable<DataReference> refs;
            // The lock covers only the lookup; the returned references are enumerated after it is
            // released.
            using (context.ContainerReadLock(Container))
                refs = context.Project.GetDataReferencesByType(Container, "ParameterAdapter");

            // Only entries that are explicitly inputs get written; a failed property read skips
            // the entry.
            foreach (DataReference r in refs)
            {
                bool isOutputParameter = true;
                try
                {
                    using (context.ContainerReadLock(r.Container))
                    {
                        isOutputParameter = (bool)context.Project.GetProperty(r, "IsOutputParameter");
                    }
                }
                catch
                {
                    continue;
                }

                if (!isOutputParameter)
                {
                    string qValue = "";

                    // Parameters bound to the Value property of this entry are asked for their
                    // current value.
                    IEnumerable<DataReference> refs2 = GetParametersForEntityPropertyQuery.InvokeAndWait(context, r, "Value");
                    foreach (DataReference r2 in refs2)
                    {
                        // If several parameters drive Value, the last one wins; with none, an
                        // empty string is written.
                        qValue = Melmedex.ParameterManager.Queries.GetParameterValueQuery.InvokeAndWait(context, r2).ToString();
                    }

                    Parameter parameter = new Parameter(context, r);
                    string oFilePath = Path.Combine(dirPath, Addin.GetFilePathIfNotRooted(parameter.FileName));
                    // The original content is kept in this copy while the target is overwritten
                    // from it.
                    string tmpFilePath = oFilePath + ".tmp";

                    // Check that the file being written to exsists, if not use what exists and save later
                    if (!File.Exists(oFilePath))
                    {
                        // When the target does not exist yet, the parameter's own file name is
                        // used as the source.
                        File.Copy(parameter.FileName, tmpFilePath, true);
                    }
                    else
                    {
                        // Use that file as a temp
                        File.Copy(oFilePath, tmpFilePath, true);
                    }

                    int numSkipped = 0;
                    bool isDone = false;
                    string line;

                    StreamReader reader = new StreamReader(tmpFilePath);
                    StreamWriter writer = new StreamWriter(oFilePath, false); //This will overwrite, we have already made a copy with the orig
                    // Lines before StartLine are copied unchanged and never searched; StartLine 3
                    // copies two lines.
                    if (parameter.StartLine > 0)
                    {
                        // Read to start line if applicable
                        for (int i = 0; i < parameter.StartLine - 1; i++)
                        {
                            // Past the end of the file ReadLine returns null and an empty line is
                            // written.
                            string result = reader.ReadLine();
                            writer.WriteLine(result);
                        }
                    }

                    // Read and check each line
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Find Prestring, if do then edit
                        int preStringIndex = line.IndexOf(parameter.PreString);
                        if (preStringIndex < 0)
                            writer.WriteLine(line);
                        else
                        {
                            // Found Prestring at index preStringIndex
                            int[] preStringLocations = FindOccurances(parameter.PreString, line);
                            // Matches are counted per line, so a line holding two markers with
                            // SkipOccurances 1 takes this branch only if numSkipped is 0 and both
                            // fit; otherwise the target lies on this line.
                            if (numSkipped + preStringLocations.Length <= parameter.SkipOccurances) // We Haven't skipped enough
                            {
                                // Not at this line from skipping yet
                                numSkipped += preStringLocations.Length;
                                writer.WriteLine(line);
                            }
                            else if (!isDone) // Need to edit append, and reached it
                            {
                                // SkipOccurances minus numSkipped is the index within this line,
                                // so with SkipOccurances 3 and numSkipped 2 the second match on
                                // the line (index 1) is the one edited.
                                int actualLocation = preStringLocations[parameter.SkipOccurances - numSkipped];
                                StringBuilder builder = new StringBuilder();
                                string substring = line;

                                // Append up to the prestring
                                builder.Append(substring.Substring(0, actualLocation + parameter.PreString.Length)); //Current offset, prestring, prestring index
                                substring = substring.Substring(actualLocation + parameter.PreString.Length); //Current offset, prestring, rest of line

                                // Update Idx-Append: Find end of the string or number
                                int idx = 0;
                                for (int i = 0; i < substring.Length; i++)
                                {
                                    // Determine the format: Number[Float[ ], Int[.], Array[.]], Quantity[][.]
                                    if (parameter.ValueType != Parameter.DataType.Quantity)
                                    {
                                        if (substring[i] == ' ') // Its the end of a number value
                                        {
                                            // A space after value characters ends the old value;
                                            // spaces before it are kept.
                                            if (idx > 0) // the old value has ended
                                            {
                                                idx = i;
                                                break;
                                            }
                                            else
                                            {
                                                builder.Append(substring[i]); // Will be the space after the numerical value
                                            }
                                        }
                                        else // Continuing the number value (valid characters: [0-9], minus, plus, decimal, exponent (e|e+|e-))
                                        {
                                            idx = i + 1;
                                        }
                                    }
                                    else // Value is of a Quantity type
                                    {
                                        // For a quantity the scan runs through the closing bracket
                                        // of the units, so the old value and its units are both
                                        // replaced; with no bracket the rest of the line is
                                        // replaced.
                                        idx++;
                                        if (substring[i].Equals(']'))  // The units are finished, done reading
                                            break;
                                    }
                                }

                                // Append new value
                                builder.Append(qValue);
                                // The part of the old text after the first idx characters follows
                                // the new value.
                                builder.Append(substring.Substring(idx)); //Append the rest of the line

                                writer.WriteLine(builder.ToString());
                                // Only one occurrence per file is replaced; later matches are
                                // copied as they are.
                                isDone = true;
                            }
                            else // Ran out of tries
                            {
                                writer.WriteLine(line);
                            }
                        }
                    }

                    // The reader is closed before the temporary copy is deleted, since an open
                    // handle blocks the delete.
                    reader.Close();
                    writer.Flush();
                    writer.Close();
                    File.Delete(tmpFilePath);
                }
            }
        }

        /// <summary>
        /// Gets All instances of the locations of [prestring] in the line
        /// </summary>
        /// <param name="prestring"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        int[] FindOccurances(string prestring, string line)
        {
            List<int> locs = new List<int>();
            // A marker of length zero would match at every step without shrinking the line.
            int idx = line.IndexOf(prestring);
            string iLine = line;
            int offset = 0;
            while (idx >= 0)
            {
                // Positions are relative to the full line, so the offset of text already cut away
                // is added back.
                locs.Add(offset + idx);
                offset += idx + prestring.Length;
                // Searching resumes after the whole marker, so overlapping matches are not
                // counted.
                iLine = iLine.Substring(idx + prestring.Length);
                idx = iLine.IndexOf(prestring);
            }

            return locs.ToArray();
        }
	}
}
