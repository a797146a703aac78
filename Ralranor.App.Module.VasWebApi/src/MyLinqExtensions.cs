/*
 * Lazily cuts a sequence into consecutive batches of up to batchSize items that share one
 * enumerator, so each batch must be read to its end before the next is taken; 1 to 5 in threes
 * gives [1,2,3] and [4,5].
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi
{
    static class MyLinqExtensions
    {
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int batchSize)
        {
            using (var enumerator = source.GetEnumerator())
                while (enumerator.MoveNext())
                    yield return YieldBatchElements(enumerator, batchSize - 1);
        }


        static IEnumerable<T> YieldBatchElements<T>(IEnumerator<T> source, int batchSize)
        {
            yield return source.Current;
            for (int i = 0; i < batchSize && source.MoveNext(); i++)
                yield return source.Current;
        }
    }
}
