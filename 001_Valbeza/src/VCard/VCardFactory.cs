/*
 * Reads the file Misc/contact.vcf under the entry assembly's folder and parses it into a VCard.
 * Each call reads the file again, and a missing file throws.
 */
using System;
using System.IO;
using System.Reflection;
using Valbeza.IO;

namespace Valbeza.VCard
{
    public class VCardFactory
    {
        public static VCard GetInstance()
        {
            VCard vcard = null;

            string vcardFilePath = Path.Combine(FileUtils.GetAssemblyFolder(Assembly.GetEntryAssembly()), "Misc", "contact.vcf");
            // If the combined path parses as a file URI, LocalPath gives its plain local form.
            Uri u = new Uri(vcardFilePath);
            if (u.IsFile)
                vcardFilePath = u.LocalPath;
            using (StreamReader reader = new StreamReader(vcardFilePath))
            {
                vcard = new VCard(reader.ReadToEnd());
            }

            return vcard;
        }
    }
}
