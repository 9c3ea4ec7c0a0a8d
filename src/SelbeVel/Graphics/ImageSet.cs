using System.Collections.Generic;

namespace SelbeVel.Graphics
{
    /// <summary>
    /// The PNG pictures of one folder, each loaded the first time its name is asked for.
    /// </summary>
    public class ImageSet
    {
        private string mFolder;
        private Dictionary<string, Image> mImages = new Dictionary<string, Image>();

        public ImageSet(string aFolder)
        {
            mFolder = aFolder;
        }

        public Image GetImage(string aName)
        {
            Image image;
            if (!mImages.TryGetValue(aName, out image))
            {
                Bitmap bitmap = new Bitmap(mFolder + "\\" + aName + ".png");
                bitmap.Load();
                image = new Image(bitmap);
                mImages[aName] = image;
            }
            return image;
        }
    }
}
