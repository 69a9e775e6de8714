/*
 * Holds the documentation text for a symbol: summary, return text, remarks, examples, parameters,
 * obsolete message and extra notes. PythonDescriptor fills its Summary from a builtin's `__doc__`.
 */
using System.Collections.Generic;

namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
   public class SymbolDocumentation
   {   
      private string _summary;
      private string _returns;
      private List<string> _examples;
      private List<string> _remarks;
      private Dictionary<string, string> _parameters;
      private string _obsoleteMessage;
      private List<string> _extraNotes;


      /// <summary>
      /// Creates empty collections so callers can add to Remarks, Examples, ExtraNotes or
      /// Parameters at once without a null check. Summary, Returns and ObsoleteMessage stay null
      /// until set.
      /// </summary>
      public SymbolDocumentation()
      {
         _remarks = new List<string>();
         _examples = new List<string>();
         _extraNotes = new List<string>();
         _parameters = new Dictionary<string, string>();
      }

      /// <summary>
      /// Chains to the parameterless constructor first, so the collections exist here too.
      /// </summary>
      public SymbolDocumentation(string summary)
         : this()
      {
         _summary = summary;
      }

      /// <summary>
      /// Gets or sets the summary.
      /// </summary>
      /// <value>The description.</value>
      public string Summary
      {
         get { return _summary; }
         set { _summary = value; }
      }

      /// <summary>
      /// Gets or sets the returns.
      /// </summary>
      /// <value>The returns description.</value>
      public string Returns
      {
         get { return _returns; }
         set { _returns = value; }
      }

      /// <summary>
      /// Gets or sets the remarks.
      /// </summary>
      /// <value>The remarks.</value>
      public List<string> Remarks
      {
         get { return _remarks; }
         set { _remarks = value; }
      }

      public List<string> Examples
      {
         get { return _examples; }
         set { _examples = value; }
      }

      public string ObsoleteMessage
      {
         get { return _obsoleteMessage; }
         set { _obsoleteMessage = value; }
      }

      /// <summary>
      /// The collection setters swap in a new instance, so assigning null leaves that property null
      /// despite the constructor's setup.
      /// </summary>
      public Dictionary<string, string> Parameters
      {
         get { return _parameters; }
         set { _parameters = value; }
      }

      public List<string> ExtraNotes
      {
         get { return _extraNotes; }
         set { _extraNotes = value; }
      }
   }
}
