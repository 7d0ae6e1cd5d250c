// Stand-in for iText 7 (io: font programs and image data): only the members that src/ calls,
// handing the real work to iTextSharp.LGPLv2.Core.
using System.IO;

namespace iText.IO.Font
{
    public class FontProgram
    {
        internal FontProgram(string path)
        {
            Path = path;
        }

        internal string Path { get; private set; }
    }

    public static class FontProgramFactory
    {
        public static FontProgram CreateFont(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Font file not found.", path);
            }

            return new FontProgram(path);
        }
    }
}

namespace iText.IO.Image
{
    public class ImageData
    {
        internal ImageData(iTextSharp.text.Image image)
        {
            Base = image;
        }

        internal iTextSharp.text.Image Base { get; private set; }

        /// <summary>
        /// Width in pixels.
        /// </summary>
        public float GetWidth()
        {
            return Base.Width;
        }

        /// <summary>
        /// Height in pixels.
        /// </summary>
        public float GetHeight()
        {
            return Base.Height;
        }
    }

    public static class ImageDataFactory
    {
        /// <summary>
        /// Reads PNG and JPEG data.
        /// </summary>
        public static ImageData Create(byte[] data)
        {
            return new ImageData(iTextSharp.text.Image.GetInstance(data));
        }
    }
}
