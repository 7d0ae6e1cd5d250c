/*
 * Renders image bytes as an iText Image inside the control's styled cell. The image is sized from
 * the applied style's width and height and the image's own aspect ratio, then aligned by a left
 * margin. The image is added before base.Render, which wraps the cell in the margin table and
 * passes that table to the parent.
 */
using iText.IO.Image;
using iText.Layout.Element;

namespace CALRIBEX.LANVARO.Processing.Document.Controls
{
    public class ImageControl : StylableControl
    {
        public ImageControl()
        {
        }

        public ImageControl(byte[] data)
        {
            Image = data;
        }

        public byte[] Image { get; set; }

        protected override void Render()
        {
            // With no image bytes nothing is added, not even the surrounding table.
            if (Image == null)
            {
                return;
            }

            float width = Style.AppliedStyle.Width.Points;
            float height = Style.AppliedStyle.Height.Points;

            ImageData imageData = ImageDataFactory.Create(Image);
            var imageRatio = imageData.GetWidth() / imageData.GetHeight();

            Image image = new Image(imageData);

            // A single set dimension derives the other from the ratio: width 200 on a 400x300
            // image gives ratio 1.333 and height 150. When both are set they are used as given.
            if (width > 0.0f && height == 0.0f)
            {
                height = width / imageRatio;
            }
            else if (height > 0.0f && width == 0.0f)
            {
                width = imageRatio * height;
            }
            else if (width == 0.0f && height == 0.0f)
            {
                // With neither set, the natural size is kept unless it is wider than ContentWidth:
                // an 800x600 image with ContentWidth 500 becomes 500x375.
                width = imageData.GetWidth();
                height = imageData.GetHeight();

                if (width > this.ContentWidth)
                {
                    width = this.ContentWidth;

                    height = width / imageRatio;
                }
            }

            image.ScaleAbsolute(width, height);

            // The parent's content width less this control's own margin, border and padding.
            float space = this.Parent.ContentWidth - (this.AvailableWidth - this.ContentWidth);

            switch(Style.AppliedStyle.HorizontalAlign)
            {
                case HorizontalAlign.Center:
                    // Centres by padding the left margin with half of the spare width.
                    image.SetMarginLeft((space - width) / 2);
                    break;
                case HorizontalAlign.Right:
                    image.SetMarginLeft(space - width);
                    break;
            }

            // The Image-typed overload is chosen here, so the image goes into this control's cell.
            AddElement(image);

            base.Render();
        }
    }
}
