/*
 * Generic containers that hold one to five values in public mutable fields item1 to item5, set
 * through the constructor. Only the two-item form also has a parameterless constructor.
 */
using System;

namespace com.game.Public.core
{
    /// <summary>
    /// Fields can be reassigned after construction, and no type here overrides Equals, so two
    /// tuples compare equal only when they are the same instance.
    /// </summary>
    public class Tuple<T1>
    {
        public T1 item1;
        public Tuple(T1 a)
        {
            item1 = a;
        }
    }

    public class Tuple<T1, T2>
    {
        public T1 item1;
        public T2 item2;
        /// <summary>
        /// Leaves item1 and item2 at their defaults, such as null for reference types and 0 for
        /// numbers.
        /// </summary>
        public Tuple()
        {
        }
        public Tuple(T1 a, T2 b)
        {
            item1 = a;
            item2 = b;
        }
    }

    public class Tuple<T1, T2, T3>
    {
        public T1 item1;
        public T2 item2;
        public T3 item3;

        public Tuple(T1 a, T2 b, T3 c)
        {
            item1 = a;
            item2 = b;
            item3 = c;
        }
    }

    public class Tuple<T1, T2, T3, T4>
    {
        public T1 item1;
        public T2 item2;
        public T3 item3;
        public T4 item4;
        public Tuple(T1 a, T2 b, T3 c, T4 d)
        {
            item1 = a;
            item2 = b;
            item3 = c;
            item4 = d;
        }
    }

    public class Tuple<T1, T2, T3, T4, T5>
    {
        public T1 item1;
        public T2 item2;
        public T3 item3;
        public T4 item4;
        public T5 item5;

        public Tuple(T1 a, T2 b, T3 c, T4 d, T5 e)
        {
            item1 = a;
            item2 = b;
            item3 = c;
            item4 = d;
            item5 = e;

        }
    }
}
