// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands.Journal
{
    /// <summary>Receives the journal lines of a session, one call a kind of line, with the line's text and detail.</summary>
    public interface IWriteStructuredSession
    {
        void WriteHeader(string journalText, JournalLineDetail detail);
        void WriteMethodCall(string journalText, JournalLineDetail detail);
        void WritePropertySet(string journalText, JournalLineDetail detail);
        void WriteStringBasedCommand(string journalText, JournalLineDetail detail);
        void WriteCommand(string journalText, JournalLineDetail detail);
        void WriteObjectQuery(string journalText, JournalLineDetail detail);
        void WritePropertyGet(string journalText, JournalLineDetail detail);
        IWriteStructuredSession CreateTransactionWriter();
        void Flush();
        void Close();
        string GetRecordedJournal();
        void WriteCompletedTransaction(string journalText, IWriteStructuredSession fromTransactionWriter);
    }
}
