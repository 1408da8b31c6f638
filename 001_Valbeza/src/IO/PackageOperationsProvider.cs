/*
 * Reads and writes worksheet files as System.IO.Packaging packages. Callers use the single
 * Instance to open a package, find the worksheet, header, footer and container parts at fixed URIs
 * or through package relationships, and create parts, with compression chosen from the part's
 * content type and CompressionLevel. The Add methods for worksheet-type and core metadata parts
 * also create a package-level relationship, while AddPartToPackage creates a bare part. The static
 * helpers write image parts and link a part to a source part by relationship id, reusing an id the
 * caller supplies instead of writing the part again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows.Media.Imaging;
using JetBrains.Annotations;
using Valbeza.Wpf;

namespace Valbeza.IO
{
  public class PackageOperationsProvider : IPackageOperationsProvider
  {
    /// <summary>
    /// Compression given to parts whose content type IsTypeToCompress accepts; all other parts are
    /// NotCompressed. Until set it holds the enum default, Normal, and because it lives on the
    /// shared Instance a value set once applies to every later part created through it.
    /// </summary>
    public CompressionOption CompressionLevel { get; set; }

    private const string MainPartContentType =
      @"application/vnd.openxmlformats-officedocument.mathprocessingml.mathcad.main+xml";

    private const string CoreMetadataContentType =
      @"application/vnd.openxmlformats-package.core-properties+xml";

    private const string MainPartRelashinshipType =
      @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";

    private const string CoreMetadataRelashinshipType =
      @"http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";

  private const string PackageMediaPath = @"/mathcad/media/";

    /// <summary>
    /// {0} is the unique image name and {1} the extension, e.g. name img3 and extension png give
    /// /mathcad/media/img3.png.
    /// </summary>
    private const string ImagePathFormat = "/mathcad/media/{0}.{1}";

    public const string IncludeRelationshipUri =
      @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/include";

    public const string ImageRelationshipUri =
      @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";

    public const string ExcelRelationshipUri =
      @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/excel";

    public const string OleRelationshipUri =
      @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject";

    public const string ChartRelationshipUri =
      @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";

    public const string FlowDocumentRelationshipUri =
      @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/flowDocument";

    public const string ProtectedRegionRelationshipUri =
      @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/ProtectedData";

    public const string OleMimeType =
      @"application/vnd.openxmlformats-officedocument.oleObject";

    public const string ProtectedMimeType =
      @"application/octet-stream";

    public const string IntegrationType =
      @"application/vnd.openxmlformats-officedocument.mathprocessingml.mathcad.integration+xml";

    public const string ApplicationPropertiesType =
      @"application/mathcad.extended-properties+xml";

    public const string CalculationType =
      @"application/vnd.openxmlformats-officedocument.mathprocessingml.mathcad.settings.calculation+xml";

    public const string PresentationType =
        @"application/vnd.openxmlformats-officedocument.mathprocessingml.mathcad.settings.presentation+xml";

    public const string ResultType =
        @"application/vnd.openxmlformats-officedocument.mathprocessingml.mathcad.result+xml";

    /// <summary>
    /// Content types compressed at CompressionLevel, besides any type starting with image/.
    /// Matching is exact and case-sensitive, so a type differing only in case is stored
    /// uncompressed.
    /// </summary>
    private readonly string[] _compressedTypes = new[]{OleMimeType, 
      IntegrationType, 
      ApplicationPropertiesType, 
      CalculationType, 
      PresentationType, 
      ResultType, 
      MainPartContentType, 
      CoreMetadataContentType,
      ProtectedMimeType};

    private const string ImageTypePrefix = "image/";

    private static readonly Uri _worksheet = new Uri("/mathcad/worksheet.xml", UriKind.Relative);
    private static readonly Uri _header = new Uri("/mathcad/header.xml", UriKind.Relative);
    private static readonly Uri _footer = new Uri("/mathcad/footer.xml", UriKind.Relative);
    private static readonly Uri _headersContainer = new Uri("/mathcad/headers.xml", UriKind.Relative);
    private static readonly Uri _footersContainer = new Uri("/mathcad/footers.xml", UriKind.Relative);

    /// <summary>
    /// The private constructor makes this the way to get a provider; as a public non-readonly field
    /// it can be reassigned, which also changes the provider CreateNewImagePart uses.
    /// </summary>
    public static IPackageOperationsProvider Instance = new PackageOperationsProvider();

    private PackageOperationsProvider() { }

    public Package GetPackageForWrite(string packageName)
    {
      // FileMode.Create overwrites an existing file, so earlier contents of the package are lost.
      return Package.Open(packageName, FileMode.Create);
    }

    public Package GetPackageForWrite(FileStream stream)
    {
      return Package.Open(stream, FileMode.Create);
    }

    public Package GetPackageForRead(string packageName)
    {
      // Read access with FileShare.Read allows other readers at the same time, but the open fails
      // while another handle has the file open for writing.
      return Package.Open(packageName, FileMode.Open, FileAccess.Read, FileShare.Read);
    }

    public PackagePart GetMainPartFromPackage(Package package)
    {
      // Unlike the header and footer getters this calls GetPart directly, so a package without the
      // worksheet part throws here instead of returning null.
      return package.GetPart(_worksheet);
    }

    public PackagePart GetHeaderPartFromPackage(Package package)
    {
      return GetPartIfExists(package, _header);
    }

    public PackagePart GetFooterPartFromPackage(Package package)
    {
      return GetPartIfExists(package, _footer);
    }

    public PackagePart GetHeadersContainerPartFromPackage(Package package)
    {
      return GetPartIfExists(package, _headersContainer);
    }

    public PackagePart GetFootersContainerPartFromPackage(Package package)
    {
      return GetPartIfExists(package, _footersContainer);
    }

    /// <summary>
    /// Returns null both when the part is absent and when the lookup throws; the exception is only
    /// reported through DevAssert, so callers must handle null.
    /// </summary>
    private static PackagePart GetPartIfExists(Package package, Uri partName)
    {
      try
      {
        if (package.PartExists(partName))
        {
          return package.GetPart(partName);
        }
      }
      catch (Exception ex)
      {
        DebugTools.DevAssert(false, ex.Message);
      }
      return null;
    }

    public PackagePart GetCoreMetadataPartFromPackage(Package package)
    {
      // Found through the package relationship rather than a fixed URI; throws if the relationship
      // or its target part is missing.
      return GetSinglePartByRelationshipType(package, CoreMetadataRelashinshipType);
    }

    /// <summary>
    /// Gets part referenced by relationship with the <paramref name="relationshipType"/> from package <paramref name="sourcePart"/>
    /// </summary>
    /// <param name="sourcePart">The part to inspect</param>
    /// <param name="relationshipType">Relationship type to search for in part <paramref name="sourcePart"/></param>
    /// <returns>Referenced part</returns>
    public PackagePart GetSinglePartByRelationshipType(PackagePart sourcePart, string relationshipType)
    {
      PackageRelationshipCollection packageRelationshipCollection = sourcePart.GetRelationshipsByType(relationshipType);
      // Only the first relationship of the type counts; any further ones are ignored.
      Uri targetUri = GetUriForFirstRelashionshipInCollection(packageRelationshipCollection);

      if (targetUri == null)
      {
        throw new Exception(string.Format("Part doesn't contain relationship of type {0}", relationshipType));
      }
      if (!sourcePart.Package.PartExists(targetUri))
      {
        throw new Exception(string.Format("Part doesn't contain part by URI {0}", targetUri.OriginalString));
      }

      return sourcePart.Package.GetPart(targetUri);
    }

    private static Uri GetUriForFirstRelashionshipInCollection(IEnumerable<PackageRelationship> relshipCollection)
    {
      // With no matching relationship MoveNext finds nothing, and the null-conditional turns the
      // null Current into a null URI, which the callers report as a missing relationship.
      var relEnumerator = relshipCollection.GetEnumerator();
      relEnumerator.MoveNext();
      return relEnumerator.Current?.TargetUri;
    }

    public PackagePart GetSinglePartByRelationshipType(Package package, string relationshipType)
    {
      PackageRelationshipCollection packageRelationshipCollection = package.GetRelationshipsByType(relationshipType);
      Uri targetUri = GetUriForFirstRelashionshipInCollection(packageRelationshipCollection);

      if (targetUri == null)
      {
        throw new Exception(string.Format("Package doesn't contain relationship of type {0}", relationshipType));
      }
      if (!package.PartExists(targetUri))
      {
        throw new Exception(string.Format("Package doesn't contain part by URI {0}", targetUri.OriginalString));
      }

      return package.GetPart(targetUri);
    }

    public PackagePart GetSinglePartByContentType(Package package, string contentType)
    {
      // Returns the first part in package order whose content type is exactly equal, or null when
      // none matches.
      return package.GetParts().FirstOrDefault(part => part.ContentType == contentType);
    }

    public List<PackagePart> GetPartsByContentType(Package package, string contentType)
    {
      return package.GetParts().Where(part => part.ContentType == contentType).ToList();
    }

    public int CountPartsByContentType(Package package, string contentType)
    {
      return package.GetParts().Count(part => part.ContentType == contentType);
    }

    /// <summary>
    /// Creates the part and a package-level relationship to it; adding a URI that already exists
    /// makes CreatePart throw.
    /// </summary>
    private PackagePart AddWorksheetPartToPackage(Package package, Uri uri)
    {
      PackagePart part = CreatePackagePart(package, uri, MainPartContentType);
      package.CreateRelationship(uri, TargetMode.Internal, MainPartRelashinshipType);

      return part;
    }

    private PackagePart CreatePackagePart(Package package, Uri uri, string contentType)
    {
      return package.CreatePart(uri, contentType, 
        IsTypeToCompress(contentType) ? 
          CompressionLevel : 
          CompressionOption.NotCompressed);
    }

    public PackagePart AddMainPartToPackage(Package package)
    {
      return AddWorksheetPartToPackage(package, _worksheet);
    }

    public PackagePart AddHeaderPartToPackage(Package package)
    {
      // Header, footer and both container parts reuse the worksheet content type and relationship
      // type; only their fixed URI tells them apart, which is why the getters look them up by URI.
      return AddWorksheetPartToPackage(package, _header);
    }

    public PackagePart AddFooterPartToPackage(Package package)
    {
      return AddWorksheetPartToPackage(package, _footer);
    }

    public PackagePart AddHeadersContainerPartToPackage(Package package)
    {
      return AddWorksheetPartToPackage(package, _headersContainer);
    }

    public PackagePart AddFootersContainerPartToPackage(Package package)
    {
      return AddWorksheetPartToPackage(package, _footersContainer);
    }

    public PackagePart AddCoreMetadataPartToPackage(Package package)
    {
      Uri uri = new Uri(@"/docProps/core.xml", UriKind.Relative);

      PackagePart part = CreatePackagePart(package, uri, CoreMetadataContentType);

      package.CreateRelationship(uri, TargetMode.Internal, CoreMetadataRelashinshipType);

      return part;
    }

    public PackagePart AddPartToPackage(Package package, string uriString, string contentType)
    {
      // uriString must be a relative part name such as /mathcad/media/a.png; no relationship is
      // created, so the caller has to link the part itself, e.g. through PackPartAndGetId.
      Uri uri = new Uri(uriString, UriKind.Relative);
      PackagePart part = CreatePackagePart(package, uri, contentType);

      return part;
    }

    public void DeletePartFromPackage(Package package, string uriString)
    {
      // Only the part is removed; relationships in other parts or the package that target it stay
      // in place.
      Uri uri = new Uri(uriString, UriKind.Relative);
      package.DeletePart(uri);
    }

    #region utils

    public static FileStream OpenFileStreamForReadWithFullShare(string path)
    {
      // FileShare.ReadWrite lets the open succeed even when another handle already has the file
      // open for writing.
      return File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
    }

    public static PackagePart CreateNewImagePart(
      [NotNull] PackagePart referencingPackagePart, 
      [NotNull] BitmapSource image,
      [NotNull] string imageExtension,
      [CanBeNull] byte[] originalStreamHash,
      [NotNull] string uniqueImageName,
      [NotNull] Uri imageSourceUri)
    {
      // e.g. extension png gives MIME type image/png, whose image/ prefix also makes the part
      // compressed.
      string imageMimeType = ImageTypePrefix + imageExtension;
      string newImagePath = string.Format(ImagePathFormat, uniqueImageName, imageExtension);

      // Goes through Instance because the method is static; a uniqueImageName already in the
      // package makes part creation throw.
      PackagePart newImagePart = Instance.AddPartToPackage(referencingPackagePart.Package, newImagePath, imageMimeType);

      //  writing to a stream closes the stream; since for now we don't need this chance to write more to the file, open and close on each write
      Action<Stream> saveImageTo = targetStream =>
      {
        ImageUtils.CopyImageToStream(imageExtension, imageSourceUri, targetStream, image, originalStreamHash);
      };

      // FileMode.Create gives an empty stream for the new part, and the using block closes it
      // after the single write.
      using (Stream imageStream = newImagePart.GetStream(FileMode.Create))
      {
        saveImageTo(imageStream);
      }

      return newImagePart;
    }

    /// <summary>
    /// Returns the id by which sourcePackagePart references the target part. When
    /// getExistingPartRelationshipId gives no id, writeNewPartToPackage writes the part, the source
    /// part gets a new relationship with a generated id, and that id and part are passed to
    /// cacheRelationshipIdForNewPart.
    /// </summary>
    public static string PackPartAndGetId(
      PackagePart sourcePackagePart, 
      Func<Pair<string, Uri>> getExistingPartRelationshipId,
      Action<string, PackagePart> cacheRelationshipIdForNewPart, 
      Func<PackagePart> writeNewPartToPackage, 
      string partRelationshipUri)
    {
      // First is the cached id (null or empty means none), Second the URI of its part, used only
      // when the relationship has to be recreated.
      Pair<string, Uri> existingPartRelationshipIdAndUri = getExistingPartRelationshipId();
      string referencingId = existingPartRelationshipIdAndUri.First;

      if (string.IsNullOrEmpty(referencingId))
      {
        PackagePart newPart = writeNewPartToPackage();

        // The relationship belongs to the source part, not the package, so its id is only
        // meaningful for that part.
        referencingId = sourcePackagePart.CreateRelationship(newPart.Uri, TargetMode.Internal, partRelationshipUri).Id;

        cacheRelationshipIdForNewPart(referencingId, newPart);
      }
      else
      {
        // A cached id missing on this source part is recreated with the same id and the given
        // relationship type.
        if (!sourcePackagePart.RelationshipExists(referencingId))
        {
          sourcePackagePart.CreateRelationship(existingPartRelationshipIdAndUri.Second, TargetMode.Internal, partRelationshipUri,
            referencingId);
        }
      }

      return referencingId;
    }

    [CanBeNull]
    public static Stream GetSourceStream(PackagePart packagePart, string itemIdRef)
    {
      // A null itemIdRef gives null; an id with no relationship on this part makes GetRelationship
      // throw. The caller owns the returned read-only stream and must dispose it.
      return itemIdRef != null 
        ? packagePart.Package.GetPart(packagePart.GetRelationship(itemIdRef).TargetUri).GetStream(FileMode.Open, FileAccess.Read) 
        : null;
    }

    #endregion

    private bool IsTypeToCompress(string contentType)
    {
      // e.g. image/jpeg matches by prefix and application/octet-stream by the list; a null
      // contentType is not in the list and then throws at StartsWith.
      return _compressedTypes.Contains(contentType) || contentType.StartsWith(ImageTypePrefix);
    }
  }
}
