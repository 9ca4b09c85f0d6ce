/*
 * Multi-value converter that turns bound values into display text. values[0] is the text,
 * values[1] is an optional delimiter that gets replaced by line breaks, and values[2] is an
 * optional InlineCollection used when the text is empty.
 */
using System;
using System.Windows.Data;
using System.Windows.Documents;

namespace Bratalin.Calvitro.Insight
{
  public class TextValueTrimMultiConverter : IMultiValueConverter
  {
    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      String strResult = null;

      // Inlines are used only when the text is null or empty; inline text is not trimmed, unlike
      // values[0].
      if (values[0] == null || (values[0].GetType() == typeof(String) && String.IsNullOrEmpty((string)values[0])))
      {
        if (values.Length > 2 && values[2] != null && values[2].GetType() == typeof(InlineCollection))
        {
          InlineCollection inlines = (InlineCollection)values[2];
          if (inlines.Count > 0)
            strResult = EnhancedTextBlock.GetInlineText(inlines);
        }
      }
      
      // An empty string with no inlines ends up here and is returned as "".
      if (strResult == null)
      {
        if (values.Length > 0 && values[0] != null && values[0].GetType() == typeof(String))
          strResult = ((String)values[0]).Trim();
      }

      if (strResult != null)
      {
        String replaceWithNewlineFor = null;
        if (values.Length > 1 && values[1] != null && values[1].GetType() == typeof(String))
          replaceWithNewlineFor = (string)values[1];
        if (replaceWithNewlineFor != null)
        {
          // Example: "a; b;;c" with delimiter ";" splits into "a", " b", "c" (empty pieces
          // dropped), and these are trimmed and joined as "a", "b", "c" on separate lines; "a; ;b"
          // keeps a blank middle line, because the piece is emptied only after splitting.
          String[] resultString = strResult.Replace(replaceWithNewlineFor, Environment.NewLine).Split(new String[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
          resultString = _trimStringArray(resultString);
          strResult = String.Join(Environment.NewLine, resultString);
        }

        return strResult;
      }

      // Reached when values[0] is not a string and no inline text was found, for example null text
      // with no inlines.
      if (values.Length > 0 && values[0] != null)
        throw new ArgumentException(String.Format("Expected the value for the TextValueTrimConverter converter to be of type System.String; received a value of type {0}.", values[0].GetType().FullName));
      else
        throw new ArgumentException("Expected a value for the TextValueTrimConverter converter of type System.String; received a null value.");
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Returns a new array of trimmed copies; the input array is left unchanged.
    /// </summary>
    private String[] _trimStringArray(String[] array)
    {
      String[] result = new String[array.Length];
      for (Int32 i = 0; i < array.Length; i++)
        result[i] = array[i].Trim();
      return result;
    }
  }
}
