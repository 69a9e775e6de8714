/*
 * Holds one connection's GUID together with a command, its argument, and the setup and solution
 * states.
 */
using System;
using Melmedex.ProjectSchematic;

namespace Melmedex.IceUtils
{
    public class IceState
    {
        /// <summary>
        /// Left as Guid.Empty when the parameterless constructor is used.
        /// </summary>
        Guid _guid;
        /// <summary>
        /// The default states are set by integer casts. Command and Argument start as empty
        /// strings, never null.
        /// </summary>
        State _setupState = (State)5;
        State _solutionState = (State)7;
        string _argument = String.Empty;
        string _command = String.Empty;

        public IceState()
        { }

        public IceState(Guid guid)
        {
            _guid = guid;
        }

        public Guid ConnectionGUID
        {
            get { return _guid; }
        }

        public string Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public string Argument
        {
            get { return _argument; }
            set { _argument = value; }
        }

        public State SetupState
        {
            get { return _setupState; }
            set { _setupState = value; }
        }

        public State SolutionState
        {
            get { return _solutionState; }
            set { _solutionState = value; }
        }
    }
}
