/*
 * Writes result-tracker histories as a tagged text block. A header names a Time column plus one
 * RESULT_TRACKER column per data entry and gives the units, then each time step gets one row of
 * fixed 16-character columns. Each entry's Datas list is read in step with the steps list.
 */
namespace ASCII
{
    using System.Collections.Generic;
    using System.IO;

    public static class NlHist
    {
        public static void writeNlh(StreamWriter file, List<double> steps,List<INlhData> myList,string unitsystem)
        {
            file.WriteLine("<SOLUTION>");
            {
                file.WriteLine("<HEADER>");
                {
                    file.WriteLine("<COLUMN ID=\"        1\">Time</COLUMN>");
                    // Column 1 is Time, so tracker columns are numbered from 2 in list order.
                    int id = 1;
                    foreach (var p in myList)
                    {
                        id++;
                        file.WriteLine(string.Format("<COLUMN ID=\"        {0}\">RESULT_TRACKER_{1}</COLUMN>", id, p.ID.ToString()));
                    }
                    file.WriteLine("<UNITS>" + unitsystem +"</UNITS >");
                }
                file.WriteLine("</HEADER>");
                file.WriteLine("<COLDATA>");
                {
                    string line_format = "";
                    // One column for time plus one per tracker; with two trackers col_count is 3
                    // and the format becomes {0,16}{1,16}{2,16}, right-aligning each value in 16
                    // characters.
                    int col_count = myList.Count + 1;
                    for (int i = 0; i < col_count; i++)
                    {
                        line_format += '{' + i.ToString() + ",16}";
                    }

                    for (int k = 0; k < steps.Count; k++)
                    {
                        var args = new object[col_count];
                        args[0] = steps[k];
                        for (int j = 1; j < col_count; j++)
                        {
                            // Row k takes the k-th value of every tracker, so each Datas list must
                            // hold at least steps.Count values or the index throws.
                            args[j] = myList[j - 1].Datas[k];
                        }
                        file.WriteLine(string.Format(line_format, args));
                    }
                    file.WriteLine("</COLDATA>");
                    file.WriteLine("</SOLUTION>");
                }
            }
        }
    }
}
