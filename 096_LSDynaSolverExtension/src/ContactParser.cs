/*
 * Reads a keyword file line by line through the Parser state machine and keeps only the contact
 * card. Its first data line is rewritten so that the first four 10-character fields carry the ids
 * and types given to the constructor. Other keyword blocks are appended unchanged to the shared
 * buffer.
 */
namespace LSDynaSolverExtension
{
    using System.Collections.Generic;
    using System.IO;
    using System.Globalization;

    class ContactParser : Parser
    {
        private readonly long _msid;
        private readonly long _ssid;
        private readonly long _sstyp;
        private readonly long _mstyp;
        private string _contactstring;

        /// <summary>
        /// Implicitly calls the base parameterless constructor, so parsing starts in the Empty
        /// state; every line is fed to process before the synthetic *END line flushes the final
        /// card.
        /// </summary>
        public ContactParser(StreamReader reader, long ssid, long msid, long sstyp, long mstyp)
        {
            this._msid = msid;
            this._ssid = ssid;
            this._sstyp = sstyp;
            this._mstyp = mstyp;

            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();

                process(line);
            }

            if (reader.EndOfStream)
            {
                process("*END");
            }
        }

        public string ContactString
        {
            get
            {
                return _contactstring;
            }
        }

        protected override void tokenize()
        {
            // Runs from flush with _nextKeyword still holding the keyword of the block just
            // finished and _stack holding that block's non-comment data lines.
            if (_nextKeyword.StartsWith("*CONTACT_")) // a contact card keyword
            {
                // Supress lines with no definitions
                if (_stack.Count >= 1) // Parsed the whole card
                {
                    var mat_args = _stack[0];
                    var mat_args_splitted = string.Empty;
                    if (!string.IsNullOrEmpty(mat_args))
                    {
                        // Lines shorter than 40 characters keep nothing beyond the four replaced
                        // fields; for a 50-character line the last 10 characters are kept after
                        // the new values.
                        if (mat_args.Length >= 40)
                        {
                            mat_args_splitted = mat_args.Substring(40, mat_args.Length - 40);
                        }
                    }
                    // Field order is _ssid, _msid, _sstyp, _mstyp, each right-aligned in 10
                    // columns; for example, 3 becomes nine spaces followed by 3.
                    var mat_args_new = _ssid.ToString(CultureInfo.InvariantCulture).PadLeft(10)
                        + _msid.ToString(CultureInfo.InvariantCulture).PadLeft(10)
                        + _sstyp.ToString(CultureInfo.InvariantCulture).PadLeft(10)
                        + _mstyp.ToString(CultureInfo.InvariantCulture).PadLeft(10)
                        + mat_args_splitted;

                    List<string> tokens = new List<string>();
                    tokens.Add(_nextKeyword);
                    tokens.Add(mat_args_new);
                    _stack.RemoveRange(0, 1);
                    tokens.AddRange(_stack);

                    var writer = new StringWriter();
                    foreach (var token in tokens)
                    {
                        writer.WriteLine(token);
                    }

                    if (_nextKeyword.StartsWith("*CONTACT"))
                    {
                        // When several contact cards are present, the last one flushed overwrites
                        // this string.
                        _contactstring = writer.ToString();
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
    }
}
