/*
 * Adds two sequence extensions: one runs an action on each element in order, and the other
 * averages floats in a single pass.
 */
using System;
using System.Collections.Generic;

namespace TORVATRA.Unity.Utils {
  static class Extensions {
    public static void ForEach<TSource>(this  IEnumerable<TSource> enumerable, Action<TSource> action) {
      if (enumerable == null) {
        throw new ArgumentNullException(nameof(enumerable));
      }
      foreach (TSource element in enumerable) {
        action(element);
      }
    }

    public static float FloatAverage(this IEnumerable<float> enumerable) {
      if (enumerable == null) {
        throw new ArgumentNullException(nameof(enumerable));
      }

      float sum = 0;
      int count = 0;
      foreach (var element in enumerable) {
        sum += element;
        count++;
      }
      // This is float division, so {2, 4} gives 6/2 = 3, and an empty sequence gives 0f/0 = NaN
      // instead of throwing.
      return sum / count;
    }
  }
}
