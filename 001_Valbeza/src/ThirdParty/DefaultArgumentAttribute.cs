/*
 * Declares an attribute for fields that passes its argument type straight to ArgumentAttribute.
 */
using System;

namespace Valbeza.ThirdParty
{
    [AttributeUsage(AttributeTargets.Field)]
    public class DefaultArgumentAttribute : ArgumentAttribute
    {
        public DefaultArgumentAttribute(ArgumentType type)
            : base(type)
        {
        }
    }
}
