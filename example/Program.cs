using System;
using SelneRix;
using Valbeza.License;

// A host's part and no more: ask the SelneRix provider for a licence from the file or the
// port@host server named on the command line, and print what comes back.
internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: mono LicenseExample.exe <licence file | port@host>");
            return 2;
        }

        var source = new LicenseSource();
        var at = args[0].IndexOf('@');
        if (at > 0 && uint.TryParse(args[0].Substring(0, at), out var port))
        {
            source.Port = port;
            source.Host = args[0].Substring(at + 1);
        }
        else
        {
            source.FilePath = args[0];
        }

        var provider = new LicenseImpl();
        provider.DisplayLicenseMessage += message =>
            Console.WriteLine($"licence message: {message.MessageName} {message.Message} (valid: {message.LicenseIsValid?.ToString() ?? "unknown"})");

        var granted = provider.HasLicense(source);
        Console.WriteLine(granted ? $"licence granted from {source}" : $"licence refused from {source}");
        provider.ReleaseLicense();
        return granted ? 0 : 1;
    }
}
