/*
 * Node that copies X, Y and Z from a wrapped node when it is constructed and lets them change
 * independently. Id and connectivity data are still read live from the wrapped node, and setting a
 * coordinate leaves the wrapped node untouched.
 */
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Mesh;

namespace Melmedex.DesignXplorer.RomViewer.Mesh
{
    public class ModifiableNode : INode
    {
        private readonly INode _nodeImplementation;
        /// <summary>
        /// Coordinate copies taken once in the constructor; later changes to the wrapped node's
        /// position are not seen here.
        /// </summary>
        private double _x;
        private double _y;
        private double _z;

        public ModifiableNode(INode node)
        {
            _nodeImplementation = node;
            _x = node.X;
            _y = node.Y;
            _z = node.Z;
        }

        public int Id { get { return _nodeImplementation.Id; } }
        public double X { get { return _x; } set { _x = value; } }
        public double Y { get { return _y; } set { _y = value; } }
        public double Z { get { return _z; } set { _z = value; } }
        public IList<int> ConnectedElementIds { get { return _nodeImplementation.ConnectedElementIds; } }
        public IList<IElement> ConnectedElements { get { return _nodeImplementation.ConnectedElements; } }
        public IList<int> BodyIds { get { return _nodeImplementation.BodyIds; } }
        public IList<int> GeoEntityIds { get { return _nodeImplementation.GeoEntityIds; } }
    }
}
