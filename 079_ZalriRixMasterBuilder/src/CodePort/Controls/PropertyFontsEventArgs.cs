/*
 * Event data for a font-editing control. FontChangedEventArgs builds a FontProperties snapshot
 * from its own constructor arguments, so a handler reads the font through that one object, while
 * FontPromptChangedEventArgs carries only a prompt text. Every property is set once in a
 * constructor and has a private setter.
 */
using System;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// The font a PropertyFonts control now shows, and the tab-separated list of the settings
    /// changed so far.
    /// </summary>
    public class FontProperties
    {
        /// <summary>
        /// Each argument is stored as given, with no checks: a null name or change list, or
        /// IsRegular set alongside IsBold, is kept as is.
        /// </summary>
        public FontProperties(string name, float size, bool isBold, bool isItalic, bool isUnderline, bool isRegular, string fontChangeList)
        {
            Name = name;
            Size = size;
            IsBold = isBold;
            IsItalic = isItalic;
            IsUnderline = isUnderline;
            IsRegular = isRegular;
            FontChangeList = fontChangeList;
        }

        public string Name { get; private set; }
        public float Size { get; private set; }
        public bool IsBold { get; private set; }
        public bool IsItalic { get; private set; }
        public bool IsUnderline { get; private set; }
        public bool IsRegular { get; private set; }
        public string FontChangeList { get; private set; }
    }

    public class FontChangedEventArgs : EventArgs
    {
        public FontChangedEventArgs(string name, float size, bool isBold, bool isItalic, bool isUnderline, bool isRegular, string fontChangeList)
        {
            // The arguments are passed through in the same order, so the two constructor
            // signatures must stay in step.
            FontProperties = new FontProperties(name, size, isBold, isItalic, isUnderline, isRegular, fontChangeList);
        }

        public FontProperties FontProperties { get; private set; }
    }

    /// <summary>
    /// The help prompt of the PropertyFonts setting that took the focus.
    /// </summary>
    public class FontPromptChangedEventArgs : EventArgs
    {
        public FontPromptChangedEventArgs(string promptText)
        {
            PromptText = promptText;
        }

        public string PromptText { get; private set; }
    }
}
