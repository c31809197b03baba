/*
 * Small generic helpers for arrays and sequences.
 */
using System;
using System.Collections.Generic;

public static class CSharpExt {

	public static T[] SetAll<T>(this T[] array, T value) {
		for (int i = 0; i < array.Length; i++) {
			array[i] = value;
		}
		return array;
	}

	public static void CreateAll<T>(this T[,,] list, Func<T> create) {
		for (int x = 0; x < list.GetLength(0); x++) {
			for (int y = 0; y < list.GetLength(1); y++) {
				for (int z = 0; z < list.GetLength(2); z++) {
					list[x,y,z] = create();
				}
			}
		}
	}

	/// <summary>
	/// Throws on an empty sequence. On a tie the earlier element wins, because only a strictly
	/// smaller score replaces it.
	/// </summary>
	public static T MinBy<T,R>(this IEnumerable<T> seq, Func<T,R> fn) {
		var e = seq.GetEnumerator();
		if (!e.MoveNext()) {
			throw new IndexOutOfRangeException();
		}
		R minScore = fn(e.Current);
		T minVal = e.Current;
		while (e.MoveNext()) {
			R score = fn(e.Current);
			if (Comparer<R>.Default.Compare(score, minScore) < 0) {
				minVal = e.Current;
				minScore = score;
			}
		}
		return minVal;
	}

	/// <summary>
	/// Swaps only when lhs is greater, so afterwards lhs &lt;= rhs. It orders the pair rather than
	/// always exchanging it.
	/// </summary>
	public static void Swap<T>(ref T lhs, ref T rhs) {
		if (Comparer<T>.Default.Compare(lhs, rhs) > 0) {
			T tmp = lhs; lhs = rhs; rhs = tmp;
		}
	}

    /// <summary>
    /// Replaces only the first occurrence.
    /// </summary>
    public static bool Replace<T>(this T[] arr, T replace, T with)
    {
        var index = Array.IndexOf(arr, replace);
        if (index != -1)
        {
            arr[index] = with;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shifts later elements left, then shrinks the array by one. For example, [a,b,c] with index 1
    /// becomes [a,c].
    /// </summary>
    public static void RemoveAt<T>(ref T[] arr, int index)
    {
        for (int i = index; i < arr.Length - 1; i++)
        {
            arr[i] = arr[i + 1];
        }
        Array.Resize(ref arr, arr.Length - 1);
    }
}
