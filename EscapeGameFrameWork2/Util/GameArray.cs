/*
 * Extension method that maps an array to a new array of the same length, one element at a time.
 */
using System;

namespace EscapeGameFrameWork2.Util
{
    internal static class GameArray
    {
        internal static TOut[] ConvertAll<TIn, TOut>(this TIn[] thisArray, Func<TIn, TOut> converter)
        {
            // Both arguments are checked before any work, so a null throws ArgumentNullException
            // before the converter is ever called.
            if (thisArray == null)
            {
                throw new ArgumentNullException(nameof(thisArray));
            }
            if (converter == null)
            {
                throw new ArgumentNullException(nameof(converter));
            }

            TOut[] outArray = new TOut[thisArray.Length];

            for (int i = 0; i < thisArray.Length; i++)
            {
                // Index i of the result holds the converter applied to index i of the input, so
                // element order is kept.
                outArray[i] = converter(thisArray[i]);
            }

            return outArray;
        }
    }
}
