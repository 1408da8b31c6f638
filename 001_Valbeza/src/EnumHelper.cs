/*
 * Parses values into enums through their ToString text. A parsed result is kept only if it is a
 * defined member, a flags combination (its name contains a comma), or undefined numbers are
 * allowed. An optional cache keyed by enum type, IgnoreCase and AllowUndefinedNumericValues maps
 * input strings to results and gains entries only on success. The static presets pick whether to
 * assert on failure and whether to use the cache. The flag-splitting, action-calling and
 * error-logging helpers all go through TryParse.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Valbeza;

public static class EnumHelper
{
    /// <summary>
    /// Cache keyed by enum type and the settings that decide a parse; each entry is a
    /// string-to-value map. Not synchronized, so concurrent parsing with the cache can corrupt it.
    /// </summary>
    private static readonly Dictionary<(Type, bool, bool), IDictionary> _cache = new Dictionary<(Type, bool, bool), IDictionary>();
    /// <summary>
    /// Presets are structs, so callers get copies and cannot change the shared values.
    /// </summary>
    public static readonly EnumHelperSettings SettingsWithCacheAndAssert = new EnumHelperSettings()
        { AssertOnParseFailure = true, UseCache = true };

    public static readonly EnumHelperSettings SettingsWithCache = new EnumHelperSettings() { UseCache = true };
    public static readonly EnumHelperSettings EmptySettings = new EnumHelperSettings();
    public static readonly EnumHelperSettings SettingsWithAssert = new EnumHelperSettings() { AssertOnParseFailure = true };

    public struct EnumHelperSettings
    {
        public bool AssertOnParseFailure;
        public bool IgnoreCase;
        public bool UseCache;
        public bool AllowUndefinedNumericValues;
    }

    /// <summary>
    /// This overload asserts on failure and does not use the cache.
    /// </summary>
    public static bool TryParse<TEnum>(object value, out TEnum enumValue) where TEnum : struct
    {
        return TryParse(value, out enumValue, true);
    }

    public static bool TryParse<TEnum>(object value, out TEnum enumValue, bool assert) where TEnum : struct
    {
        return TryParse(value, out enumValue, assert ? SettingsWithAssert : EmptySettings);
    }
    
    /// <summary>
    /// ToString is called on value, so it must not be null.
    /// </summary>
    public static bool TryParse<TEnum>(object value, out TEnum enumValue, EnumHelperSettings settings) where TEnum : struct
    {
        if (!settings.UseCache)
            return TryParseWithoutCache(value.ToString(), out enumValue, settings);

        return TryParseWithCache(value.ToString(), out enumValue, settings);
    }

    /// <summary>
    /// AssertOnParseFailure is left out of the key because only successful parses are stored.
    /// </summary>
    private static bool TryParseWithCache<TEnum>(string valueToParse, out TEnum enumValue, EnumHelperSettings settings) where TEnum : struct
    {
        var enumType = (typeof(TEnum), settings.IgnoreCase, settings.AllowUndefinedNumericValues);
        _cache.TryGetValue(enumType, out var enumDict);
        
        // The cache key is the raw input string, in a map kept apart for each IgnoreCase and
        // AllowUndefinedNumericValues setting, so a hit is one those settings would accept.
        var dictionary = enumDict as Dictionary<string, TEnum>;
        if (dictionary != null &&
            dictionary.TryGetValue(valueToParse, out enumValue))
        {
            return true;
        }

        // Failures are not cached, so the same bad input is parsed, and asserted on, every time.
        if (!TryParseWithoutCache(valueToParse, out enumValue, settings))
            return false;
        
        if (dictionary is null)
        {
            DebugTools.DevAssert(enumDict is null);
            dictionary = new Dictionary<string, TEnum>();
            _cache.Add(enumType, dictionary);
        }

        // Add cannot hit a duplicate here because the lookup above just missed, assuming
        // single-threaded use.
        dictionary.Add(valueToParse, enumValue);
        return true;
    }

    private static bool TryParseWithoutCache<TEnum>(string value, out TEnum enumValue, EnumHelperSettings settings) where TEnum : struct
    {
        // Enum.TryParse accepts any numeric string, such as "42", which IsDefined then rejects
        // unless allowed. For a [Flags] enum with A=1 and B=2, the input "3" becomes A|B, whose
        // ToString "A, B" contains a comma, so it is accepted.
        if (Enum.TryParse(value, settings.IgnoreCase, out enumValue)
            && (settings.AllowUndefinedNumericValues || Enum.IsDefined(typeof(TEnum), enumValue) || enumValue.ToString().Contains(",")))
        {
            return true;
        }
        // Enum.TryParse may already have written a rejected value, so it is reset to default.
        enumValue = default;
        if (settings.AssertOnParseFailure)
            DebugTools.FailAssertion("Unsupported Enum value");
        return false;
    }

    /// <summary>
    /// Splits the input's ToString on the ", " that flag combinations format with, then parses each
    /// name into the output enum. A|B gives ["A", "B"], and any name that fails makes the whole
    /// result null rather than a partial array.
    /// </summary>
    public static TOutputEnum[] TryConvertFlagsToList<TInputEnum, TOutputEnum>(TInputEnum flagsEnumString, EnumHelperSettings enumSettings)
        where TInputEnum : struct
        where TOutputEnum : struct
    {
        var flags = flagsEnumString.ToString()
            .Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);

        var flagsList = new List<TOutputEnum>();
        TOutputEnum flagToAdd;

        foreach (var flag in flags)
        {
            if (!TryParse(flag, out flagToAdd, enumSettings))
                return null;

            flagsList.Add(flagToAdd);
        }

        return flagsList.ToArray();
    }

    public static bool TryCallAction<TEnum>(object param, Action<TEnum> action) where TEnum : struct
    {
        if (TryParse(param, out TEnum theme))
        {
            action(theme);
            return true;
        }

        return false;
    }

    /// <summary>
    /// On failure this logs errMsg without asserting and returns default(TEnum).
    /// </summary>
    public static TEnum TryParseLogError<TEnum>(object value, string errMsg) where TEnum : struct
    {
        if (!TryParse<TEnum>(value, out var retVal, false))
            DebugTools.LogError(errMsg);

        return retVal;
    }
}
