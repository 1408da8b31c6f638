/*
 * Supplies one lazily created ResourceDictionary per TDictionary type and uses debug assertions to
 * check that it defines a resource for every expected key. Instance builds the dictionary on first
 * access and passes it to VerifyResources. VerifyResources collects keys from key owner types,
 * either enum values or the values of public static fields, and looks each one up in the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace Valbeza.Wpf
{
    public class ResourceProvider<TDictionary>
        where TDictionary : ResourceDictionary, new()
    {
        /// <summary>
        /// Static fields of a generic class are separate for each closed type, so each TDictionary
        /// gets its own instance.
        /// </summary>
        private static TDictionary? _dictionary;

        private ResourceProvider()
        {
        }

        static public TDictionary Instance
        {
            get
            {
                if (_dictionary == null)
                {
                    _dictionary = new TDictionary();

                    VerifyResources(_dictionary);
                }

                return _dictionary;
            }
        }

        public static void VerifyResources(ResourceDictionary dictionary, params System.Type[] keysOwnerTypes)
        {
            // When no owner types are given, the dictionary's own class may list them in a public
            // static KeysOwnerTypes field. Without that field, the dictionary type itself is
            // treated as the key owner.
            if (keysOwnerTypes.IsNullOrEmpty())
            {
                var keysOwnerTypesStaticField = dictionary.GetType()
                        .GetField("KeysOwnerTypes", BindingFlags.Public | BindingFlags.Static);

                keysOwnerTypes = (keysOwnerTypesStaticField != null) ?
                        (System.Type[])keysOwnerTypesStaticField.GetValue(null)! :
                        new System.Type[] { dictionary.GetType() };
            }

            foreach (var keyOwnerType in keysOwnerTypes)
            {
                // Maps each key to its name for the error message. Dictionary.Add throws if two
                // fields share a value or a field value is null.
                var keyValues = new Dictionary<object, string>();

                if (keyOwnerType.IsEnum)
                {
                    foreach (var value in Enum.GetValues(keyOwnerType))
                    {
                        keyValues.Add(value, value.ToString()!);
                    }
                }
                else
                {
                    foreach (var fieldInfo in keyOwnerType.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        keyValues.Add(fieldInfo.GetValue(null)!, fieldInfo.Name);
                    }
                }

                DebugTools.DevAssert(keyValues.IsNotEmpty());

                foreach (var keyValue in keyValues)
                {
                    object? resource = null;
                    // Any exception from the lookup is swallowed, so it is reported by the
                    // assertion below like a missing key. For example, a field Accent on type Keys
                    // with no resource gives "No resource found for Keys.Accent".
                    try
                    {
                        resource = dictionary[keyValue.Key];
                    }
                    catch
                    {
                    }

                    DebugTools.DevAssert(resource != null, $"No resource found for {keyOwnerType.Name}.{keyValue.Value}");
                }
            }
        }
    }
}
