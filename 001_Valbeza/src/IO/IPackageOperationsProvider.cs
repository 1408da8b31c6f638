/*
 * Defines the calls that open, query and edit packages built on System.IO.Packaging. A package is
 * opened for reading by name, or for writing by name or from an open FileStream. Its main, header,
 * footer, container and core-metadata parts are then found or added. The Get and Add methods for
 * each named part come in matching pairs, so a part that is missing on read can be created on
 * write.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;

namespace Valbeza.IO
{
	public interface IPackageOperationsProvider
	{
		Package GetPackageForRead(string packageName);
		Package GetPackageForWrite(string packageName);
		Package GetPackageForWrite(FileStream stream);
		PackagePart GetMainPartFromPackage(Package package);
		PackagePart GetHeaderPartFromPackage(Package package);
		PackagePart GetFooterPartFromPackage(Package package);
		PackagePart GetHeadersContainerPartFromPackage(Package package);
		PackagePart GetFootersContainerPartFromPackage(Package package);
		PackagePart GetCoreMetadataPartFromPackage(Package package);
		/// <summary>
		/// Looks up a part through a relationship owned by the package itself.
		/// </summary>
		PackagePart GetSinglePartByRelationshipType(Package package, string relationshipType);
		/// <summary>
		/// Looks up a part through a relationship owned by another part, which lets callers follow
		/// chains such as main part to header part.
		/// </summary>
		PackagePart GetSinglePartByRelationshipType(PackagePart part, string relationshipType);
		PackagePart AddMainPartToPackage(Package package);
		PackagePart AddHeaderPartToPackage(Package package);
		PackagePart AddFooterPartToPackage(Package package);
		PackagePart AddHeadersContainerPartToPackage(Package package);
		PackagePart AddFootersContainerPartToPackage(Package package);
		PackagePart AddCoreMetadataPartToPackage(Package package);
		PackagePart AddPartToPackage(Package package, string uri, string contentType);
		PackagePart GetSinglePartByContentType(Package package, string contentType);
		/// <summary>
		/// Returns every match by content type, whereas GetSinglePartByContentType returns one part
		/// and CountPartsByContentType returns only the number.
		/// </summary>
		List<PackagePart> GetPartsByContentType(Package package, string contentType);
		int CountPartsByContentType(Package package, string contentType);
		void DeletePartFromPackage(Package package, string URI);
		/// <summary>
		/// Uses the packaging library's CompressionOption, which sets how strongly new parts are
		/// compressed.
		/// </summary>
		CompressionOption CompressionLevel { get; set; }
	}
}
