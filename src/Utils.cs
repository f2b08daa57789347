using System;

namespace GameSupport
{
    /// <summary>
    /// Small collection helpers.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The first non-null element that matches, or the default when none does.
        /// </summary>
        public static T ArrayFind<T>(T[] array, Predicate<T> match)
        {
            if (array == null)
            {
                return default(T);
            }
            foreach (T item in array)
            {
                if (item != null && match(item))
                {
                    return item;
                }
            }
            return default(T);
        }
    }
}
