/*
 * Mirrors one native ROM project parameter: the constructor copies its caption, bounds, unit and
 * quantity through Wrapper once, and Value holds a range-checked number in managed memory without
 * writing it back to the native side.
 */
using System;

namespace Melmedex.DesignXplorer.RomApi.DataModel
{
    public class Parameter : ProjectComponent
    {
        private readonly double _max;
        private readonly double _min;
        private double _value;

        /// <summary>
        /// The base constructor has already resolved InternalPtr, so these Wrapper reads can use
        /// it.
        /// </summary>
        public Parameter(string id, Project project) : base(id, project)
        {
            Caption = Wrapper.GetParameterCaption(InternalPtr);
            _max = Wrapper.GetParameterMaxValue(InternalPtr);
            _min = Wrapper.GetParameterMinValue(InternalPtr);
            Unit = Wrapper.GetParameterUnit(InternalPtr) ?? string.Empty;
            Quantity = Wrapper.GetParameterQuantity(InternalPtr) ?? string.Empty;
        }

        protected override IntPtr GetInternalPtrFromApi()
        {
            // Runs inside the ProjectComponent constructor after Id and Project are assigned, so
            // both are ready here.
            return Wrapper.GetProjectParameter(Project.ProjectPtr, Id);
        }

        /// <summary>
        /// Maximum (inclusive) value of the parameter.
        /// </summary>
        public double Max
        {
            get { return _max; }
        }

        /// <summary>
        /// Minimum (inclusive) value of the parameter.
        /// </summary>
        public double Min
        {
            get { return _min; }
        }

        /// <summary>
        /// Stores the value of the parameter.
        /// </summary>
        public double Value
        {
            get { return _value; }
            // Both bounds are inclusive: with Min 0 and Max 10, 10 is stored but 10.5 throws, and
            // a rejected value leaves the previous one in place.
            set
            {
                if (value > Max)
                {
                    throw new ArgumentException($"Maximum value is \"{Max}\" (\"{value}\" given).");
                }
                if (value < Min)
                {
                    throw new ArgumentException($"Minimum value is \"{Min}\" (\"{value}\" given).");
                }
                _value = value;
            }
        }
    }
}
