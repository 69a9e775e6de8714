// Stand-in of the host framework (see README): an image library let go by its owner (018's image helper).
namespace Melmedex.UI.Toolkit
{
    public partial class ImageLibrary : System.IDisposable
    {
        /// <summary>Disposes the images and empties the library.</summary>
        public void Dispose()
        {
            foreach (Image image in images.Values) image?.Dispose();
            images.Clear();
        }
    }
}
