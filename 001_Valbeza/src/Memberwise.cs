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

            // Strings are not value types, so they arrive here and are compared character by
            // character.
            if (left is IEnumerable)
            {
                IEnumerable rightEnumerable = right as IEnumerable;

                if (rightEnumerable == null)
                {
                    return false;
                }

                IEnumerator rightEnum = rightEnumerable.GetEnumerator();
                rightEnum.Reset();
                foreach (object o in (left as IEnumerable))
                {
                    if (!rightEnum.MoveNext())
                    {
                        return false;
                    }

                    if (!Equal(o, rightEnum.Current))
                    {
                        return false;
                    }
                }

                // The right side must also be exhausted, so a longer right sequence is unequal.
                return !rightEnum.MoveNext();
            }

            // Properties are compared before fields; once a property differs, the fields are not
            // read.
            return type.GetProperties(BindingFlags.Instance |
                                      BindingFlags.Public |
                                      BindingFlags.NonPublic |
                                      BindingFlags.GetProperty)
                       .All(info => Equal(info.GetValue(left, null),
                                          info.GetValue(right, null))) &&
                   type.GetFields(BindingFlags.Instance |
                                  BindingFlags.Public |
                                  BindingFlags.NonPublic |
                                  BindingFlags.GetField)
                       .All(info => Equal(info.GetValue(left),
                                          info.GetValue(right)));
        }
    }
}
