/*
 * Exception whose message names an unreadable data set and its step.
 */
using System;

namespace LSDYNAReader
{
    public class DataSetException : ApplicationException
    {
        public DataSetException(string name, int step) : base("Impossible to read Data Set : " + name + " for Step " + step)
        { }
    }
}
