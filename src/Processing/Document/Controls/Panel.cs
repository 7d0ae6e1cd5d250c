/*
 * Plain styled container with no behaviour beyond StylableControl.
 */
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Layout.Borders;
using iText.Layout.Element;

namespace CALRIBEX.LANVARO.Processing.Document.Controls
{
    public class Panel : StylableControl
    {
        public Panel()
        {
        }
    }
}
