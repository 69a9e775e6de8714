/*
 * Pairs a state value with a message, both set by the constructor and exposed through read-only
 * properties for callers of IState.
 */
using System;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Core
{
    [Guid("5B6233C2-7195-4c1e-97C6-A500914DF7E4")]
    public class EDState : IState
    {
        public EDState(EnumState state, string message)
        {
            m_State = state;
            m_Message = message;
        }

        public EnumState State
        {
            get { return m_State; }
        }

        public String Message
        {
            get { return m_Message; }
        }

        protected EnumState m_State;
        /// <summary>
        /// The constructor always overwrites this initializer, so Message can still be null if null
        /// is passed.
        /// </summary>
        protected string m_Message = string.Empty;
    }
}
