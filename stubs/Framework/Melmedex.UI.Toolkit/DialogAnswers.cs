// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    /// <summary>
    /// The answers the start's dialogs give, in order: a journal line that runs a GUI operation
    /// queues them (answer=Yes, file=path). A dialog with no answer queued fails, but a message
    /// box with only an OK button needs none.
    /// </summary>
    public static partial class DialogAnswers
    {
        private static readonly Queue<string> answers = new Queue<string>();

        public static void Add(string answer) { answers.Enqueue(answer); }

        public static void Clear() { answers.Clear(); }

        public static string Next(string dialog)
        {
            if (answers.Count == 0) throw new InvalidOperationException("No answer was given for the dialog '" + dialog + "'.");
            return answers.Dequeue();
        }
    }
}
