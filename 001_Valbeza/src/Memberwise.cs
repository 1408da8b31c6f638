using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Valbeza
{
    /// <summary>
    /// Structural equality by reflection. Both sides must have the same runtime type. Then the
    /// values are compared with Equals, matched element by element as sequences, or matched on
    /// every instance property and field, recursively.
    /// </summary>
    public static class Memberwise
    {
        public static bool Equal(object left, object right)
        {
            return Equal(left, right, new List<Tuple<object, object>>());
        }

        /// <summary>
        /// <paramref name="compared"/> holds the pairs already met, so a back-reference to a pair
        /// still being compared counts as equal there and the outer comparison decides.
        /// </summary>
        private static bool Equal(object left, object right, List<Tuple<object, object>> compared)
        {
            // Reference check first; it also makes two nulls equal.
            if (left == right)
            {
                return true;
            }

            if (left == null || right == null)
            {
                return false;
            }

            Type type = left.GetType();
            if (type != right.GetType())
            {
                return false;
            }

            // Structs use their own Equals, so their members are not visited here.
            if (left is ValueType)
            {
                return left.Equals(right);
            }

            if (compared.Any(pair => ReferenceEquals(pair.Item1, left) && ReferenceEquals(pair.Item2, right)))
            {
                return true;
            }
            compared.Add(Tuple.Create(left, right));

            // Strings are not value types, so they arrive here and are compared character by
            // character.
            if (left is IEnumerable)
            {
                IEnumerable rightEnumerable = right as IEnumerable;

                if (rightEnumerable == null)
                {
                    return false;
                }

                // A new enumerator starts at the beginning; iterators do not support Reset.
                IEnumerator rightEnum = rightEnumerable.GetEnumerator();
                foreach (object o in (left as IEnumerable))
                {
                    if (!rightEnum.MoveNext())
                    {
                        return false;
                    }

                    if (!Equal(o, rightEnum.Current, compared))
                    {
                        return false;
                    }
                }

                // The right side must also be exhausted, so a longer right sequence is unequal.
                return !rightEnum.MoveNext();
            }

            // Properties are compared before fields; once a property differs, the fields are not
            // read. Indexers take arguments and are skipped.
            return type.GetProperties(BindingFlags.Instance |
                                      BindingFlags.Public |
                                      BindingFlags.NonPublic |
                                      BindingFlags.GetProperty)
                       .Where(info => info.GetIndexParameters().Length == 0)
                       .All(info => Equal(info.GetValue(left, null),
                                          info.GetValue(right, null), compared)) &&
                   type.GetFields(BindingFlags.Instance |
                                  BindingFlags.Public |
                                  BindingFlags.NonPublic |
                                  BindingFlags.GetField)
                       .All(info => Equal(info.GetValue(left),
                                          info.GetValue(right), compared));
        }
    }
}
