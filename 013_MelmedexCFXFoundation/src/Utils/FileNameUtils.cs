using System;
using System.Globalization;
using System.IO;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using System.Text;

namespace Melmedex.CFX.Foundation.Utils
{
  internal static class FileNameUtils
  {
    private static readonly char[] c_badChars =
      new char[] { '/', '\\', ':' };
    
    /// <summary>
    /// Uses the process's current working directory as the folder, always makes the name unique,
    /// and creates the folder if missing.
    /// </summary>
    static public string UserFileNameFromItem( string p_itemName, string ext )
    {
      string defaultPath = Directory.GetCurrentDirectory();
      return UserFileNameFromItem( defaultPath, p_itemName, ext, true );
    }

    /// <summary>
    /// Constructs a user file name from the item name provided.  The item name is
    /// adjusted to ensure no invalid characters are used in forming the file name.
    /// 
    /// The file path is checked for existence and is created if it is found to be
    /// missing.
    /// </summary>
    /// <param name="p_path">The path of the filename</param>
    /// <param name="p_itemName">The item name to be used as the file name</param>
    /// <param name="p_ext">The filename extension of the new file</param>
    /// <param name="p_unique">if <i>true</i> the new file name will be made unique by appending a number to the name</param>
    /// <returns>The complete file name</returns>
    static public string UserFileNameFromItem( string p_path, string p_itemName, string p_ext, bool p_unique )
    {
      string itemName = p_itemName;
      int i;

      // Strips '/', '\\' and ':' so the name cannot reach into another folder or drive; for
      // example "a/b:c" becomes "abc". Other characters are kept, and a null item name throws
      // here.
      while( (i = itemName.IndexOfAny( c_badChars )) != -1 )
      {
        itemName = itemName.Remove( i, 1 );
      }
      
      // A forward slash is always appended, so "C:\work" and "abc" give "C:\work/abc".
      string dir = p_path + "/";
      string filename = dir + itemName;

      // The folder is created even when p_unique is false.
      EnsureDirectoryExists( dir );

      if( p_unique )
      {
        return UniquifyFilename( filename, p_ext );
      }
      else
      {
        return filename + p_ext;
      }
    }
    
    static public void EnsureDirectoryExists( string path )
    {
      if( !Directory.Exists( path ) )
      {
        Directory.CreateDirectory( path );
      }
    }

    /// <summary>
    /// Tries "name.ext", then "name 1.ext" up to "name 9999.ext", and throws FileNamingException
    /// once all of them exist.
    /// </summary>
    static private string UniquifyFilename( string name, string ext )
    {
      if( !File.Exists( name + ext ) )
      {
        return name + ext;
      }
      
      for( int n = 1; n < 10000; ++n )
      {
        string uniqueName = name + " " + n + ext;
        if( !File.Exists( uniqueName ) )
        {
          return uniqueName;
        }
      }

      throw new FileNamingException( Message.Format("Could not find a unique name based on the filename {0}{1}.  Maybe too many files of this form already exist?", new object[] { name, ext } ) );
    }

    public static FileInfo GetFileInfo(string path)
    {
      try
      {
        return new FileInfo(path);
      }
      catch (Exception)
      {
        Uri uri = new Uri(path);
        if( uri.IsFile )
        {
          return new FileInfo(uri.LocalPath);
        }
        return null;
      }
    }

    /// <summary>
    /// Reforms the given filename into a safe and legal form
    /// </summary>
    /// <param name="context">Context</param>
    /// <param name="dcref">Data container which we are using to calculate the file name</param>
    /// <returns>The file name derived from the system display name</returns>
    public static string CalculateFileNameFromDisplayName(IProtectedContext context, DataContainerReference dcref)
    {
      var displayName = FoundationAddin.GetSystemDisplayName(context, dcref);
      if ( !string.IsNullOrEmpty(displayName) )
      {
        // Truncation happens before characters are removed and trimmed, so the result can be
        // shorter than 40 or even empty. A null or empty display name is returned unchanged.
        displayName = LimitFileNameLength(40, displayName);
        displayName = RemoveIllegalCharsFromFilename(displayName);
        displayName = TrimFilename(displayName, " _");
      }
      return displayName;
    }

