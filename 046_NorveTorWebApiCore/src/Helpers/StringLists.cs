/*
 * Joins strings into English-style list text, wrapping each item in curly quotes by default and
 * placing the conjunction before the last item.
 */
using System.Collections.Generic;
using System.Linq;

namespace NorveTor.WebApi.Core.Helpers {
  public class StringLists {

    public static string CreateCommaSeparatedList(IEnumerable<string> itemList, bool quoted = true, bool oxfordComma = true, string conjuction = "and") {

      // General cases: X, "X" and "X", "X, "X" & "X", oxfordComma & "X.  Rarer cases: or "X", "X" or "X" & "X", "X, "X" & "X", oxfordComma or "X.

      string _contents = "";
      // The input is enumerated once into an array. An empty input falls through to the loop,
      // which does not run, so the result is an empty string.
      var array = itemList.ToArray();

      if (array.Length == 1) {
        if (quoted) {
          _contents += "“" + array[0] + "”";
        } else {
          _contents += array[0];
        }
      } else if (array.Length == 2) {
        if (quoted) {
          _contents += "“" + array[0] + "” " + conjuction + " “" + array[1] + "”";
        } else {
          _contents += array[0] + " " + conjuction + " " + array[1];
        }
      } else {
        // For three or more items, each item but the last is followed by ", ", except that the
        // next-to-last gets ", and " (or " and " without the Oxford comma); quoted a, b, c gives
        // “a”, “b”, and “c”.
        for (int i = 0; i < array.Length; i++) {
          if (quoted) {
            _contents += "“" + array[i] + "”";
          } else {
            _contents += array[i];
          }

          if (array.Length > 1) {
            if (i == (array.Length - 2)) {
              if (oxfordComma) {
                _contents += ", " + conjuction + " ";
              } else {
                _contents += " " + conjuction + " ";
              }
            } else if (i != (array.Length - 1)) {
              _contents += ", ";
            }
          }
        }
      }

      return _contents;
    }
  }
}
