using System;

namespace ZalriRix.StringUtilities
{
    public class MBArray
    {
        /// <summary>
        /// Resizes arrays of all dimensions.
        /// Cannot convert type of array or change number of dimensions.
        /// Increasing or decreasing dimension size preserves elements.
        /// </summary>
        /// <param name="array">
        /// original array.  Note: when elements are converted, they are are reference copy
        /// </param>
        /// <param name="lengths">
        /// array size per dimension.  
        /// Note: length of 'lengths' parameter must match rank of original array
        /// </param>
        /// <returns>new resized array</returns>
        public static Array ArrayResize(Array array, params int[] lengths)
        {
            // check to make sure that rank of source and dest. are the same
            if (lengths.Length != array.Rank)
                throw new ArgumentOutOfRangeException(
                    "lengths", "the rank of the old and the new must match");

            // create a 'state' array that will be used to persist the 
            // minimum of each dimension.  this may seem odd, but it is a
            // necessary precursor to the copying function
            int[] stops = new int[lengths.Length];

            // a boolean that will serve as the master condition for the copy loop
            // it will be set to false once the last dimension's 'state' has been
            // reached, or right away when there is nothing to copy
            bool resume = true;

            // a loop that will check each dimension's requested length
            // the loop sets the 'state' of that dimesion to the length
            // of either the original array or the requested new length
            // ... for example, if a new length is less the original, then
            // ...               the 'state' for that dimension is set to its
            // ...               new smaller size so that the copy loop knows
            // ...               to stop at that size
            for (int j = 0; j < lengths.Length; j++)
            {
                // A length of zero passes this check; only negative lengths are rejected.
                if (lengths[j] < 0)
                    throw new ArgumentOutOfRangeException("lengths",
                        "the length of any diminsion of the array must be positive");

                // Only the region shared by the old and new sizes is copied. For example, 4x2
                // resized to 3x5 gives stops {3,2}, so six elements are copied and the other slots
                // keep their default value.
                stops[j] = Math.Min(lengths[j], array.GetLength(j));
                // If any stop is 0, the overlap is empty. Skipping the loop avoids reading index
                // (0,...,0), which might not exist.
                if (stops[j] == 0)
                    resume = false;
            }
            // the actual copying procedure is the only way I have found this to be
            // agnostic to the number of dimensions in the array
            // it is based on the notion of an odomoter from automotive repair
            // ... the 'state' array is the end number of each position
            // ... the 'resume' bool is what actually gets set to false when
            //      every position in the 'state' array equals the last

            Array destArray = Array.CreateInstance(array.GetType().GetElementType(), lengths);

            int[] current = new int[lengths.Length];
            while (resume)
            {
                // The destination has the source's element type, so SetValue takes each value as
                // read. For reference types, both arrays share the same objects.
                destArray.SetValue(array.GetValue(current),
                    current);
                // the key to this entire function... accounts for the uncertian number
                // of terms in the array by making the count happen at
                // the 'nth' item in the array to correctly accumulate
                current[0]++;    // increment dimension1 index position by 1
                // Odometer carry: a position that reached its stop is reset to 0 and the next
                // dimension advances. With stops {2,3} the order is
                // (0,0),(1,0),(0,1),(1,1)...(1,2), which is six copies.
                for (int j = 0; current[j] >= stops[j]; j++)
                {
                    // When the last dimension overflows, every index inside the overlap has been
                    // copied. The break also keeps current[j + 1] from indexing past the rank.
                    if (j == lengths.Length - 1)
                    {
                        resume = false;
                        break;
                    }
                    current[j] = 0;  // zero-out the lower index
                    current[j + 1]++;// increment the next higher dimension by 1
                }

            }

            return destArray;
        }
    }
}
