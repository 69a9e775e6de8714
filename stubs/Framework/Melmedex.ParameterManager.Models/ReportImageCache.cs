// Stand-in of the host framework (see README): the report image icons and their dialog (018's tables and charts).
// The stand-in reads no image files: an icon is a blank image of its size named after its file, and the dialog
// prints the image it would show.
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.ParameterManager.Models
{
    /// <summary>The icons of report images, kept by key (design point and image name), each made once from its file.</summary>
    public class ReportImageCache
    {
        public static ReportImageCache Instance { get; } = new ReportImageCache();

        private readonly Dictionary<string, KeyValuePair<string, Image>> _icons = new Dictionary<string, KeyValuePair<string, Image>>();

        /// <summary>The key's icon of the size given; made from the file when the key is new or its file changed.</summary>
        public Image GetOrCreateIcon(string key, string imagePath, int size)
        {
            lock (_icons)
            {
                KeyValuePair<string, Image> icon;
                if (!_icons.TryGetValue(key, out icon) || icon.Key != imagePath)
                {
                    icon = new KeyValuePair<string, Image>(imagePath, new Image(size, size));
                    _icons[key] = icon;
                }
                return icon.Value;
            }
        }

        /// <summary>The file of the key's image; null where no icon was made for the key.</summary>
        public string GetImagePath(string key)
        {
            lock (_icons)
            {
                KeyValuePair<string, Image> icon;
                return _icons.TryGetValue(key, out icon) ? icon.Key : null;
            }
        }
    }

    /// <summary>Shows a report image in full, found in the cache by its key.</summary>
    public static class ReportImageDialog
    {
        public static void PopupDialog(string key, string title)
        {
            Console.WriteLine("report image: " + title + " (" + (ReportImageCache.Instance.GetImagePath(key) ?? "no image") + ")");
        }
    }
}
