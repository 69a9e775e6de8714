namespace LSDynaSolverExtension
{
    /// <summary>The Parser's event for a comment line ("$...").</summary>
    public class CommentLine
    {
    }

    /// <summary>The Parser's event for a keyword line ("*..."), which starts a new section.</summary>
    public class NewSection
    {
    }

    /// <summary>The Parser's event for any other line: a data line of the current section.</summary>
    public class Token
    {
    }
}
