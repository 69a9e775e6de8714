// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public static partial class DialogAnswers
    {
        /// <summary>The answers not used yet.</summary>
        public static int Count { get { return answers.Count; } }
    }
}
