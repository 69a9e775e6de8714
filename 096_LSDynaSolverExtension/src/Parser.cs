/*
 * Splits a keyword deck into blocks with a small state machine. Lines starting with '$' are
 * dropped as comments, lines starting with '*' open a new block, and all other lines are collected
 * as data. When the next block starts, the finished block goes to tokenize. Tokenize rewrites
 * *MAT_, *EOS_ and *HOURGLASS cards with the constructor's id, stores them as strings, and appends
 * other blocks to a shared buffer; subclasses override it to pick other cards.
 */
namespace LSDynaSolverExtension
{

    using System;
    using System.Collections.Generic;
    using System.IO;
    using Melmedex.ACT.Interfaces.Analysis;
    using Melmedex.ACT.Interfaces.Common;
    using System.Linq;
    using Melmedex.ACT.Interfaces.Mechanical;
    using System.Globalization;
    using Melmedex.ACT.Common;

    internal class Parser
    {

        /// <summary>
        /// Empty is the start state; the others record whether the last line was data, a comment or
        /// a keyword.
        /// </summary>
        public enum States
        {
            OnToken,
            OnComment,
            OnNewSection,
            Empty,
        }

        private readonly long _id;
        private IAnalysis _analysis;
        private Parser.States _state;
        /// <summary>
        /// Holds the data lines of the block being read, in order; comments never enter it and
        /// flush clears it.
        /// </summary>
        protected List<string> _stack = new List<string>();
        private string _currentToken = "";
        protected string _currentKeyword = "";
        /// <summary>
        /// Set by process only after the NewSection event, so during flush it still names the block
        /// just finished.
        /// </summary>
        protected string _nextKeyword = "";
        private string _materialstring;
        private string _eosstring;
        private string _hourglassstring;
        /// <summary>
        /// Collects keyword and data lines of blocks whose keyword tokenize does not handle, in
        /// file order.
        /// </summary>
        protected List<String> _buffer = new List<string>();

        public Parser(States startstate)
        {
            _state = startstate;
        }
        public Parser()
        {
            _state = States.Empty;
        }

        /// <summary>
        /// Reads to the end, then feeds a synthetic *END so the last card is flushed; without it
        /// the final block would never reach tokenize.
        /// </summary>
        public Parser(StreamReader reader, long id, IAnalysis analysis)
            : this()
        {
            _id = id;
            _analysis = analysis;

            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();

                process(line);
            }

            // closing anyway
            if (reader.EndOfStream)
            {
                process("*END");
            }

        }

        public string HourglassString
        {
            get
            {
                return _hourglassstring;
            }
        }

        public string EosString
        {
            get
            {
                return _eosstring;
            }
        }

        public string MaterialString
        {
            get
            {
                return _materialstring;
            }
        }

