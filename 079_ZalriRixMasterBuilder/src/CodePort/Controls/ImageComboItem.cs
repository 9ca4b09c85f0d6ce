/*
 * Represents one entry of an image combo list: text, image index, mark flag, fore color, tag and a
 * separate string value. Each constructor overload fills one more of these in a fixed order, and
 * unset fields keep their defaults. ToString returns the text, so a list that displays items
 * through ToString shows it.
 */
using System.Drawing;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class ImageComboItem
    {
        private bool mark;
        private object tag;
        private string text;
        /// <summary>
        /// No constructor sets this value; it is only assigned through ItemValue.
        /// </summary>
        private string _itemValue;

        /// <summary>
        /// Items whose constructor takes no color keep Transparent as their fore color.
        /// </summary>
        private Color forecolor = Color.FromKnownColor(KnownColor.Transparent);
        /// <summary>
        /// Stays -1 when the item is built without an image index.
        /// </summary>
        private int imageindex = -1;

        public ImageComboItem()
        {
        }

        public ImageComboItem(string Text)
        {
            text = Text;
        }

        public ImageComboItem(string Text, int ImageIndex)
        {
            text = Text;
            imageindex = ImageIndex;
        }

        public ImageComboItem(string Text, int ImageIndex, bool Mark)
        {
            text = Text;
            imageindex = ImageIndex;
            mark = Mark;
        }

        public ImageComboItem(string Text, int ImageIndex, bool Mark, Color ForeColor)
        {
            text = Text;
            imageindex = ImageIndex;
            mark = Mark;
            forecolor = ForeColor;
        }

        public ImageComboItem(string Text, int ImageIndex, bool Mark, Color ForeColor, object Tag)
        {
            text = Text;
            imageindex = ImageIndex;
            mark = Mark;
            forecolor = ForeColor;
            tag = Tag;
        }

        public string ItemValue
        {
            get { return _itemValue; }
            set { _itemValue = value; }
        }

        public Color ForeColor
        {
            get { return forecolor; }
            set { forecolor = value; }
        }

        public int ImageIndex
        {
            get { return imageindex; }
            set { imageindex = value; }
        }

        public bool Mark
        {
            get { return mark; }
            set { mark = value; }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public override string ToString()
        {
            // Returns null for an item made with the parameterless constructor until Text is
            // assigned.
            return text;
        }
    }
}
