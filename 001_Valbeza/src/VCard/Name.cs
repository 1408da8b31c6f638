/*
 * A plain struct of personal name parts, held in public string fields.
 */
namespace Valbeza.VCard
{
	public struct Name
	{
		public string FamilyName;
		public string GivenName;
		public string AdditionalNames;
		public string HonorificPrefixes;
		public string HonorificSuffixes;
	}
}
