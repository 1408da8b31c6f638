/*
 * A plain struct of postal address parts, each held in a public string field.
 */
namespace Valbeza.VCard
{
	public struct Address
	{
		public string POBox;
		public string ExtendedAddress;
		public string StreetAddress;
		public string City;
		public string StateOrProvince;
		public string PostalCode;
		public string CountryName;
	}
}
