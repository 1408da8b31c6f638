/*
 * String constants used for text XAML: element names for runs, the namespace that holds the
 * subscript and superscript run types, a run holding one space, and default math font family
 * names.
 */
namespace Valbeza.Serialization {
  public static class TextXamlConstants {
    public const string RunName = "Run";
    public const string SubSuperScriptNamespace = "Valbeza.Controls.Text";
    public const string SubscriptName = "SubscriptRun";
    public const string SuperscriptName = "SuperscriptRun";
    public const string EmptyRun = "<Run> </Run>";
    public const string Whitespace = " ";
    public const string DefaultMathFontFamilyName = "Mathcad UniMath Prime";
    public const string DefaultConverterMathFontFamilyName = "Mathcad UniMath";
    /// <summary>
    /// This ends in '#', the WPF pack font URI form, so a font family name is appended directly
    /// after it.
    /// </summary>
    public const string EmbeddedMathFonts = "Valbeza.Controls.Core;component/Fonts/#";
  }
}
