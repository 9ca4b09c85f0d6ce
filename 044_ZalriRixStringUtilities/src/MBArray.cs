/*
 * Copies an array of any rank into a new array of the requested lengths, keeping only elements
 * inside both shapes and leaving the rest at their default value.
 */
using System;

namespace ZalriRix.StringUtilities
{
	public class MBArray
	{
		public static Array ArrayResize(Array array, params int[] lengths)
		{
      if (lengths.Length != array.Rank)
        throw new ArgumentOutOfRangeException("lengths", "the rank of the old and the new need to match");

      int[] delta = new int[lengths.Length];
      bool CanContinue = true;

      for (int n = 0; n < lengths.Length; n++)
      {
        if (lengths[n] < 0)
          throw new ArgumentOutOfRangeException("lengths", "the length of any dimension of the array needs to be positive");

        // Overlap per dimension: resizing 3x5 to 4x2 gives 3x2, so six elements are copied.
        delta[n] = Math.Min(lengths[n], array.GetLength(n));

        // An empty overlap in any dimension means nothing to copy, so the loop is skipped.
        if (delta[n] == 0)
          CanContinue = false;
      }

      Array newArray = Array.CreateInstance(array.GetType().GetElementType(), lengths);

      // transfer the right elements from the old array to the new array
      int[] pos = new int[lengths.Length];
      while (CanContinue)
      {
        newArray.SetValue(array.GetValue(pos), pos);
        pos[0]++;
        // Odometer carry: an index reaching its overlap resets to zero and bumps the next;
        // carrying past the last dimension ends copying.
        for (int i = 0; pos[i] >= delta[i]; i++)
        {
          if (i == lengths.Length - 1)
          {
            CanContinue = false;
            break;
          }
          pos[i] = 0;
          pos[i + 1]++;
        }
      }
      return newArray;
		}
	}
}
