/*
 * Reads opt-in flags from process environment variables, counting a variable as enabled only when
 * its value is "true" in any letter case. Each answer is kept per variable name in a static cache,
 * which callers can clear or force to true.
 */
using System;
using System.Collections.Generic;

namespace Valbeza
{
    public static class DevelopmentEnvironmentState
    {
        public const string EnableRtEnvValue = "true";

        /// <summary>
        ///  Felines RT opt-in environment variables
        /// </summary>
        public static List<string> FelinesRtEnvs { get; set; }

        /// <summary>
        /// Each entry is filled by the first CheckRtEnvStateCached call for that name and stays
        /// until ClearRtStateCache, so later changes to the variable are not seen. EnableRtInCache
        /// can set an entry to true without reading the variable.
        /// </summary>
        private static readonly Dictionary<string, bool> RtStateCache = new Dictionary<string, bool>();

        /// <summary>
        /// A helper table to record RT clients installed and enabled.
        /// </summary>
        public static readonly Dictionary<string, Func<bool>> RtNameToWrapperFuncMap = new Dictionary<string, Func<bool>>();

        public static bool CheckRtEnvState(string env)
        {
            // Any exception from reading the variable is swallowed, and the method falls through
            // to return false.
            try
            {
                string envValue = Environment.GetEnvironmentVariable(env, EnvironmentVariableTarget.Process);
                // The match ignores case, so "TRUE" gives true, while "1", "yes" or an unset
                // variable give false.
                return !string.IsNullOrEmpty(envValue) && envValue.Equals(EnableRtEnvValue, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
            }

            return false;

        }

        public static bool CheckRtEnvStateCached(string env)
        {
            if (!RtStateCache.ContainsKey(env))
            {
                RtStateCache[env] = CheckRtEnvState(env);
            }

            return RtStateCache[env];

        }

        public static void ClearRtStateCache()
        {
            RtStateCache.Clear();
        }

        public static void EnableRtInCache(string env)
        {
            // This overwrites any cached false, so CheckRtEnvStateCached then returns true
            // whatever the variable holds.
            RtStateCache[env] = true;
        }

    }
}