    public static string LimitFileNameLength(int maxLength, string fileName)
    {
      if (fileName.Length > maxLength)
      {
        fileName = fileName.Substring(0, maxLength);
      }
      return fileName;
    }

    public static string RemoveIllegalCharsFromFilename(string filename)
    {
      StringBuilder sb = new StringBuilder();

      // FormKD splits an accented letter into a base letter and a combining mark, which is dropped
      // below, so "é" becomes "e".
      string normalizedVer = filename.Normalize(NormalizationForm.FormKD);
      for (int i = 0; i < normalizedVer.Length; i++)
      {
        char c = normalizedVer[i];

        // ignore characters that do not decompose, e.g., 'Æ'
        switch ((int)c)
        {
          case 198: // Æ
          case 208: // Ð
          case 216: // Ø
          case 230: // æ
          case 240: // ð
          case 248: // ø
          case 294: // Ħ
          case 295: // ħ
          continue;
        }

        // Only letters, digits, spaces, underscores and hyphens survive. Dots and brackets are
        // removed, so "a.b (c)" becomes "ab c", and OtherLetter characters vanish entirely.
        switch (CharUnicodeInfo.GetUnicodeCategory(c))
        {
          case UnicodeCategory.UppercaseLetter:
          case UnicodeCategory.LowercaseLetter:
          case UnicodeCategory.TitlecaseLetter:
          case UnicodeCategory.DecimalDigitNumber:
          case UnicodeCategory.LetterNumber:
          case UnicodeCategory.SpaceSeparator:
          case UnicodeCategory.ConnectorPunctuation:
          case UnicodeCategory.DashPunctuation:
            // allowed
            sb.Append(c);
            break;
          case UnicodeCategory.ModifierLetter:
          case UnicodeCategory.OtherLetter:
          case UnicodeCategory.NonSpacingMark:
          case UnicodeCategory.SpacingCombiningMark:
          case UnicodeCategory.EnclosingMark:
          case UnicodeCategory.OtherNumber:
          case UnicodeCategory.LineSeparator:
          case UnicodeCategory.ParagraphSeparator:
          case UnicodeCategory.Control:
          case UnicodeCategory.Format:
          case UnicodeCategory.Surrogate:
          case UnicodeCategory.PrivateUse:
          case UnicodeCategory.OpenPunctuation:
          case UnicodeCategory.ClosePunctuation:
          case UnicodeCategory.InitialQuotePunctuation:
          case UnicodeCategory.FinalQuotePunctuation:
          case UnicodeCategory.OtherPunctuation:
          case UnicodeCategory.MathSymbol:
          case UnicodeCategory.CurrencySymbol:
          case UnicodeCategory.ModifierSymbol:
          case UnicodeCategory.OtherSymbol:
          case UnicodeCategory.OtherNotAssigned:
            // disallowed
            break;
        }
      }

      return sb.ToString();
    }

    /// <summary>
    /// Removes leading and trailing characters found in trimChars and keeps interior ones: with "
    /// _", "_ a b _" becomes "a b". Input made only of those characters gives "", and an unchanged
    /// input is returned as the same instance.
    /// </summary>
    public static string TrimFilename (string filename, string trimChars)
    {
      int first = 0;
      int last = filename.Length;

      for (; first < last; first++)
      {
        if (trimChars.IndexOf(filename[first]) < 0)
        {
          break;
        }
      }

      for (; last > first; last--)
      {
        if ( trimChars.IndexOf(filename[last - 1]) < 0)
        {
          break;
        }
      }

      if (first == 0 && last == filename.Length)
        return filename;

      return (first < last ? filename.Substring(first, last - first) : "");
    }
  }
}
