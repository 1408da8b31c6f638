/*
 * Turns a nullable into a Try-style call: the value (or default) goes out and HasValue is
 * returned.
 */
namespace Valbeza
{
    public static class NullableExtensions
    {
        public static bool GetValueOrDefault<T>(this T? t, out T result) where T : struct
        {
            result = t.GetValueOrDefault();
            return t.HasValue;
        }
    }
}
