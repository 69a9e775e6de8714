namespace Melmedex.DesignXplorer
{
    /// <summary>Names the add-in shares between its files: design set tags and the ROM folder's file extensions.</summary>
    public static class Constants
    {
        /// <summary>The tags a design set carries.</summary>
        public static class DesignSetTag
        {
            /// <summary>The id of the design set a duplicate was made from.</summary>
            public const string MasterDesignSetID = "MasterDesignSetID";
        }

        /// <summary>The ROM setup file (romsetup.*).</summary>
        public const string ConfigurationFileExtension = "cfg";

        /// <summary>A snapshot file in the new format.</summary>
        public const string SnapshotFileExtension = "snp";

        /// <summary>The list of snapshots (snapshot_list.*).</summary>
        public const string SnapshotCacheFileExtension = "cache";
    }
}
