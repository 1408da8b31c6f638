using System.Windows.Input;
using Valbeza.FunctionalitiesLimitation;

namespace Valbeza.Wpf
{
    /// <summary>
    /// For commands with fixed (non-dynamic) functionality keys - a common use case.
    /// </summary>
    public class RoutedUICommandWithFunctionalityKey : RoutedUICommand, IHasFunctionalityKey
    {
        public RoutedUICommandWithFunctionalityKey()
        {
        }
        public RoutedUICommandWithFunctionalityKey(string text, string name, Type ownerType, EnumFunctionalityKey key) :
            base(text, name, ownerType)
        {
            FunctionalityKey = key;
        }

        /// <summary>
        /// The protected setter lets derived commands change the key at run time. The parameterless
        /// constructor leaves it at the enum default.
        /// </summary>
        public EnumFunctionalityKey FunctionalityKey { get; protected set; }
    }
}
