using System;

namespace Melmedex.EngineeringData.Core
{
    /// <summary>
    /// Data modified event args.
    /// EDBaseClass object when it is modified, will fire an event and pass an object of type DataModifiedEventArgs
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    [Serializable]
    public class DataModifiedEventArgs : EventArgs
    {
        /// <summary>
        /// Source member which is modified.
        /// </summary>
        protected string _sourceMember;
        /// <summary>
        /// Object of EDBaseClass which got modified.
        /// </summary>
        protected Object _originalSource;
        /// <summary>
        /// False if _originalSource modification calls OnDataModified
        /// True if a child object of _originalSource caused the modification.
        /// </summary>
        protected bool _childModified;
        /// <summary>
        /// False by default.
        /// True if the modification cause was because of changed index in collections.
        /// </summary>
        protected bool _isUnderlyingDataModified;// When the client data is modified, if a member is changed but no OnDataModified call is made. This flag helps in tracking that change.
        /// <summary>
        /// Links to the args of the child event that caused this one; it is null for direct
        /// modifications.
        /// </summary>
        protected DataModifiedEventArgs _parentArgs;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataModifiedEventArgs"/> class.
        /// </summary>
        /// <param name="sourceMember">The source member.</param>
        /// <param name="originalSource">The original source.</param>
        /// <param name="CausedByChildModification">if set to <c>true</c> [caused by child modification].</param>
        public DataModifiedEventArgs(string sourceMember, object originalSource, bool CausedByChildModification)
        {
            _sourceMember = sourceMember;
            _originalSource = originalSource;
            _childModified = CausedByChildModification;
            _isUnderlyingDataModified = false;
        }

        /// <summary>
        /// A direct change of the member named, with no original source.
        /// </summary>
        public DataModifiedEventArgs(string sourceMember)
            : this(sourceMember, (object)null, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataModifiedEventArgs"/> class.
        /// </summary>
        /// <param name="originalSource">The original source.</param>
        /// <param name="parent">The parent.</param>
        public DataModifiedEventArgs(object originalSource, DataModifiedEventArgs parent)
        {
            // The source member is left null here; the child's details are available through the
            // parent args.
            _originalSource = originalSource;
            _parentArgs = parent;
            _childModified = true;
            _isUnderlyingDataModified = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataModifiedEventArgs"/> class.
        /// </summary>
        /// <param name="sourceMember">The source member.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="CausedByChildModification">if set to <c>true</c> [caused by child modification].</param>
        public DataModifiedEventArgs(string sourceMember, DataModifiedEventArgs parent, bool CausedByChildModification)
        {
            _sourceMember = sourceMember;

            // Carries the innermost original source up the chain; with a null parent, the original
            // source stays null.
            if (parent != null)
                _originalSource = parent.OriginalSource;
            _parentArgs = parent;

            _childModified = CausedByChildModification;
            _isUnderlyingDataModified = false;

        }
        /// <summary>
        /// Gets or sets the source member.
        /// </summary>
        public string SourceMember
        {
            get { return _sourceMember; }
            set { _sourceMember = value; }
        }

        /// <summary>
        /// Gets the original source.
        /// </summary>
        /// <value>
        /// The original source.
        /// </value>
        public Object OriginalSource
        {
            get { return _originalSource; }
        }
        /// <summary>
        /// Gets or sets the parent arguments.
        /// </summary>
        /// <value>
        /// The parent arguments.
        /// </value>
        public DataModifiedEventArgs ParentArgs
        {
            get { return _parentArgs; }
            set { _parentArgs = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [caused by child modification].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [caused by child modification]; otherwise, <c>false</c>.
        /// </value>
        public bool CausedByChildModification
        {
            get { return _childModified; }
            set { _childModified = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Data is modified not via OnDataModified.
        /// </summary>
        /// <value>
        /// <c>true</c> if [is underlying data modified]; otherwise, <c>false</c>.
        /// </value>
        public bool IsUnderlyingDataModified
        {
            get { return _isUnderlyingDataModified; }
            set { _isUnderlyingDataModified = value; }
        }
    }
}
