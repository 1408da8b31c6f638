/*
 * Two assembly-level attributes, each keeping the single string passed to its constructor in a
 * public readonly field that readers of the assembly's metadata can query.
 */
using System;

namespace Valbeza
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyBuildIdAttribute : Attribute
    {
        public readonly string BuildId;

        public AssemblyBuildIdAttribute(string buildId)
        {
            BuildId = buildId;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyStreamAttribute : Attribute
    {
        public readonly string Stream;

        public AssemblyStreamAttribute(string stream)
        {
            Stream = stream;
        }
    }
}
