using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.ACT.Console.History
{
    public enum SearchDirection
    {
        Up,
        Down
    }

    /// <summary>
    /// The history of the commands run in a console: the newest last, at most Capacity of them,
    /// saved one command a line (a command of several lines keeps its line breaks escaped).
    /// </summary>
    public class Commands
    {
        private readonly List<string> _items = new List<string>();
        private int _lastSearchMatch = -1;

        public Commands(int capacity)
        {
            Capacity = capacity;
        }

        /// <summary>
        /// Loads a history saved by Save.
        /// </summary>
        public Commands(string path)
        {
            string[] lines = File.ReadAllLines(path);
            Capacity = int.Parse(lines[0]);
            foreach (string line in lines.Skip(1))
                AddCommand(Unescape(line));
        }

        public int Capacity { get; private set; }

        public int Length
        {
            get { return _items.Count; }
        }

        public IEnumerable<string> Items
        {
            get { return _items.ToList(); }
        }

        /// <summary>
        /// Adds a command; the oldest goes when the history is full, and a repeat of the last
        /// command is kept once.
        /// </summary>
        public void AddCommand(string command)
        {
            if (_items.Count > 0 && _items[_items.Count - 1] == command)
                return;
            _items.Add(command);
            while (_items.Count > Capacity)
                _items.RemoveAt(0);
            ResetLastSearchMatch();
        }

        /// <summary>
        /// The command <paramref name="index"/> places before the newest (0 is the newest).
        /// </summary>
        public string GetCommandFromEnd(int index)
        {
            int position = _items.Count - 1 - index;
            return position >= 0 && position < _items.Count ? _items[position] : string.Empty;
        }

        /// <summary>
        /// The next command that contains <paramref name="text"/>, searching from the last match
        /// towards older (Up) or newer (Down) commands; null when there is none.
        /// </summary>
        public string NextMatch(string text, SearchDirection direction, bool ignoreCase)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            int step = direction == SearchDirection.Up ? -1 : 1;
            int start = _lastSearchMatch < 0 ? (direction == SearchDirection.Up ? _items.Count - 1 : 0) : _lastSearchMatch + step;
            for (int i = start; i >= 0 && i < _items.Count; i += step)
            {
                if (_items[i].IndexOf(text, comparison) >= 0)
                {
                    _lastSearchMatch = i;
                    return _items[i];
                }
            }
            return null;
        }

        public void ResetLastSearchMatch()
        {
            _lastSearchMatch = -1;
        }

        public void Save(string path)
        {
            var lines = new List<string> { Capacity.ToString() };
            lines.AddRange(_items.Select(Escape));
            File.WriteAllLines(path, lines);
        }

        private static string Escape(string command)
        {
            return command.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string line)
        {
            var result = new System.Text.StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '\\' && i + 1 < line.Length)
                {
                    char next = line[++i];
                    result.Append(next == 'n' ? '\n' : next == 'r' ? '\r' : next);
                }
                else
                {
                    result.Append(line[i]);
                }
            }
            return result.ToString();
        }
    }
}
