/*
 * Gathers, in one static class, the literal strings for element names, attribute names and fixed
 * attribute values, so other code refers to them by member name instead of repeating literals. The
 * members are grouped loosely by topic: worksheet settings, regions, result formatting, number
 * bases, plots, text styling, math formatting and image names. All but the last nine members are
 * const, so their values are copied into each calling assembly at compile time, and changing one
 * means rebuilding every user of it. Several members hold the same string under different names,
 * so a value read back cannot always be mapped to a single member.
 */
namespace Valbeza.Xml
{
    public static class xmlWorksheetNodeNames
    {
        /// <summary>
        /// The values mix kebab-case, camelCase, PascalCase and upper case, and XML names are
        /// case-sensitive, so each value must be written exactly as it stands here and not
        /// normalized to one style.
        /// </summary>
        public const string FieldText = "fieldText";
        public const string BasedOnKey = "based-on-key";
        public const string StyleKey = "style-key";
        public const string MarkerStyle = "marker-style";
        public const string ResultFormat = "resultFormat";
        /// <summary>
        /// The member name and its value differ in letter case (MC14 against mc14); only the value
        /// matters when matching, so renaming the member is harmless but editing the string is not.
        /// </summary>
        public const string MC14ConversionLossAnnotationList = "mc14-conversion-loss-annotations";
        public const string Annotation = "annotation";
        public const string Calculation = "calculation";
        public const string Presentation = "presentation";
        public const string PageModel = "pageModel";
        public const string ColorModel = "colorModel";
        public const string OperatorsPresentation = "operators";
        public const string PageMargin = "page-margin";
        public const string ShowGrid = "show-grid";
        public const string IsSolveBlockLabelVisible = "is-solve-block-label-visible";
        public const string ShowHFGrid = "show-hf-grid";
        public const string PageBackgroundColor = "page-background-color";
        public const string DisplayFrame = "show-page-frame";
        public const string DisplayHeaderFrame = "show-header-frame";
        public const string DisplayFooterFrame = "show-footer-frame";
        public const string UseMajorGridLines = "useMajorGridLines";
        public const string UseHFMajorGridLines = "useHFMajorGridLines";
        public const string ShowIOTag = "show-input-output-tag";
        public const string OleObjectAutoResize = "ole-object-preserve-aspect-ratio";
        public const string SpellCheckEnabled = "spell-check-enabled";
        public const string StartingPageNumber = "starting-page-number";
        public const string IsFirstPageHeaderFooterDifferent = "is-first-page-header-footer-different";
        public const string TotalPagesOffset = "total-pages-offset";
        public const string MathRendering = "mathRendering";
        public const string MathStyles = "mathStyles";
        public const string MathStyle = "mathStyle";
        public const string TextRendering = "textRendering";
        public const string TextStyles = "textStyles";
        public const string AreaLayoutStyle = "areaLayoutStyle";
        public const string HeaderLayoutStyle = "headerLayoutStyle";
        public const string FooterLayoutStyle = "footerLayoutStyle";
        /// <summary>
        /// Normal is capitalized, unlike most values in this class, so any comparison against it
        /// has to keep that exact case.
        /// </summary>
        public const string TextStyleNormal = "Normal";
        public const string TextStyleNone = "";
        public const string Units = "units";
        public const string Customized = "customized";
        public const string CurrentUnitSystem = "currentUnitSystem";
        public const string CustomUnitSystem = "customUnitSystem";
        public const string baseUnits = "baseUnits";
        public const string derivedUnits = "derivedUnits";
        public const string unitName = "unit-name";
        public const string quantityName = "quantity-name";
        /// <summary>
        /// Name here and name further down hold the same string and differ only in the case of the
        /// member name, so either one produces identical output.
        /// </summary>
        public const string Name = "name";
        public const string CacheWorksheet = "cache-worksheet";
        public const string AutomaticRecalculation = "automatic-recalculation";
        public const string IsCalculationsEnabled = "is-calculations-enabled";
        public const string StringsUseOrigin = "strings-use-origin";
        public const string MatrixStrictSingularityCheck = "matrix-strict-singularity-check";
        public const string OptimizeExpressions = "optimize-expressions";
        public const string ExactBoolean = "exact-boolean";
        public const string UnitsInSymbolics = "units-in-symbolics";
        public const string ConstantsInSymbolics = "constants-in-symbolics";
        public const string SymbolicEngine = "symbolic-engine";
        public const string BinOctHexMode = "bin-oct-hex-mode";
        /// <summary>
        /// Plural and singular names (Regions and Region, Headers and Header, Footers and Footer)
        /// differ only by a trailing s, so picking the wrong member still compiles and selects the
        /// other node.
        /// </summary>
        public const string Worksheet = "worksheet";
        public const string Regions = "regions";
        public const string Region = "region";
        public const string Header = "header";
        public const string Footer = "footer";
        public const string FirstPageHeader = "first-page-header";
        public const string FirstPageFooter = "first-page-footer";
        public const string Headers = "headers";
        public const string Footers = "footers";
        public const string CachedWorksheet = "cachedWorksheet";
        public const string Text = "text";
        public const string Picture = "picture";
        public const string PageBreak = "pageBreak";
        public const string Math = "math";
        public const string SpecTable = "spec-table";
        public const string Plot = "plot";
        public const string Component = "component";
        public const string SolveBlock = "solveblock";
        /// <summary>
        /// IncludeWorksheet and Reference both hold "reference", so matching one also matches the
        /// other; a switch on the value cannot list both as separate case labels, because the
        /// compiler rejects duplicate constant labels.
        /// </summary>
        public const string IncludeWorksheet = "reference";
        public const string Reference = "reference";
        /// <summary>
        /// These five members share the IncludeWorksheet prefix only in their names; their values
        /// are short unprefixed words such as "error" and "code".
        /// </summary>
        public const string IncludeWorksheetError = "error";
        public const string IncludeWorksheetWarning = "warning";
        public const string IncludeWorksheetErrWarCode = "code";
        public const string IncludeWorksheetErrWarFileName = "fileName";
        public const string IncludeWorksheetErrWarIndexes = "indexes";
        public const string Results = "results";
        public const string General = "general";
        /// <summary>
        /// Decimal holds "decimal", the same string as listStyleTypeDecimal further down, so the
        /// value alone does not say which of the two was meant.
        /// </summary>
        public const string Decimal = "decimal";
        public const string Scientific = "scientific";
        public const string Engineering = "engineering";
        public const string Fraction = "fraction";
        public const string Percent = "percent";
        public const string Matrix = "matrix";
        public const string Unit = "unit";
        public const string MC14ConversionLoss = "mc14-conversion-loss";
        public const string AttRegionId = "region-id";
        public const string AttShowHighlight = "show-highlight";
        public const string AttBackgroundColor = "background-color";
        public const string AttWidth = "width";
        public const string AttHeight = "height";
        public const string AttStyle = "style";
        public const string AttDisplayWidth = "display-width";
        public const string AttDisplayHeight = "display-height";
        public const string AttItemIdRef = "item-idref";
        public const string AttResultRef = "resultRef";
        public const string AttHref = "href";
        public const string AttValInherit = "inherit";
        public const string AttUseENotation = "use-e-notation";
        public const string AttPrecision = "precision";
        public const string AttRadix = "radix";
        public const string AttShowTrailingZeros = "show-trailing-zeros";
        public const string AttImaginaryValue = "imaginary-value";
        public const string AttZeroThreshold = "zero-threshold";
        public const string AttComplexThreshold = "complex-threshold";
        public const string AttExponentialThreshold = "exponential-threshold";
        public const string AttConvertedFrom = "converted-from";
        public const string AttOpenMessageId = "open-message-id";
        public const string ConvertedFromMathcad14 = "Mathcad14";
        /// <summary>
        /// dec, bin, oct and hex are lower-case words, while the letter members below come in pairs
        /// that differ only by case (b/B, o/O, h/H); a match against them must test both members of
        /// a pair or compare without regard to case.
        /// </summary>
        public const string dec = "dec";
        public const string bin = "bin";
        public const string oct = "oct";
        public const string hex = "hex";
        /// <summary>
        /// i and j are single letters; i also equals textItalicElement, and bLetter equals
        /// textBoldElement, so these strings repeat under unrelated member names.
        /// </summary>
        public const string i = "i";
        public const string j = "j";
        public const string polarRadians = "polarRadians";
        public const string polarPiRadians = "polarPiRadians";
        public const string polarDegrees = "polarDegrees";
        public const string bLetter = "b";
        public const string BLetter = "B";
        public const string oLetter = "o";
        public const string OLetter = "O";
        public const string hLetter = "h";
        public const string HLetter = "H";
        /// <summary>
        /// The plot values mix hyphenated and camelCase forms, and a member name does not predict
        /// its value: plotTitlePosition holds "title-position", not "plot-title-position".
        /// </summary>
        public const string legendPosition = "legend-position";
        public const string plotTitlePosition = "title-position";
        public const string plotTitle = "plotTitle";
        public const string axisLabel = "axisLabel";
        public const string legendLabelItem = "legend-label-item";
        public const string legendLabelItems = "legend-label-items";
        public const string legend = "legend";
        public const string position = "position";
        public const string plotEquations = "plotEquations";
        public const string plotEquation = "plotEquation";
        public const string OriginPositioning = "origin-positioning";
        public const string BackgroundType = "background-type";
        public const string PlotBackgroundType = "plot-background-type";
        public const string ShowAxisExpressions = "show-axis-expressions";
        public const string isVertical = "is-vertical";
        public const string Display = "display";
        public const string ShowBorder = "show-border";
        public const string Markers = "markers";
        public const string Marker = "marker";
        /// <summary>
        /// Axes3D holds the plain string "axes"; nothing in the value itself carries the 3D suffix
        /// of the member name.
        /// </summary>
        public const string Axes3D = "axes";
        public const string PlotGraphSize = "graph-size";
        public const string textStyle = "textStyle";
        public const string baseStyle = "base-style";
        public const string inlineAttr = "inlineAttr";
        public const string blockAttr = "blockAttr";
        public const string background = "background";
        public const string foreground = "foreground";
        /// <summary>
        /// From here down to fontStretch the hyphenated property names and keywords (font-size,
        /// font-weight, bold, text-align, justify) follow the spelling of CSS property names, which
        /// keeps them distinct from the PascalCase math formatting names further down.
        /// </summary>
        public const string fontFamily = "font-family";
        public const string margin = "margin";
        public const string fontSize = "font-size";
        public const string fontWeight = "font-weight";
        /// <summary>
        /// fontWeightNormal and fontStyleNormal both hold "normal", so which property a "normal"
        /// belongs to has to come from where it appears, not from the string.
        /// </summary>
        public const string fontWeightBold = "bold";
        public const string fontWeightNormal = "normal";
        public const string fontStyle = "font-style";
        public const string fontStyleItalic = "italic";
        public const string fontStyleNormal = "normal";
        public const string underline = "underline";
        public const string overline = "overline";
        public const string strikethrough = "strikethrough";
        /// <summary>
        /// baseline and verticalAlignNormal both hold "baseline", and verticalAlignSubscript holds
        /// "sub", the same string as textSubElement.
        /// </summary>
        public const string baseline = "baseline";
        public const string textColor = "color";
        public const string verticalAlign = "vertical-align";
        public const string verticalAlignNormal = "baseline";
        public const string verticalAlignSubscript = "sub";
        public const string verticalAlignSuperscript = "super";
        public const string variants = "variants";
        public const string textIndent = "text-indent";
        public const string marginLeft = "margin-left";
        public const string textAlign = "text-align";
        public const string textAlignLeft = "left";
        public const string textAlignRight = "right";
        public const string textAlignCenter = "center";
        public const string textAlignJustify = "justify";
        public const string listStyleType = "list-style-type";
        public const string listStyleTypeDisc = "disc";
        public const string listStyleTypeNone = "none";
        public const string listStyleTypeDecimal = "decimal";
        /// <summary>
        /// The single-letter values b, i, u, c and f overlap with bLetter and i above, so code that
        /// tells them apart has to rely on where the name occurs rather than on the string.
        /// </summary>
        public const string textBoldElement = "b";
        public const string textItalicElement = "i";
        public const string textUnderlineElement = "u";
        public const string textSubElement = "sub";
        public const string textSupElement = "sup";
        public const string textColorElement = "c";
        public const string textFontElement = "f";
        public const string textFontElementFamily = "family";
        public const string textFontElementSize = "size";
        public const string textColorElementValue = "val";
        public const string name = "name";
        public const string fontStretch = "font-stretch";
        public const string isTextBlock = "is-text-block";
        /// <summary>
        /// sp, tab and br are short element names with no shared prefix in their values, while
        /// count sits among them with a plain attribute-style value.
        /// </summary>
        public const string textElementSpace = "sp";
        public const string count = "count";
        public const string textElementTab = "tab";
        public const string textElementBreak = "br";
        public const string Link = "link";
        public const string Tag = "tag";
        public const string MathFormat = "formatting";
        public const string MathFormatOverride = "formattingOverride";
        /// <summary>
        /// These PascalCase values differ from the hyphenated fontFamily and fontSize above
        /// ("FontFamily" against "font-family"), so the two sets are different strings and cannot
        /// be swapped for each other.
        /// </summary>
        public const string mathFormatFontFamily = "FontFamily";
        public const string mathFormatFontSize = "FontSize";
        public const string mathFormatBold = "Bold";
        public const string mathFormatItalic = "Italic";
        public const string mathFormatUnderline = "Underline";
        public const string mathFormatForegroundColor = "ForegroundColor";
        public const string mathFormatBackgroundColor = "BackgroundColor";

