using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ElnoTra
{
    /// <summary>
    /// Keeps one icon per kind of file (its extension) in a small and a large image list.
    /// </summary>
    public class IconListManager
    {
        private readonly ImageList smallImageList;
        private readonly ImageList largeImageList;
        private readonly Dictionary<string, int> extensionIndex = new Dictionary<string, int>();

        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            this.smallImageList = smallImageList;
            this.largeImageList = largeImageList;
        }

        /// <summary>
        /// Adds the icon of the file's kind to both lists the first time that kind is seen, and
        /// returns its index in them.
        /// </summary>
        public int AddFileIcon(string filePath)
        {
            string extension = Path.GetExtension(filePath).ToLowerInvariant();
            int index;
            if (!extensionIndex.TryGetValue(extension, out index))
            {
                using (Icon icon = Icon.ExtractAssociatedIcon(filePath))
                {
                    smallImageList.Images.Add(icon);
                    largeImageList.Images.Add(icon);
                }
                index = smallImageList.Images.Count - 1;
                extensionIndex.Add(extension, index);
            }
            return index;
        }
    }
}
