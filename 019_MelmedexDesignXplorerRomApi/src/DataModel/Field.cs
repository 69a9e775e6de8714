using System;
using System.Collections.Generic;

namespace Melmedex.DesignXplorer.RomApi.DataModel
{
    /// <summary>
    /// A project output field whose metadata is read once from the native side in the constructor.
    /// After construction, no native metadata call is repeated.
    /// </summary>
    public class Field : ProjectComponent
    {
        private readonly int _dimension;
        private readonly List<string> _componentCaptions;
        private readonly int _meshSupportSize;
        private readonly string _romFilePath;
        private readonly bool _isVector;

        public Field(string id, Project project) : base(id, project)
        {
            // The caption must be read first, because the component loop below strips it from each
            // component caption.
            Caption = Wrapper.GetFieldCaption(InternalPtr);
            _dimension = Wrapper.GetFieldDim(InternalPtr);
            _componentCaptions = new List<string>();
            // This reads one caption per component, so ComponentCaptions.Count equals Dimension. A
            // dimension of 0 leaves the list empty.
            for (int i = 0; i < _dimension; i++)
            {
                var text = Wrapper.GetFieldComponentCaption(InternalPtr, i);
                // The field caption is removed from each component caption. For example,
                // "Deformation" and "Deformation X" give "X". A field without a caption keeps its
                // component captions whole.
                text = (string.IsNullOrEmpty(Caption) ? text : text.Replace(Caption, "")).Trim();
                _componentCaptions.Add(text);
            }
            _meshSupportSize = Wrapper.GetFieldMeshSupportSize(InternalPtr);
            _romFilePath = Wrapper.GetFieldRomFilePath(InternalPtr);
            // A null from the native side is stored as an empty string, so Quantity and Unit are
            // never null after construction.
            Quantity = Wrapper.GetFieldQuantity(InternalPtr) ?? string.Empty;
            Unit = Wrapper.GetFieldUnit(InternalPtr) ?? string.Empty;
            _isVector = Wrapper.IsVectorField(InternalPtr);
        }

        protected override IntPtr GetInternalPtrFromApi()
        {
            return Wrapper.GetProjectField(Project.ProjectPtr, Id);
        }

        public Result Evaluate(int fieldComponent = 0)
        {
            // Valid component indexes are 0 to Dimension - 1. A field with Dimension 0 rejects
            // every index.
            if (fieldComponent >= Dimension || fieldComponent < 0)
            {
                throw new ArgumentOutOfRangeException(
                    $"Given index {fieldComponent} for field component is out of range.");
            }
            // The result is created and evaluated immediately, so the caller always receives an
            // evaluated instance.
            var result = new Result("", this, fieldComponent);
            result.Evaluate();
            return result;
        }

        /// <summary>
        /// Vector of names for each component.
        /// </summary>
        public List<string> ComponentCaptions
        {
            get { return _componentCaptions; }
        }

        /// <summary>
        /// Path to the field's ROM
        /// </summary>
        public string RomFilePath
        {
            get { return _romFilePath; }
        }

        /// <summary>
        /// Indicates whether the field is a tensor field (3x3 matrix per value) or a vector field (3 numbers per value). This is false if the field is unknown.
        /// </summary>
        public bool IsVector
        {
            get { return _isVector; }
        }

        /// <summary>
        /// Defines the number of components of the Field.
        /// </summary>
        public int Dimension
        {
            get { return _dimension; }
        }

        /// <summary>
        /// Integer representing the vector size of given field.
        /// </summary>
        public int MeshSupportSize
        {
            get { return _meshSupportSize; }
        }
    }
}
