/*
 * Package paths for the XAML entry part and the directory that holds XAML payloads.
 */
namespace Valbeza.Serialization {
  public static class XamlConstants {
    public const string XamlEntryName = "/Document.xaml";
    public const string XamlPayloadDirectory = "/Xaml";
  }
}
