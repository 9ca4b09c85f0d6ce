/*
 * Pairs a fixed point with an image, both set once by the constructor and exposed through
 * getter-only properties with no way to change them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    public class Arrow
    {
        private Point _location;
        private Image _arrowImage;

        /// <summary>
        /// Accepts a null image unchecked, so ArrowImage can return null.
        /// </summary>
        public Arrow(Point location, Image arrowImage)
        {
            _location = location;
            _arrowImage = arrowImage;
        }

        public Point Location
        {
            get { return _location; }
        }
        public Image ArrowImage
        {
            get { return _arrowImage; }
        }
    }
}
