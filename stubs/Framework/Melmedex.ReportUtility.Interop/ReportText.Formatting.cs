// Stand-in of the report utility interop (see README): written from part 017's calls.
namespace Melmedex.ReportUtility.Interop
{
    public partial class ReportText
    {
        /// <summary>The text is shown as it is written (spaces and line breaks kept).</summary>
        public bool IsPreformatted { get; private set; }

        /// <summary>The text is HTML put inside the paragraph as it is.</summary>
        public bool IsInnerHtml { get; private set; }

        public void SetIsPreformatted(bool value) { IsPreformatted = value; }

        public void SetIsInnerHtml(bool value) { IsInnerHtml = value; }
    }
}
