/*
 * Constant strings for the xml:space attribute, its preserve value, and true.
 */
namespace Valbeza.Xml;

public class xmlStandardElement
{
    public const string AttSpace = "xml:space";

    public const string AttValPreserve = "preserve";

    public const string AttValTrue = "true";
}
