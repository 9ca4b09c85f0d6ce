/*
 * Immutable certification value whose identity is its Number alone: Equals ignores Text and
 * HasNote, so two instances with the same number compare equal even when their text differs.
 */
using System;


namespace NorveTor.WebApi.Core.Domain {
  public class Certification {

    public Certification(short number, string text, bool hasNote) {
      Number = number;
      Text = text;
      HasNote = hasNote;
    }

    //--- Properties
    public short Number { get; }
    public string Text { get; }
    public bool HasNote { get; }

    public override bool Equals(Object obj) {
      if (obj == null) {
        return false;
      }

      // If parameter cannot be cast to Certification return false.
      Certification p = obj as Certification;
      if (p == null) {
        return false;
      }

      // Return true if the fields match:
      return (Number == p.Number);
    }

    /// <summary>
    /// The short Number widened to int is the hash, which stays consistent with Equals comparing
    /// only Number.
    /// </summary>
    public override int GetHashCode() {
      return Number;
    }

    //--- Singleton
    public static readonly Certification Empty = new Certification(0, null, false);
  }
}
