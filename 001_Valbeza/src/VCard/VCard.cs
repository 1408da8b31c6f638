/*
 * Turns the text of one vCard into read-only properties. GetVCardStringLines first unfolds lines
 * that continue with a space or tab, splits the text on CRLF and joins quoted-printable lines that
 * end in a soft break. The constructor then parses each line with VCardContentLine and switches on
 * the property name. Unknown names are skipped. A repeated property overwrites the earlier one,
 * except telephones, which are collected in order. PrimaryPhone, PrimaryFax and SafeUrl derive
 * their values from the stored fields each time they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valbeza.IO;

namespace Valbeza.VCard
{
    public class VCard
    {
        /// <summary>
        /// Only CRLF separates lines, so text that uses bare LF line ends stays one long line.
        /// </summary>
        private static readonly string[] Newline = ["\r\n"];

        public VCard(string vCardString)
        {
            foreach (string vCardLine in GetVCardStringLines(vCardString))
            {
                // A line with no ':' makes the VCardContentLine constructor throw, because IndexOf
                // returns -1 and Substring(0, -1) is out of range.
                VCardContentLine line = new VCardContentLine(vCardLine);
                // The match is case-sensitive, so lower-case property names fall through and are
                // ignored.
                switch (line.Name)
                {
                    case "VERSION":
                        Version = line.Value;
                        continue;

                    case "FN":
                        FormattedName = line.Value;
                        continue;

                    // The N components are taken by position (family, given, additional, prefixes,
                    // suffixes); GetValue returns null for any component the line lacks.
                    case "N":
                        Name = new Name
                               {
                                   FamilyName = line.GetValue(0),
                                   GivenName = line.GetValue(1),
                                   AdditionalNames = line.GetValue(2),
                                   HonorificPrefixes = line.GetValue(3),
                                   HonorificSuffixes = line.GetValue(4)
                               };
                        continue;

                    case "TITLE":
                        Title = line.Value;
                        continue;

                    case "ORG":
                        Organization = line.Value;
                        continue;

                    // The seven ADR components are taken by position, and only the last ADR line
                    // in the card is kept.
                    case "ADR":
                        DeliveryAddress = new Address
                                          {
                                              POBox = line.GetValue(0),
                                              ExtendedAddress = line.GetValue(1),
                                              StreetAddress = line.GetValue(2),
                                              City = line.GetValue(3),
                                              StateOrProvince = line.GetValue(4),
                                              PostalCode = line.GetValue(5),
                                              CountryName = line.GetValue(6)
                                          };
                        continue;

                    case "TEL":
                    case "X-MS-TEL":
                        // A line counts as fax only if FAX is a parameter key, as in
                        // "TEL;WORK;FAX:…". "TEL;TYPE=FAX:…" only has the key TYPE, so it counts
                        // as voice.
                        bool isFax = line.GetParam("FAX") != null;
                        Telephone telephone = new Telephone
                                              {
                                                  IsFax = isFax,
                                                  IsVoice = !isFax,
                                                  Number = line.Value,
                                                  Type = Telephone.Types.Work
                                              };

                        if (TelephoneList == null)
                        {
                            TelephoneList = new Telephone[1];
                            TelephoneList[0] = telephone;
                        }
                        else
                        {
                            // The array grows by one slot per telephone and keeps file order, so
                            // PrimaryPhone and PrimaryFax return the earliest match.
                            Telephone[] newList = new Telephone[TelephoneList.Length + 1];
                            for (int i = 0; i < TelephoneList.Length; i++)
                                newList[i] = TelephoneList[i];
                            newList[TelephoneList.Length] = telephone;

                            TelephoneList = newList;
                        }
                        continue;

                    case "EMAIL":
                        Email = line.Value;
                        continue;

                    case "URL":
                        Url = line.Value;
                        continue;

                    case "LABEL":
                        AddressLabel = line.Value;
                        continue;

                    case "PHOTO":
                        // A value that is not valid Base64 throws FormatException out of the
                        // constructor. Only the text before the first ';' of the value is decoded.
                        Photo = Convert.FromBase64String(line.Value);
                        continue;
                }
            }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version { get; private set; }

        /// <summary>
        /// Gets the name of the formatted.
        /// </summary>
        /// <value>The name of the formatted.</value>
        public string FormattedName { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public Name Name { get; private set; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; private set; }

        /// <summary>
        /// Gets the organization.
        /// </summary>
        /// <value>The organization.</value>
        public string Organization { get; private set; }

        /// <summary>
        /// Gets the delivery address.
        /// </summary>
        /// <value>The delivery address.</value>
        public Address DeliveryAddress { get; private set; }

        /// <summary>
        /// Gets the address label.
        /// </summary>
        /// <value>The address label.</value>
        public string AddressLabel { get; private set; }

        /// <summary>
        /// Gets the telephone list.
        /// </summary>
        /// <value>The telephone list.</value>
        public Telephone[] TelephoneList { get; private set; }

        /// <summary>
        /// Gets the primary phone number.
        /// </summary>
        /// <value>The primary phone number.</value>
        public string PrimaryPhone
        {
            get
            {
                // With no TEL or X-MS-TEL lines the list is null, and the result is null.
                if (TelephoneList != null)
                    foreach (Telephone telephone in TelephoneList)
                    {
                        // IsVoice is set to the opposite of IsFax, so this returns the first
                        // telephone that is not a fax.
                        if (telephone.IsVoice)
                            return telephone.Number;
                    }
                return null;
            }
        }

        /// <summary>
        /// Gets the primary fax number.
        /// </summary>
        /// <value>The primary fax number.</value>
        public string PrimaryFax
        {
            get
            {
                if (TelephoneList != null)
                    foreach (Telephone telephone in TelephoneList)
                    {
                        if (telephone.IsFax)
                            return telephone.Number;
                    }
                return null;
            }
        }

        /// <summary>
        /// Gets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email { get; private set; }

        /// <summary>
        /// Gets the URL.
        /// </summary>
        /// <value>The URL.</value>
        public string Url { get; private set; }

        /// <summary>
        /// Gets a URL that is escaped in HTTP manner.
        /// </summary>
        /// <value>The URL.</value>
        public string SafeUrl
        {
            get
            {

                if (Url == null)
                    return null;

                string url = null;

                try
                {
                    Uri value;
                    if (Url.ToLowerInvariant().IndexOf("://") <= 0)
                        value = new Uri("http://" + Url);
                    else
                        value = new Uri(Url);

                    switch (value.Scheme)
                    {
                        case "http":
                        case "https":
                            url = Uri.EscapeUriString(value.ToString());
                            break;
                    }
                }
                catch (Exception)
                {
                }

                // Null also comes back when Uri fails to parse the value, because the catch block
                // swallows the exception.
                return url;
            }
        }
            /// <summary>
        /// Gets the photo.
        /// </summary>
        /// <value>The photo.</value>
        public byte[] Photo { get; private set; }

        /// <summary>
        /// Returns the logical content lines in order. It works on one array in place, and null
        /// marks the unused tail.
        /// </summary>
        private static IEnumerable<string> GetVCardStringLines(string vCardString)
        {
            // CRLF followed by a space or tab is removed first, which rejoins folded lines before
            // splitting. Blank lines are dropped by RemoveEmptyEntries.
            string[] vCardStringLines = vCardString.Replace("\r\n ", "").Replace("\r\n\t", "").Split(Newline, StringSplitOptions.RemoveEmptyEntries);

            // Workaround the QUOTED-PRINTABLE issue where it adds "=" when string is too long
            for (int i = 0; i < vCardStringLines.Length; i++)
            {
                // Once merges have begun, null marks the vacated tail of the array, so nothing
                // after it needs checking.
                if (vCardStringLines[i] == null)
                    break;

                // Without this merge, DecodePrinatbleQuoted would meet a trailing '=' with no two
                // hex digits after it and throw. Example: "NOTE;ENCODING=QUOTED-PRINTABLE:ab="
                // followed by "cd" becomes one line ending in "abcd".
                if (vCardStringLines[i].Contains("ENCODING=QUOTED-PRINTABLE")
                    && vCardStringLines[i].EndsWith("=")
                    && (i + 1) < vCardStringLines.Length
                    && vCardStringLines[i + 1] != null)
                {
                    vCardStringLines[i] = vCardStringLines[i].Substring(0, vCardStringLines[i].Length - 1) + vCardStringLines[i + 1];

                    // Shifts the following lines up one slot to close the gap left by the merged
                    // line, and empties the last slot, whose line has moved up.
                    for (int j = i + 1; j < vCardStringLines.Length - 1; j++)
                    {
                        vCardStringLines[j] = vCardStringLines[j + 1];
                    }
                    vCardStringLines[vCardStringLines.Length - 1] = null;
                    // Stepping back re-examines the merged line, since it can still end in '=' and
                    // need the next line joined as well.
                    i--;
                }
            }

            // Stops at the first null, trimming the slots emptied by merges.
            return vCardStringLines.TakeWhile(line => line != null);
        }
    }
}