        public const string AttLastSavedDate = "last-saved-date";
        public const string AttUsedCache = "used-cache";

        /// <summary>
        /// TextImageElement holds "Image" with a capital I, while the Image field below holds
        /// lower-case "image"; they are different names and match different nodes.
        /// </summary>
        public const string TextImageElement = "Image";
        public const string ImageElementSource = "Source";
        public const string Title = "title";
        
        #region ImageFileFormat
        /// <summary>
        /// These four values are spelled in upper case, unlike the surrounding names, so they only
        /// match text written in that same case.
        /// </summary>
        public const string WritePRN = "WRITEPRN";
        public const string WriteText = "WRITETEXT";
        public const string WriteCSV = "WRITECSV";
        public const string WriteExcel = "WRITEEXCEL";
        #endregion

        #region Images
        /// <summary>
        /// Unlike the const members above, these are static fields, so their values are read at run
        /// time rather than copied into callers, and they cannot be used where C# needs a constant,
        /// such as a switch case label or an attribute argument.
        /// </summary>
        public static string Excel = "excelTable";
        public static string ExcelComponent = "excelComponent";
        public static string Image = "image";
        public static string xAxis = "xAxis";
        public static string yAxis = "yAxis";
        public static string zAxis = "zAxis";
        public static string xyPlot = "xyPlot";
        public static string polarPlot = "polarPlot";
        /// <summary>
        /// Declared static readonly, so it is fixed once the type is initialized; the value has no
        /// leading dot, so joining it to a file name needs the separator added.
        /// </summary>
        public static readonly string defaultImageExtention = "png";
        #endregion    
    }
}
