/*
 * Translates a line-oriented text template into a Python script that writes the template's text
 * out. Compile first writes a header that binds write and writeLine, plus their short aliases, to
 * the Write and WriteLine members of the __stream object. WriteBody then reads the template line
 * by line: lines between a lone <% and a lone %> are copied as Python, lines starting with %
 * become Python statements that open or close indentation levels, and every other line becomes a
 * __wl(...) call. Indentation depth lives in _rootLevel and _currentLevel. Bad tags and unbalanced
 * blocks raise PythonTemplateCompilerException with the 1-based line number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melmedex.ACT.Core.Utilities
{
    public class PythonTemplateCompiler
    {
        /// <summary>
        /// Python variable that the generated header reads its Write and WriteLine members from, so
        /// the script only runs where __stream is already defined.
        /// </summary>
        public const string StreamVariable = "__stream";
        /// <summary>
        /// One indentation step; WriteIndent repeats it once per level.
        /// </summary>
        public string IndentationString = "    ";

        /// <summary>
        /// The body only emits calls to ShortWriteLineFunc; the other names are bound in the header
        /// and so stay callable from Python code inside the template.
        /// </summary>
        public string ShortWriteLineFunc = "__wl";
        public string ShortWriteFunc = "__w";
        public string WriteLineFunc = "writeLine";
        public string WriteFunc = "write";

        private readonly TextReader _body;
        /// <summary>
        /// The open and close tags must stand alone on their line, apart from whitespace.
        /// </summary>
        private readonly Regex _openBlockRegex = new Regex(@"^\s*\<\%\s*$");
        private readonly Regex _closeBlockRegex = new Regex(@"^\s*\%\>\s*$");
        /// <summary>
        /// Lazy match, so "{{a}} x {{b}}" matches only "{{a}}", ending at the nearest }}.
        /// </summary>
        private readonly Regex _inlineRegex = new Regex(@"{{(.*?)}}");
        /// <summary>
        /// A % line after optional leading whitespace; group 1 is the rest of the line.
        /// </summary>
        private readonly Regex _onelineRegex = new Regex(@"^\s*%(.*)");
        /// <summary>
        /// A trailing colon means the emitted statement opens a Python block.
        /// </summary>
        private readonly Regex _incLevelRegex = new Regex(@":\s*$");
        /// <summary>
        /// %end, %else: and %elif ...: close the current block; group 1 is the statement without
        /// the %.
        /// </summary>
        private readonly Regex _decLevelRegex = new Regex(@"^\s*%(end|else\s*:|elif\b.*:)\s*$");

        /// <summary>
        /// True while reading lines between &lt;% and %&gt;.
        /// </summary>
        private bool IsPython
        {
            get;
            set;
        }

        public PythonTemplateCompiler(TextReader body)
        {
            _body = body;
            IsPython = false;
        }

        public void Compile(TextWriter stream)
        {
            // The header must come first because every body line calls the __wl alias it defines.
            WriteHeader(stream);
            WriteBody(stream);
        }

        private void WriteHeader(TextWriter stream)
        {
            stream.WriteLine("# Header");
            stream.WriteLine("{1} = {0}.Write", StreamVariable, WriteFunc);
            stream.WriteLine("{1} = {0}.WriteLine", StreamVariable, WriteLineFunc);
            stream.WriteLine("{1} = {0}", WriteFunc, ShortWriteFunc);
            stream.WriteLine("{1} = {0}", WriteLineFunc, ShortWriteLineFunc);
            // Nothing else in the class assigns _rootLevel, so it stays 0 and all indentation
            // comes from _currentLevel.
            _rootLevel = 0;
        }

        private void WriteBody(TextWriter stream)
        {
            IsPython = false;
            stream.WriteLine("# Body");
            var lineNumber = 0;
            while (true)
            {
                var line = _body.ReadLine();
                if(line == null)
                {
                    break;
                }

                lineNumber += 1;

                // Any line containing <% is taken as an open tag, even inside a Python block, so
                // it must also pass the alone-on-line check or compilation stops.
                if(line.Contains("<%"))
                {
                    // check open python block tag '<%'
                    var match = _openBlockRegex.Match(line);
                    if (!match.Success)
                    {
                        throw new PythonTemplateCompilerException("Bad open python block. The open tag '<%' have to be alone in the line.", lineNumber, line);
                    }
                    if(IsPython)
                    {
                        throw new PythonTemplateCompilerException("Open python block found in python block.", lineNumber, line);
                    }
                    IsPython = true;
                }
                else if(line.Contains("%>"))
                {
                    // check close python block '%>'
                    var match = _closeBlockRegex.Match(line);
                    // Reached only when the line has no <%; a line such as "x %> y" fails here.
                    if (!match.Success)
                    {
                        throw new PythonTemplateCompilerException("Bad close python block. The close tag '%>' have to be alone in the line.", lineNumber, line);
                    }
                    if(!IsPython)
                    {
                        throw new PythonTemplateCompilerException("Close python block found in APDL block.", lineNumber, line);
                    }
                    // Tag lines themselves produce no output.
                    IsPython = false;
                }

                else
                {
                    // check one line python '%if cond: print("sum")'
                    if(!IsPython)
                    {
                        // % lines are recognised only outside <% %> blocks; inside a block they
                        // are copied as raw Python.
                        var match = _decLevelRegex.Match(line);
                        if(match.Success)
                        {
                            // For "%else:" or "%elif x > 1:", the statement is written one level
                            // up and the level is then restored. This keeps it aligned with its if
                            // while the lines that follow stay indented.
                            var decLevelValue = match.Groups[1].Value;
                            if(decLevelValue != "end")
                            {
                                DecLevel();
                                WriteIndent(stream);
                                stream.WriteLine(decLevelValue);
                                IncLevel();
                            }
                            else
                            {
                                // An %end at level 0 has no open block to close.
                                if(_currentLevel == 0)
                                {
                                    throw new PythonTemplateCompilerException("Unexpected end statement '%end'.", lineNumber, line);
                                }
                                DecLevel();
                                continue;
                            }

                            continue;
                        }
                        match = _onelineRegex.Match(line);
                        if(match.Success)
                        {
                            var val = match.Groups[1].Value;
                            if(!val.StartsWith(">"))
                            {
                                // For example, "%for i in range(3):" at level 0 writes "for i in
                                // range(3):" with no indent and raises the level to 1, so later
                                // template lines get one IndentationString until %end.
                                WriteIndent(stream);
                                stream.WriteLine(val);
                                match = _incLevelRegex.Match(val);
                                if (match.Success)
                                {
                                    IncLevel();
                                }
                                continue;
                            }
                        }
                    }
                    if(IsPython)
                    {
                        // Raw Python lines get only the root indent and keep their own leading
                        // whitespace, so inside a % block they must carry that block's indentation
                        // themselves.
                        WriteIndent(stream, true);
                        stream.WriteLine(line);
                    }
                    else
                    {
                        // The text line is split into literal pieces and {{expr}} pieces, kept in
                        // the order they appear.
                        var strings = new List<string>();
                        var index = 0;
                        while (index < line.Length)
                        {
                            // check open inline python expression '{{'
                            if(Peek(line, index, 2) == "{{")
                            {
                                // find close python expression '}}'
                                var match = _inlineRegex.Match(line.Substring(index));
                                // No }} follows this {{ on the same line.
                                if (!match.Success)
                                {
                                    throw new PythonTemplateCompilerException("Bad inline python expression. Close tag '}}' missing.", lineNumber, line);
                                }
                                var code = match.Groups[1].Value;
                                // The lazy match stops at the first }}, so a nested opener such as
                                // "{{a{{b}}" yields "a{{b" and is rejected.
                                if(code.Contains("{{") || code.Contains("}}"))
                                {
                                    throw new PythonTemplateCompilerException("Inline python expression contains one of the following tags: '{{' or '}}'.", lineNumber, line);
                                }
                                // str() lets non-string expression values be concatenated with the
                                // quoted literal pieces.
                                strings.Add(string.Format("str({0})", code));
                                index += match.Value.Length;
                            }
                            // Collects literal characters up to the next {{ or the end of the
                            // line.
                            var str = "";
                            for (; index < line.Length; ++index)
                            {
                                // error close tag '}}'
                                if (Peek(line, index, 2) == "}}")
                                {
                                    // A }} inside a literal run has no matching {{, as in "a}}".
                                    throw new PythonTemplateCompilerException("Bad inline python expression. Open tag '{{' missing.", lineNumber, line);
                                }
                                // stop at open tag '{{'
                                if (Peek(line, index, 2) == "{{")
                                {
                                    break;
                                }

                                str += line[index];
                            }
                            if(str != "")
                            {
                                // Only backslash and single quote are escaped; ReadLine has
                                // already removed the line break.
                                strings.Add("'" + str.Replace("\\", "\\\\").Replace("'", "\\'") + "'");
                            }
                        }

                        // A blank template line still emits __wl('') so that it is reproduced as
                        // an empty output line.
                        if(strings.Count == 0)
                        {
                            strings.Add("''");
                        }
                        WriteIndent(stream);
                        // For "Hello {{name}}!" the pieces are 'Hello ', str(name) and '!', passed
                        // to StringExtensions.Join with " + " as the separator.
                        stream.WriteLine("{0}({1})", ShortWriteLineFunc, StringExtensions.Join(strings, " + "));
                    }
                }
            }

            // End-of-input checks report lineNumber+1, the position just past the last line, with
            // empty line text.
            if (IsPython)
            {
                throw new PythonTemplateCompilerException("Missing close python block tag '%>'.", lineNumber+1, "");
            }
            if(_currentLevel != 0)
            {
                throw new PythonTemplateCompilerException("Missing end statement '%end'.", lineNumber+1, "");
            }
        }

        /// <summary>
        /// Returns null instead of throwing when fewer than count characters remain, so comparisons
        /// with "{{" or "}}" are false near the end; in "a{", Peek at index 1 with count 2 gives
        /// null.
        /// </summary>
        private static string Peek(string line, int start, int count = 1)
        {
            if(start + count - 1 >= line.Length)
            {
                return null;
            }
            return line.Substring(start, count);
        }

        // Variables representing level of indentation
        private int _rootLevel;
        private int _currentLevel;

        private void WriteIndent(TextWriter stream, bool root = false)
        {
            // With root true the % block depth is ignored; this path is used for raw Python lines.
            var level = root ? _rootLevel : _rootLevel + _currentLevel;
            var indent = String.Concat(Enumerable.Repeat(IndentationString, level));
            stream.Write(indent);
        }

        private void IncLevel()
        {
            _currentLevel += 1;
        }

        private void DecLevel()
        {
            _currentLevel -= 1;
        }
    }

    /// <summary>
    /// LineNumber is 1-based; for errors found at end of input it is one past the last line and
    /// LineValue is empty.
    /// </summary>
    public class PythonTemplateCompilerException : Exception
    {
        public int LineNumber
        {
            get;
            private set;
        }

        public string LineValue
        {
            get;
            private set;
        }
        public PythonTemplateCompilerException(string message, int lineNumber, string line) : base(message)
        {
            LineNumber = lineNumber;
            LineValue = line;
        }
    }
}
