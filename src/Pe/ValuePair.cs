/*
 * Generic pair of value-type items with member-wise equality and a "First x Second" text form.
 */
using System;

namespace Pe
{
    public struct ValuePair<T> where T : struct
    {
        public T First;

        public T Second;

        public ValuePair(T first, T second)
        {
            First = first;
            Second = second;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ValuePair<T>))
            {
                return false;
            }
            ValuePair<T> pair = (ValuePair<T>)obj;
            return First.Equals(pair.First) && Second.Equals(pair.Second);
        }

        public override int GetHashCode()
        {
            // XOR makes (a, b) and (b, a) hash alike, and any pair with equal members hashes to 0.
            return First.GetHashCode() ^ Second.GetHashCode();
        }

        public override string ToString()
        {
            return $"{First} x {Second}";
        }
    }
}
