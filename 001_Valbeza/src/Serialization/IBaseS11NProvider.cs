/*
 * Members shared by the writing provider IS11NProvider and the reading provider IDeS11NProvider:
 * package part, helper, namespace manager, XML document and override flag.
 */
using System.IO.Packaging;
using System.Xml;

namespace Valbeza.Serialization {
  public interface IBaseS11NProvider
  {
      PackagePart PackagePart { get; }
      ISerializationHelper Helper { get; }
      XmlNamespaceManager NameSpaceManager { get; }
      XmlDocument XmlContentDocument { get; }
      bool UseOverrides { get; }
  }
}
