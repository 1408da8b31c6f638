using System.Collections;

namespace Valbeza.Xml;

/// <summary>
/// To work around an issue in xmlSerializer constructor, create a wrapper class derived from IDisposable
///       when using xmlSerializer.
///
/// To avoid the simple exception thrown in the xmlSerializer constructor, save the duplicate variables and
///       remove from certain processes, and when wrapper class executions are done, add the duplicates back
/// </summary>
public class XmlSerializerCreationWrapper : IDisposable
{
    private readonly Hashtable _duplicatedEnvVars = new Hashtable();

    public XmlSerializerCreationWrapper()
    {
        // Case-insensitive keys detect names that differ only in case, which Windows treats as the
        // same variable.
        Hashtable envVars = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry environmentVariable in Environment.GetEnvironmentVariables())
        {
            string name = environmentVariable.Key.ToString();
            string value = environmentVariable.Value.ToString();
            if (envVars.ContainsKey(name))
            {
                _duplicatedEnvVars.Add(name, value);
                // Later duplicates are removed from the process so only one spelling remains while
                // the wrapper is alive.
                Environment.SetEnvironmentVariable(name, null);
            }
            else
            {
                envVars.Add(name, value);
            }
        }
    }

    public void Dispose()
    {
        // Restores each removed duplicate with its saved value; variables changed meanwhile are
        // not otherwise reset.
        foreach (DictionaryEntry duplicatedEnvVar in _duplicatedEnvVars)
        {
            Environment.SetEnvironmentVariable(duplicatedEnvVar.Key.ToString(), duplicatedEnvVar.Value.ToString());
        }
    }
}
