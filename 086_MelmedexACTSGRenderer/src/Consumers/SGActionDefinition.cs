/*
 * Extends ActionDefinition with a public SceneGraphModel field, passing category, action instance
 * type, name and description straight to the base constructor.
 */
using System;
using System.Runtime.Serialization;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.SGRenderer.Consumers
{
    /// <summary>
    /// Neither constructor sets Model, so it stays null until a caller assigns it after
    /// construction.
    /// </summary>
    [Serializable]
    public class SGActionDefinition : ActionDefinition
    {
        #region Fields
        // ----------------------------------------------------------------
        public SceneGraphModel Model;

        #endregion

        #region Constructors
        // ----------------------------------------------------------------
        public SGActionDefinition(Category category, Type actionInstanceType, string name, string description) : base(category, actionInstanceType, name, description) { }

        /// <summary>
        /// This deserialization constructor restores only what the base reads from info; Model is
        /// not read from info here.
        /// </summary>
        protected SGActionDefinition(SerializationInfo info, StreamingContext context) : base(info, context) {}
        #endregion
    }
}
