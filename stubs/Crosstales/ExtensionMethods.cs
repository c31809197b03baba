// Stand-in for Crosstales Common's CTShuffle extension (namespace Crosstales.ExtensionMethods; a real Fisher-Yates shuffle).
using System.Collections.Generic;

namespace Crosstales.ExtensionMethods
{
    public static class CTExtensions
    {
        public static void CTShuffle<T>(this IList<T> list, int seed = 0)
        {
            System.Random rng = seed == 0 ? null : new System.Random(seed);
            for (int i = list.Count - 1; i > 0; --i)
            {
                int j = rng == null ? UnityEngine.Random.Range(0, i + 1) : rng.Next(i + 1);
                T tmp = list[i];
                list[i] = list[j];
                list[j] = tmp;
            }
        }
    }
}
