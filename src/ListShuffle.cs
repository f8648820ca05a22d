using System;
using System.Collections.Generic;

namespace Shuffle
{
    public static class ListShuffle
    {
        private static Random _rand = new Random();                                                             // One Random for every call, so quick calls don't repeat an order

        /// <summary>
        /// Puts the items of list into a random order in place (Fisher-Yates).
        /// </summary>
        public static void Shuffle<T>(IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = _rand.Next(i + 1);                                                                      // Pick from the part not yet placed, this index included
                T temp = list[i];
                list[i] = list[j];
                list[j] = temp;
            }
        }
    }
}
