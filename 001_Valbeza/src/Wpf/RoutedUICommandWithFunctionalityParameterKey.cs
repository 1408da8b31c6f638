using Valbeza.FunctionalitiesLimitation;

namespace Valbeza.Wpf
{
    /// <summary>
    /// Assumes the only parameter for the command should be the functionality key.
    /// Use when needed an overloaded command with different "command action" method signatures.
    /// </summary>
    public class RoutedUICommandWithFunctionalityParameterKey : RoutedUICommandWithFunctionalityKey,
                                                                IHasFunctionalityKeyAccordingToParameter
    {
        protected Dictionary<object, EnumFunctionalityKey> PrimaryParameterToFunctionalityKeyDictionary { get; private set; }

        public RoutedUICommandWithFunctionalityParameterKey() : base()
        {
            PrimaryParameterToFunctionalityKeyDictionary = new Dictionary<object, EnumFunctionalityKey>();
        }
        public RoutedUICommandWithFunctionalityParameterKey(
            string text,
            string name,
            Type ownerType,
            Dictionary<object, EnumFunctionalityKey> parametersToFunctionalityDictionary)
            : base(text, name, ownerType, EnumFunctionalityKey.GlobalCategory)
        {
            // The caller's dictionary is stored without copying, so keys added later through this
            // command also appear in the caller's dictionary.
            PrimaryParameterToFunctionalityKeyDictionary = parametersToFunctionalityDictionary;
        }
        public RoutedUICommandWithFunctionalityParameterKey(
            string text,
            string name,
            Type ownerType,
            IEqualityComparer<object> comparer = null)
                : base(text, name, ownerType, EnumFunctionalityKey.GlobalCategory)
        {
            // Without a comparer, parameters match by their own Equals and GetHashCode. Pass a
            // comparer when parameters need a different notion of equality.
            PrimaryParameterToFunctionalityKeyDictionary = comparer == null ? 
                                                            new Dictionary<object, EnumFunctionalityKey>() : 
                                                            new Dictionary<object, EnumFunctionalityKey>(comparer);
        }

        /// <summary>
        /// Sets the current command <see cref="FunctionalityKey"/> according to the given <paramref name="parameter"/>. 
        /// </summary>
        public void SetFunctionalityKeyAccordingParameter(object parameter)
        {
            // This changes the command instance itself, so FunctionalityKey reflects only the last
            // parameter passed here.
            FunctionalityKey = GetFunctionalityKeyAccordingParameter(parameter);
        }

        /// <summary>
        /// List of all data dictionaries - override to add more dictionaries if needed.
        /// </summary>
        public virtual IEnumerable<Dictionary<object, EnumFunctionalityKey>> ParameterToFunctionalityKeyDictionaryList
        {
            get
            {
                // Overrides should keep yielding the primary dictionary, because new entries are
                // always added to it.
                yield return PrimaryParameterToFunctionalityKeyDictionary;
            }
        }

        /// <inheritdoc cref="IHasFunctionalityKeyAccordingToParameter.ContainsParameter(object)"/>
        public bool ContainsParameter(object parameter)
        {
            return ParameterToFunctionalityKeyDictionaryList.Any(dict => dict.ContainsKey(parameter));
        }

        /// <inheritdoc cref="IHasFunctionalityKeyAccordingToParameter.AddFunctionalityKeyAccordingParameter"/>
        public void AddFunctionalityKeyAccordingParameter(object parameter, EnumFunctionalityKey functionalityKey)
        {
            // A parameter already present in any listed dictionary is ignored, so the first key
            // registered for a parameter wins.
            if (!ContainsParameter(parameter))
            {
                PrimaryParameterToFunctionalityKeyDictionary.Add(parameter, functionalityKey);
            }
        }

        /// <inheritdoc cref="IHasFunctionalityKeyAccordingToParameter.GetFunctionalityKeyAccordingParameter(object,bool)"/>
        public EnumFunctionalityKey GetFunctionalityKeyAccordingParameter(object parameter, bool failAssertionIfNotFound = true)
        {
            EnumFunctionalityKey funcKey = EnumFunctionalityKey.GlobalCategory;

            // Any stops at the first dictionary holding the parameter, so earlier dictionaries
            // take precedence over later ones. A null parameter, as key bindings pass, is in none.
            if (parameter == null || !ParameterToFunctionalityKeyDictionaryList.Any(dict => dict.TryGetValue(parameter, out funcKey)))
            {
                // A failed TryGetValue writes the enum default into funcKey, so GlobalCategory is
                // restored before returning.
                funcKey = EnumFunctionalityKey.GlobalCategory;
                if (failAssertionIfNotFound)
                {
                    DebugTools.FailAssertion("Parameter \"{0}\" not found in the functionality key dictionary of \"{1}\" command.",
                        parameter,
                        Name);
                }
            }
            return funcKey;
        }
    }
}
