/*
 * Holds the data read from an ACP definition file, filled in place by Acphdf5 during import. Units
 * start as "deg" and "mm" until the file's attributes replace them, and Materials stays null until
 * the import assigns it.
 */
using System.Collections.Generic;

namespace MechanicalTools
{
    public class AcpModel
    {
        private string _angleUnit = "deg";
        private List<AcpCoordinateSystem> _coordinateSystems = new List<AcpCoordinateSystem>();
        private List<CoordinateSystemConfig> _coordinateSystemsTypes = new List<CoordinateSystemConfig>();
        private List<string> _materials;
        private List<Layer> _layers = new List<Layer>();
        private string _lengthUnit = "mm";
        /// <summary>
        /// Holds one inner list per child group of the file's Sections group, each with that
        /// group's sections in iteration order.
        /// </summary>
        private List<List<AcpSection>> _sections = new List<List<AcpSection>>();
        
        /// <summary>
        /// Holds mesh element labels. Section datasets store zero-based positions into this array
        /// rather than the labels themselves.
        /// </summary>
        internal int[] ElementLabels;

        public string AngleUnit
        {
            get { return _angleUnit; }
            set { _angleUnit = value; }
        }

        public List<AcpCoordinateSystem> CoordinateSystems
        {
            get { return _coordinateSystems; }
            set { _coordinateSystems = value; }
        }

        public List<CoordinateSystemConfig> CoordinateSystemsTypes
        {
            get { return _coordinateSystemsTypes; }
            set { _coordinateSystemsTypes = value; }
        }

        public List<Layer> Layers
        {
            get { return _layers; }
            set { _layers = value; }
        }

        public string LengthUnit
        {
            get { return _lengthUnit; }
            set { _lengthUnit = value; }
        }

        public List<string> Materials
        {
            get { return _materials; }
            set { _materials = value; }
        }

        public List<List<AcpSection>> Sections
        {
            get { return _sections; }
            set { _sections = value; }
        }
    }
}
