namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using Melmedex.Core.Commands;

    /// <summary>
    /// This class represents the data passed with a <see cref="PropertiesChanged{T}.PropertiesHaveChanged"/> event.
    /// </summary>
    public class PropertiesChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The context is carried through unchanged so that handlers can tell which operation
        /// caused the change.
        /// </summary>
        private readonly IQueryContext _context;
        private readonly Dictionary<string, object> _props;

        /// <summary>
        /// Construct the arguments for the event.
        /// </summary>
        /// <param name="context">Usually <see cref="CurrentContext.AsChangeContext"/> when used on the server or
        /// <see cref="CurrentContext.AsDataModelContext"/> on the client.</param>
        /// <param name="changedProperties">A dictionary containing <see cref="string"/> key for the property name, and an
        /// <see cref="object"/> containing the changed value.</param>
        public PropertiesChangedEventArgs(IQueryContext context, Dictionary<string, object> changedProperties)
        {
            _context = context;
            _props = changedProperties;
        }

        /// <summary>
        /// Gets the context of this event.
        /// </summary>
        public IQueryContext Context
        {
            get { return _context; }
        }

        /// <summary>
        /// Gets a dictionary containing only changed properties.
        /// </summary>
        public Dictionary<string, object> ChangedProperties
        {
            get { return _props; }
        }

        /// <summary>
        /// Returns the name of a property.
        /// </summary>
        /// <typeparam name="T">The type containing the property.</typeparam>
        /// <param name="expression">An expression tree representing the property.</param>
        /// <returns>The name of the property</returns>
        public static string GetPropertyName<T>(Expression<Func<T>> expression)
        {
            // The body must be a plain member access such as () => Name. Any other body, including
            // a boxing conversion, makes this cast throw InvalidCastException.
            MemberExpression ma = (MemberExpression)expression.Body;

            // Only the member's name is returned. The owning type is not checked.
            return ma.Member.Name;
        }
    }
}
