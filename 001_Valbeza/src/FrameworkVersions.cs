/*
 * Holds string constants naming .NET Framework versions; the last two append the unexpected marker
 * to their version text.
 */
namespace Valbeza
{
    public static class FrameworkVersions
    {
        public const string unexpected = "(unexpected)";

        public const string unknown = "unknown";

        public const string v4 = "4.0";

        public const string v4_5 = "4.5";

        public const string v4_5_1 = "4.5.1";

        public const string v4_5_2 = "4.5.2" + unexpected;

        public const string v4_xUnexpected = "4.x" + unexpected;
    }
}
