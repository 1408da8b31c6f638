/*
 * Makes settings reads and writes that throw ConfigurationErrorsException fall back to in-memory
 * values instead of failing. When a read fails, the property's DefaultSettingValueAttribute string
 * is converted to the property type with a TypeDescriptor converter and cached. When a write
 * fails, the written value is cached. Reads check this cache first, so a fallback hides the stored
 * setting until a later write succeeds or a successful Upgrade, Reset or Reload clears the cache.
 * Save, Upgrade, Reset and Reload each catch ConfigurationErrorsException rather than letting it
 * propagate.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Reflection;

namespace Valbeza;

    /// <summary>
    /// Provide a wrapper for  ApplicationSettingsBase that will return a fall back value if the original setting read/write failed.
    /// </summary>
    public abstract class ApplicationSettingsSafe : ApplicationSettingsBase
    {
        /// <summary>
        /// Static, so one map is shared by every instance and every derived settings class, keyed
        /// only by property name.
        /// </summary>
        private static Dictionary<string, object> FallbackValues { get; } = new Dictionary<string, object>();

        public override object this[string propertyName]
        {
            get
            {
                // A cached fallback wins over the base store, which is read only when the name has
                // no fallback.
                if (!FallbackValues.TryGetValue(propertyName, out var value))
                {
                    try
                    {
                        return base[propertyName];
                    }
                    catch (ConfigurationErrorsException)
                    {
                        // Looks the name up as a public property on the runtime (derived) type. If
                        // there is no property, no attribute, or no string conversion, value keeps
                        // the null left by the failed TryGetValue and nothing is cached, so the
                        // next read tries the store again.
                        var propInfo = GetType().GetProperty(propertyName);
                        if (propInfo is not null)
                        {
                            var attr = propInfo.GetCustomAttribute<DefaultSettingValueAttribute>() as
                                DefaultSettingValueAttribute;
                            var strDefault = attr?.Value;
                            if (strDefault is not null)
                            {
                                var converter = TypeDescriptor.GetConverter(propInfo.PropertyType);
                                if (converter.CanConvertFrom(strDefault.GetType()))
                                {
                                    // For example, an attribute value of "5" on an int property
                                    // converts to the int 5 and is cached for later reads.
                                    FallbackValues[propertyName] = value = converter.ConvertFrom(strDefault);
                                }
                            }
                        }

                        return value;
                    }
                }

                return value;
            }
            set
            {
                try
                {
                    // After a successful store write, any earlier fallback is stale, so it is
                    // removed to let reads reach the store again.
                    base[propertyName] = value;

                    // In case of success make sure this value is not in the cache (false positive).
                    FallbackValues.Remove(propertyName);
                }
                catch (ConfigurationErrorsException)
                {
                    // The failed write is kept only in memory, so reads in this process still see
                    // the new value.
                    FallbackValues[propertyName] = value;
                }
            }
        }

        public override void Save()
        {
            try
            {
                base.Save();
                // A successful save is expected to leave no fallbacks; one left by an earlier
                // failed write trips this assertion.
                DebugTools.DevAssert(FallbackValues.IsNullOrEmpty());
            }
            catch (ConfigurationErrorsException)
            {
            }
        }

        public override void Upgrade()
        {
            try
            {
                base.Upgrade();
                // Clearing only after success lets reads reach the refreshed store; on failure the
                // fallbacks stay in place.
                FallbackValues.Clear();
            }
            catch (ConfigurationErrorsException ex)
            {
                DebugTools.FailAssertion(ex);
            }
        }

        public void Reset()
        {
            try
            {
                base.Reset();
                FallbackValues.Clear();
            }
            catch (ConfigurationErrorsException ex)
            {
                DebugTools.FailAssertion(ex);
            }
        }

        public void Reload()
        {
            try
            {
                base.Reload();
                FallbackValues.Clear();
            }
            catch (ConfigurationErrorsException ex)
            {
                DebugTools.FailAssertion(ex);
            }
        }
    }
