using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.Core.Math
{
    /// <summary>
    /// Collection of <see cref="Vector3D"/>
    /// </summary>
    public class Vector3DCollection : IList<Vector3D>
    {
        /// <summary>
        /// Thin wrapper over a list; every IList member forwards to it, so order and duplicates are
        /// kept as given.
        /// </summary>
        private readonly List<Vector3D> _vector3DCollection;

        /// <summary>
        /// Constructor
        /// </summary>
        public Vector3DCollection()
        {
            _vector3DCollection = new List<Vector3D>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="points">Array of coordinates as [x1,y1,z1, x2,y2,z2, ...,xn,yn,zn]</param>
        public Vector3DCollection(double[] points)
        {
            _vector3DCollection = new List<Vector3D>();
            // Reads the flat array in steps of three, e.g. [1,2,3,4,5,6] gives (1,2,3) and
            // (4,5,6); a length that is not a multiple of three throws IndexOutOfRangeException on
            // the last partial triple.
            for (int index = 0; index < points.Count(); index = index + 3)
            {
                _vector3DCollection.Add(new Vector3D(points[index], points[index + 1], points[index + 2]));
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="point">Single point</param>
        public Vector3DCollection(Vector3D point)
        {
            _vector3DCollection = new List<Vector3D>{point};
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="points">List of vertexes</param>
        public Vector3DCollection(List<Vector3D> points)
        {
            // Copies the given list, so later changes to the caller's list do not affect this
            // collection.
            _vector3DCollection = new List<Vector3D>(points);
        }

        /// <summary>
        /// Find the indexing number of the requested point first found
        /// </summary>
        /// <param name="point">Point to Find</param>
        /// <returns>Indexing value, -1 if point not found</returns>
        public int FindIndexOf(Vector3D point)
        {
            // Compares with the == operator, while IndexOf below uses the list's default equality;
            // both return the first match or -1.
            return _vector3DCollection.FindIndex(vertex => vertex == point);
        }

        /// <summary>
        /// Find the indexing number of the requested point first found
        /// </summary>
        /// <param name="point">Point to Find</param>
        /// <returns>Indexing value, -1 if point not found</returns>
        public int IndexOf(Vector3D point)
        {
            return _vector3DCollection.IndexOf(point);
        }

        /// <summary>
        /// Get number of point coordinates:X, Y and Z each coordinate add 1 to the count
        /// </summary>
        /// <returns>Number of coordinates to get points</returns>
        public int PointCoordinateCount
        {
            // Three coordinates per point, e.g. 4 points give 12; matches the length of
            // GetAllPointCoordinates.
            get { return _vector3DCollection.Count() * 3; }
        }

        /// <summary>
        /// Get an array of all coordinates of each and every point
        /// </summary>
        /// <returns>Array of coordinates [x1,y1,z1,x2,y2,z2,...,xn,yn,zn] of all each and every points</returns>
        public double[] GetAllPointCoordinates()
        {
            int count = _vector3DCollection.Count();
            // Output layout is the inverse of the double[] constructor, so passing the result back
            // rebuilds the same points.
            double[] coordinates = new double[count*3];
            for(int i=0; i<count; i++)
            {
                coordinates[i*3] = _vector3DCollection[i].X;
                coordinates[i*3+1] = _vector3DCollection[i].Y;
                coordinates[i * 3 + 2] = _vector3DCollection[i].Z;
            }

            return coordinates;
        }

        #region IList<Vector3D> Implementation
        /// <summary>
        /// Collection count
        /// </summary>
        public int Count
        {
            get { return _vector3DCollection.Count(); }
        }

        /// <summary>
        /// Always false, the collection can be modified.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Indexing property
        /// </summary>
        /// <param name="index">Index requested</param>
        /// <returns>Object at specified index</returns>
        public Vector3D this[int index]
        {
            get { return _vector3DCollection[index];}
            set { _vector3DCollection[index] = value; }
        }

        /// <summary>
        /// Add an item at the end of the collection
        /// </summary>
        /// <param name="item"></param>
        public void Add(Vector3D item)
        {
            _vector3DCollection.Add(item);
        }

        /// <summary>
        /// Clear collection
        /// </summary>
        public void Clear()
        {
            _vector3DCollection.Clear();
        }

        /// <summary>
        /// Find if collection contains point
        /// </summary>
        /// <param name="item">Point to find</param>
        /// <returns></returns>
        public bool Contains(Vector3D item)
        {
            return _vector3DCollection.Contains(item);
        }

        /// <summary>
        /// Copy collection to array
        /// </summary>
        /// <param name="array">Array to receive collection</param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(Vector3D[] array, int arrayIndex)
        {
            _vector3DCollection.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Remove Specified point
        /// </summary>
        /// <param name="item">Point to remove</param>
        /// <returns>True if success, false otherwise</returns>
        public bool Remove(Vector3D item)
        {
            return _vector3DCollection.Remove(item);
        }

        /// <summary>
        /// Point enumeration
        /// </summary>
        /// <returns>Enumerator pointer</returns>
        public IEnumerator<Vector3D> GetEnumerator()
        {
            // Enumerates the live list, so modifying the collection while enumerating throws
            // InvalidOperationException.
            foreach (var point in _vector3DCollection)
            {
                yield return point;
            }
        }

        /// <summary>
        /// Point enumeration
        /// </summary>
        /// <returns>Enumerator pointer</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Insert point in specified location
        /// </summary>
        /// <param name="index">Where to insert</param>
        /// <param name="item">Item to insert</param>
        public void Insert(int index, Vector3D item)
        {
            _vector3DCollection.Insert(index, item);
        }

        /// <summary>
        /// Remove at Specified location
        /// </summary>
        /// <param name="index">Position to remove</param>
        public void RemoveAt(int index)
        {
            _vector3DCollection.RemoveAt(index);
        }
        #endregion
    }
}
