using System;
using Valbeza.VCard;

// Reads the vendor contact card as a program does and leaves what it read in the domain's data.
internal static class Program
{
    private static void Main()
    {
        var card = VCardFactory.GetInstance();
        AppDomain.CurrentDomain.SetData("card", new[] { card.FormattedName, card.Organization, card.PrimaryPhone, card.PrimaryFax, card.SafeUrl });
    }
}