        protected virtual void tokenize()
        {
            // Keywords are tested by prefix, so any *MAT_ variant matches; a matching keyword with
            // no data lines produces nothing.
            if (_nextKeyword.StartsWith("*MAT_") || _nextKeyword.StartsWith("*EOS_") || _nextKeyword.StartsWith("*HOURGLASS")) // a material card keyword or the end of file card
            {
                // Supress lines with no definitions
                if (_stack.Count >= 1) // Parsed the whole card
                {
                    try
                    {

                        // Keywords containing _TITLE are not rewritten; an error message id is
                        // passed with the analysis to WBLSDynaModel instead.
                        if (!_nextKeyword.Contains("_TITLE"))
                        {
                            var mat_args = _stack[0];
                            // Replaces the first 10-character field with the id: with id 42, a
                            // first line '         1     7.8e-9' becomes '        42     7.8e-9'.
                            // A line under 10 characters makes Substring throw, which the catch
                            // below writes to the console, leaving the strings unset.
                            var mat_args_splitted = mat_args.Substring(10, mat_args.Length - 10);

                            var mat_args_new = _id.ToString(CultureInfo.InvariantCulture).PadLeft(10) + mat_args_splitted;

                            List<string> tokens = new List<string>();
                            tokens.Add(_nextKeyword);
                            tokens.Add(mat_args_new);
                            _stack.RemoveRange(0, 1);
                            tokens.AddRange(_stack);

                            // Each token is written on its own line, so the stored string ends
                            // with a line break.
                            var writer = new StringWriter();
                            foreach (var token in tokens)
                            {
                                writer.WriteLine(token);
                            }

                            // A later card of the same kind overwrites the string kept from an
                            // earlier one.
                            if (_nextKeyword.StartsWith("*MAT"))
                            {
                                _materialstring = writer.ToString();
                            }
                            else if (_nextKeyword.StartsWith("*EOS"))
                            {
                                _eosstring = writer.ToString();
                            }
                            else if (_nextKeyword.StartsWith("*HOURGLASS"))
                            {
                                _hourglassstring = writer.ToString();
                            }
                        }
                        else
                        {
                            var errormsg = LSDynaSolverExtension.ID_KeyWordWithUnsupportedTitleOption;
                            WBLSDynaModel.WriteMechanicalErrorMessage(errormsg, this._analysis);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }
            }
            else
            {

                // append terms expected to remain unchanged
                _buffer.Add(_nextKeyword);
                _buffer.AddRange(_stack);
            }
        }

        private bool IsComment(string token)
        {
            if (token.Length == 0)
            {
                return false;
            }
            // Only the first character counts; an empty line is neither a comment nor a keyword,
            // so it is stored as data.
            return token[0] == CommentMarker;
        }

        const char CommentMarker = '$';

        private bool IsSection(string token)
        {
            if (token.Length == 0)
            {
                return false;
            }
            return token[0] == SectionMarker;
        }
        const char SectionMarker = '*';


        private void init()
        {
        }

        private void skip()
        {
        }

        private void push()
        {
            _stack.Add(_currentToken);
        }

        /// <summary>
        /// tokenize must see the block's lines before the stack is cleared for the next block.
        /// </summary>
        private void flush()
        {
            tokenize();
            _stack.Clear();
            _currentKeyword = _nextKeyword;
        }

        /// <summary>
        /// Classifies one line and drives the state machine; a keyword line updates _nextKeyword
        /// only after its event, so the flush it triggers still works on the previous block.
        /// </summary>
        public void process(string line)
        {
            _currentToken = line;
            if (IsComment(_currentToken))
            {
                process_event(new CommentLine());
                return;
            }
            if (IsSection(_currentToken))
            {
                process_event(new NewSection());
                _nextKeyword = line;
                return;
            }
            process_event(new Token());
        }

        private void process_event(CommentLine e)
        {
            switch (_state)
            {
                case States.OnToken: // we omit comment
                    skip();
                    _state = States.OnComment;
                    break;
                case States.OnComment:
                    skip();
                    _state = States.OnComment;
                    break;
                case States.OnNewSection:
                    skip();
                    _state = States.OnComment;
                    break;
                case States.Empty:
                    init();
                    skip();
                    _state = States.OnComment;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Every state except Empty flushes the block in progress, and Empty holds only when this
        /// keyword is the first line read. Data lines before the first keyword are flushed under an
        /// empty keyword and so land in the buffer.
        /// </summary>
        private void process_event(NewSection e)
        {
            switch (_state)
            {
                case States.OnToken:
                    flush();
                    _state = States.OnNewSection;
                    break;
                case States.OnComment:
                    flush();
                    _state = States.OnNewSection;
                    break;
                case States.OnNewSection:
                    flush();
                    _state = States.OnNewSection;
                    break;
                case States.Empty:
                    init();
                    _state = States.OnNewSection;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Data lines are pushed in every state, so comments between data lines do not split a
        /// block.
        /// </summary>
        private void process_event(Token e)
        {
            switch (_state)
            {
                case States.OnToken:
                    push();
                    _state = States.OnToken;
                    break;
                case States.OnComment:
                    push();
                    _state = States.OnToken;
                    break;
                case States.OnNewSection:
                    push();
                    _state = States.OnToken;
                    break;
                case States.Empty:
                    push();
                    _state = States.OnToken;
                    break;
                default:
                    break;
            }
        }
    }
}
