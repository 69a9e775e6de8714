/*
 * Connection links a data container to an upstream data reference for one data type and carries
 * its own Guid. Equality and hashing use the container, upstream entity and data type, but not the
 * Guid. CompareTo sorts by the container name: names containing "Engineering Data" come first,
 * then "Geometry", then "Setup", then all others. Names in the last group are ordered by their
 * text and then by a trailing number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.Simulation.Core.DataModel
{
    public class Connection : IEquatable<Connection>, IComparable<Connection>
    {
        public DataContainerReference container;
        public DataReference upstreamEntity;
        public string dataType;
        public Guid connectionGuid;

        public Connection(DataContainerReference container, DataReference upstreamEntity, string dataType, Guid connectionGuid)
        {
            this.container = container;
            this.upstreamEntity = upstreamEntity;
            this.dataType = dataType;
            this.connectionGuid = connectionGuid;
        }

        /// <summary>
        /// Two connections that differ only in connectionGuid count as equal.
        /// </summary>
        public bool Equals(Connection other)
        {
            if (other == null)
            { return false; }
            if (this.container == other.container && this.upstreamEntity == other.upstreamEntity && this.dataType == other.dataType)
            {
                return true;
            }
            return false;
        }

        public override bool Equals(Object obj)
        {
            return this.Equals(obj as Connection);
        }

        public override int GetHashCode()
        {
            // The hash combines the same three fields that Equals checks. It dereferences
            // container and upstreamEntity, so both must be non-null.
            string s = string.Format("{0}{1}{2}", this.container.GetHashCode(), this.upstreamEntity.GetHashCode(), this.dataType);
            return s.GetHashCode();
        }
        public int CompareTo(Connection other)
        {
            // Categories are matched with Contains and tested in this order. A name holding
            // several keywords falls into the first one that matches. Within a category, names
            // compare with the culture-sensitive string.CompareTo.
            if (this.container.Name.Contains("Engineering Data"))
            {
                if (other.container.Name.Contains("Engineering Data"))
                { return (this.container.Name.CompareTo(other.container.Name)); }
                else
                { return -1; }
            }
            else if (this.container.Name.Contains("Geometry"))
            {
                if (other.container.Name.Contains("Engineering Data"))
                { return 1; }
                else if (other.container.Name.Contains("Geometry"))
                {
                    return (this.container.Name.CompareTo(other.container.Name));
                }
                else
                { return -1; }
            }
            else if (this.container.Name.Contains("Setup"))
            {
                if (other.container.Name.Contains("Engineering Data"))
                { return 1; }
                else if (other.container.Name.Contains("Geometry"))
                { return 1; }
                else if (other.container.Name.Contains("Setup"))
                {
                    return this.container.Name.CompareTo(other.container.Name);
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (other.container.Name.Contains("Engineering Data") || other.container.Name.Contains("Geometry") || other.container.Name.Contains("Setup"))
                {
                    return 1;
                }
                else
                {
                    return CompareByContainerNameAlphanumerically(this.container.Name, other.container.Name);
                }
            }
                
        }

        /// <summary>
        /// Splits each name on spaces. If the last word parses as a nonzero integer, it becomes the
        /// number and is left out of the prefix. Otherwise the number is 0 and every word stays in
        /// the prefix. For example, "Model 10" vs "Model 2" gives the prefix "Model " for both and
        /// the numbers 10 and 2, so "Model 2" sorts first.
        /// </summary>
        private int CompareByContainerNameAlphanumerically(string thisContainerName, string otherContainerName)
        {
            var list1 = new List<string>(thisContainerName.Split(' '));
            var list2 = new List<string>(otherContainerName.Split(' '));
            var thisnum = 0;
            var othernum = 0;
            var p1 = "";
            var p2 = "";
            int.TryParse(list1[list1.Count() - 1], out thisnum);
            int.TryParse(list2[list2.Count() - 1], out othernum);

            // Each word is appended with a trailing space, so prefixes are only compared with each
            // other, never with the raw name.
            for (int i = 0; i < (thisnum == 0 ? list1.Count() : list1.Count() - 1); i++)
            { p1 += list1[i] + " "; }
            for (int i = 0; i < (othernum == 0 ? list2.Count() : list2.Count() - 1); i++)
            { p2 += list2[i] + " "; }

            Tuple<string, int> t1 = new Tuple<string, int>(p1, thisnum);
            Tuple<string, int> t2 = new Tuple<string, int>(p2, othernum);

            // Prefixes are compared with the current culture, and the numbers only break ties.
            if (t1.Item1 != t2.Item1)
            { return String.Compare(t1.Item1, t2.Item1, StringComparison.CurrentCulture); }
            else
            { return t1.Item2.CompareTo(t2.Item2); }
        }
    }
}
