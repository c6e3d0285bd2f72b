/*
 * Holds one captured screen region: its capture time, its top-left position, and either its own
 * cloned image in memory or a path to an image file. IsFullScreen compares the image's size with
 * the primary screen's bounds, reading the file only when no in-memory image is held. A block
 * starts as a non-key frame; SetAsKeyFrame sets the flag directly, while DecideIfAKeyFrame sets it
 * only when the stay time passes the threshold.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    public class CapturedBlock
    {
        private bool isKeyFrame;
        private long time;
        private int x;
        private int y;
        private Image blockImage;
        private string imgPath;

        /// <summary>
        /// A stay time must be strictly greater than this value, so exactly 2000 does not make a
        /// key frame.
        /// </summary>
        private static readonly long threshold_StayedTime = 2000L;

        public bool IsFullScreen
        {
            get
            {
                if (blockImage != null)
                {
                    return blockImage.Width == Screen.PrimaryScreen.Bounds.Width
                        && blockImage.Height == Screen.PrimaryScreen.Bounds.Height;
                }

                if (!string.IsNullOrEmpty(imgPath))
                {
                    // Backslashes are turned into the platform separator first. The loaded image
                    // is disposed at once, so the file is read again on every call.
                    using (Image image = Image.FromFile(imgPath.Replace('\\', System.IO.Path.DirectorySeparatorChar)))
                    {
                        return image.Width == Screen.PrimaryScreen.Bounds.Width
                            && image.Height == Screen.PrimaryScreen.Bounds.Height;
                    }
                }

                return false;
            }
        }

        public bool IsKeyFrame
        {
            get { return isKeyFrame; }
        }

        public long Time
        {
            get { return time; }
        }

        public int X
        {
            get { return x; }
        }

        public int Y
        {
            get { return y; }
        }

        public Image BlockImage
        {
            get { return blockImage; }
        }

        public string ImgPath
        {
            get { return imgPath; }
        }

        public CapturedBlock(long time, int x, int y, string imgPath)
        {
            this.time = time;
            this.x = x;
            this.y = y;
            this.imgPath = imgPath;
            // Path-based blocks hold no image, so BlockImage returns null for them and
            // IsFullScreen falls back to the file.
            blockImage = null;
            isKeyFrame = false;
        }

        public CapturedBlock(long time, int x, int y, Image img)
        {
            this.time = time;
            this.x = x;
            this.y = y;
            // The clone gives the block its own copy, so the caller may dispose img afterwards;
            // imgPath stays null for these blocks.
            blockImage = (Image)img.Clone();
            isKeyFrame = false;
        }

        public void SetAsKeyFrame(bool flag)
        {
            isKeyFrame = flag;
        }

        /// <summary>
        /// This method can only raise the flag. For example, 2500 marks the block and returns true,
        /// while 2000 returns false and leaves any earlier flag as it was.
        /// </summary>
        public bool DecideIfAKeyFrame(long stayedTime)
        {
            if (stayedTime > threshold_StayedTime)
            {
                SetAsKeyFrame(true);
                return true;
            }

            return false;
        }
    }
}
