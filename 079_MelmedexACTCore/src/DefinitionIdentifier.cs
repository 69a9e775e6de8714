/*
 * Compares and persists extension identities. SameExtension decides whether two identifiers name
 * the same extension, CompareVersion orders them, and IsEqual, IsEqualOrNewer and IsOlder combine
 * the two. Serialize writes the six fields joined by '|', and Deserialize parses them back.
 */
using System;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// Identifies an extension definition: its name, the GUID and short id it may declare, its
    /// format (scripted or binary) and its version. An identifier written by Serialize is read
    /// back by Deserialize; an identifier saved by a format before version 2 holds only the name
    /// (InitializeFromName).
    /// </summary>
    [Serializable]
    public class DefinitionIdentifier : IDefinitionIdentifier
    {
        private const char Separator = '|';

        private DefinitionVersion _version;

        public DefinitionIdentifier()
        {
        }

        public DefinitionIdentifier(string name, string guid, string shortId, string format, int major, int minor)
        {
            // Null arguments become "", so the string fields are never null.
            Name = name ?? "";
            GUID = guid ?? "";
            ShortId = shortId ?? "";
            Format = format ?? "";
            _version.Major = major;
            _version.Minor = minor;
        }

        public string Name { get; private set; } = "";

        public string GUID { get; private set; } = "";

        public string ShortId { get; private set; } = "";

        public string Format { get; private set; } = "";

        public DefinitionVersion Version
        {
            get { return _version; }
        }

        public bool HasGUID
        {
            get { return !string.IsNullOrEmpty(GUID); }
        }

        public bool HasShortId
        {
            get { return !string.IsNullOrEmpty(ShortId); }
        }

        /// <summary>
        /// The GUID where the extension declares one, else its name.
        /// </summary>
        public string UniqueId
        {
            get { return HasGUID ? GUID : Name; }
        }

        private bool SameExtension(IDefinitionIdentifier other, bool matchFormat)
        {
            if (other == null)
                return false;
            // GUIDs are compared only when both sides declare one; otherwise the names decide, so
            // an identifier with a GUID still matches one of the same name without a GUID. Both
            // tests ignore case.
            bool same = HasGUID && other.HasGUID
                ? string.Equals(GUID, other.GUID, StringComparison.OrdinalIgnoreCase)
                : string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
            return same && (!matchFormat || string.Equals(Format, other.Format, StringComparison.OrdinalIgnoreCase));
        }

        private int CompareVersion(IDefinitionIdentifier other)
        {
            int major = Version.Major.CompareTo(other.Version.Major);
            // Major decides before minor, and both compare as numbers: 2.0 is newer than 1.9, and
            // 1.3 is older than 1.10.
            return major != 0 ? major : Version.Minor.CompareTo(other.Version.Minor);
        }

        public bool IsEqual(IDefinitionIdentifier other, bool matchFormat = true, bool matchVersion = true)
        {
            return SameExtension(other, matchFormat) && (!matchVersion || CompareVersion(other) == 0);
        }

        public bool IsEqualOrNewer(IDefinitionIdentifier other, bool matchFormat = true)
        {
            return SameExtension(other, matchFormat) && CompareVersion(other) >= 0;
        }

        public bool IsOlder(IDefinitionIdentifier other, bool matchFormat = true)
        {
            // An identifier of a different extension is neither equal, newer nor older, so all
            // three methods return false for it.
            return SameExtension(other, matchFormat) && CompareVersion(other) < 0;
        }

        public string Serialize()
        {
            // The fields go in the order Name|GUID|ShortId|Format|Major|Minor, so a name "Demo"
            // with no GUID, short id or format at version 1.2 gives "Demo||||1|2".
            return string.Join(Separator.ToString(), Name, GUID, ShortId, Format, Version.Major.ToString(), Version.Minor.ToString());
        }

        public void Deserialize(string _value)
        {
            string[] parts = (_value ?? "").Split(Separator);
            // Any other count of parts, such as a bare name or a field that itself contains '|',
            // makes the whole value the name with a default version. A null value gives an empty
            // name.
            if (parts.Length != 6)
            {
                InitializeFromName(_value);
                return;
            }
            Name = parts[0];
            GUID = parts[1];
            ShortId = parts[2];
            Format = parts[3];
            // A field that does not parse as an integer leaves that number at 0.
            int.TryParse(parts[4], out _version.Major);
            int.TryParse(parts[5], out _version.Minor);
        }

        public void InitializeFromName(string name)
        {
            Name = name ?? "";
            GUID = "";
            ShortId = "";
            Format = "";
            _version = new DefinitionVersion();
        }

        public override string ToString()
        {
            return Serialize();
        }
    }
}
