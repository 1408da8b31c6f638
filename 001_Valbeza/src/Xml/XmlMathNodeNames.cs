/*
 * Holds string constants for the element names of the XML math expression grammar, followed by
 * attribute names, so that code reading or writing that XML compares and emits tags from one
 * shared definition. Every member is a public const string, so its value is compiled into each
 * referencing assembly, and a changed value takes effect there only after that code is rebuilt.
 * Because the members are constants they can also serve as case labels in switch statements over
 * element or attribute names. Several constants hold identical strings, so a lookup keyed by the
 * string alone cannot tell which constant it came from.
 */
namespace Valbeza.Xml;

/// <summary>
/// Lists the names of all elements in the XML Presentation Expression grammar.
/// <para>
/// Additional attributes are listed at the end.
/// </para>
/// </summary>
public static class XmlMathNodeNames
{
	/// <summary>
	/// Defines the otherwise clause within the cond (if/otherwise) function
	/// <para>
	/// used only in loading legacy worksheets, other elements are <see cref="If" />
	/// </para>
	/// </summary>
	public const string Otherwise = "otherwise";
	/// <summary>
	/// Values are written exactly as they appear in the XML, and XML names are case-sensitive, so
	/// "crossProduct" matches only with that capital P.
	/// </summary>
	public const string And = "and";
	public const string Scale = "scale";
	public const string Convolution = "convolution";
	public const string CircConvolution = "circconvolution";
	public const string CrossProduct = "crossProduct";
	/// <summary>
	/// Member names and values differ in several places: Division is "div", Subtraction "minus",
	/// Multiplication "mult" and MatrixIndex "indexer". Code that writes XML must use the
	/// constant's value, not a form of the member name.
	/// </summary>
	public const string Division = "div";
	public const string Equal = "equal";
	public const string GreaterOrEqual = "greaterOrEqual";
	public const string GreaterThan = "greaterThan";
	public const string MatrixIndex = "indexer";
	public const string LessOrEqual = "lessOrEqual";
	public const string LessThan = "lessThan";
	public const string Log = "log";
	public const string MatrixRow = "matrow";
	public const string MatrixColumn = "matcol";
	public const string Subtraction = "minus";
	public const string Multiplication = "mult";
	public const string NotEqual = "notEqual";
	public const string NthRoot = "nthRoot";
	public const string Or = "or";
	public const string UnknownOp = "unknownOp";
	public const string Addition = "plus";
	public const string Exponentiation = "pow";
	public const string Xor = "xor";
	public const string Polar = "polar";
	public const string AbsoluteValue = "absval";
	public const string Conjugate = "conjugate";
	public const string Factorial = "factorial";
	public const string Negation = "neg";
	public const string Not = "not";
	public const string SquareRoot = "sqrt";
	public const string Transpose = "transpose";
	public const string Vectorize = "vectorize";
	public const string VectorSum = "vectorSum";
	public const string Determinant = "determinant";
	public const string Gradient = "gradient";
	public const string Divergence = "divergence";
	public const string Percent = "percent";
	public const string Curl = "curl";
	/// <summary>
	/// The underscore keeps "degree_op" distinct from Degree, which is "degree".
	/// </summary>
	public const string DegreeOp = "degree_op";
	public const string ElementOf = "elementOf";
	public const string Real = "real";
	public const string Imaginary = "imag";
	public const string Complex = "complex";
	public const string Str = "str";
	public const string FunctionValue = "functionValue";
	public const string Matrix = "matrix";
	public const string InputControlInputField = "inputControlInputField";
	public const string ScriptableControl = "scriptableControl";
	/// <summary>
	/// From PiggybackNode through Data the values begin with an uppercase letter, unlike most names
	/// here. Since matching is case-sensitive, "Data" and "data" are different elements.
	/// </summary>
	public const string PiggybackNode = "PiggybackNode";
	public const string Placeholder = "placeholder";
	public const string ResultPlaceholder = "resultPlaceholder";
	public const string ResultDataVectors = "DataVectors";
	/// <summary>
	/// The value spells "2d" in lowercase, although the member name uses 2D.
	/// </summary>
	public const string Trace2DResult = "Trace2dResult";
	public const string RangeInfo = "RangeInfo";
	public const string ResultInfo = "ResultInfo";
	public const string RangePoints = "RangePoints";
	public const string ResultPoints = "ResultPoints";
	public const string Data = "Data";
	public const string UnitedValue = "unitedValue";
	public const string UnitOverride = "unitOverride";
	public const string Define = "define";
	public const string GlobalDefine = "globalDefine";
	public const string LocalDefine = "localDefine";
	public const string Apply = "apply";
	public const string Eval = "eval";
	public const string Mixed = "mixed";
	public const string Parens = "parens";
	public const string Provenance = "provenance";
	public const string Function = "function";
	public const string Range = "range";
	public const string StepRange = "stepRange";
	public const string Sequence = "sequence";
	public const string Limit = "limit";
	public const string Command = "command";
	public const string SymEval = "symEval";
	public const string DllFunction = "dllFunc";
	public const string IndefiniteIntegral = "indefIntegral";
	public const string SymbolicResult = "symResult";
	public const string Id = "id";
	public const string Chem = "chem";
	public const string Polyroots = "polyroots";
	public const string Genfit = "genfit";
	/// <summary>
	/// Pdesolve, Find, Minimize, Maximize, Minerr and Odesolve are capitalized, while Numol is
	/// lowercase "numol". The same strings are also defined in XmlMathNodeValues, so those
	/// constants compare equal across the two classes.
	/// </summary>
	public const string Pdesolve = "Pdesolve";
	public const string Find = "Find";
	public const string Minimize = "Minimize";
	public const string Maximize = "Maximize";
	public const string Minerr = "Minerr";
	public const string Numol = "numol";
	public const string Odesolve = "Odesolve";
	public const string BoundVars = "boundVars";
	public const string Result = "result";
	public const string Integral = "integral";
	public const string Derivative = "derivative";
	public const string PartDerivative = "partDerivative";
	public const string Product = "product";
	public const string Summation = "summation";
	public const string FunctionDerivative = "functionDerivative";
	public const string Lambda = "lambda";
	public const string Bounds = "bounds";
	public const string LowerBound = "lowerBound";
	public const string UpperBound = "upperBound";
	public const string Degree = "degree";
	public const string Program = "program";
	/// <summary>
	/// WhileLoop and ForLoop hold the short keywords "while" and "for".
	/// </summary>
	public const string WhileLoop = "while";
	public const string ForLoop = "for";
	public const string Break = "break";
	public const string Continue = "continue";
	public const string Return = "return";
	public const string If = "if";
	public const string Test = "test";
	public const string Then = "then";
	public const string ElseIf = "elseif";
	public const string Else = "else";
	public const string AlsoIf = "alsoif";
	public const string TryCatch = "tryCatch";
	/// <summary>
	/// IfMC14 holds "ifThen", which differs from If ("if"). OtherwiseMC14 holds the same text as
	/// Otherwise at the top of the class, so either constant matches the same element and the two
	/// cannot be told apart by name.
	/// </summary>
	public const string IfMC14 = "ifThen";
	public const string OtherwiseMC14 = "otherwise";

	/// <summary>
	/// Element used to wrap each equation in a scripted worksheet.
	/// </summary>
	public const string WpfSpan = "Span";

	/// <summary>
	/// From here, element names such as the ScriptableControl and ComboBox entries are interleaved
	/// with constants prefixed Att or Attr, so position in the list does not separate elements from
	/// attributes.
	/// </summary>
	public const string MatrixDisplayFormat = "display";
	public const string ComboBoxControl = "ComboBoxControl";
	public const string ComboBoxRowNames = "ComboBoxRowNames";
	public const string ComboBoxRowNameElement = "rowName";
	public const string ComboBoxScaleFactors = "ComboBoxScaleFactors";
	public const string ComboBoxValues = "ComboBoxValues";
	public const string AttrSelectedRow = "SelectedRow";
	public const string AttrComboBoxPrefix = "ComboBoxPrefix";
	public const string ListBoxScriptableControl = "ListBoxScriptableControl";
	public const string AttSort = "Sort";
	public const string CheckBoxScriptableControl = "CheckBoxScriptableControl";
	public const string AttFlowDirection = "FlowDirection";
	public const string AttOrientation = "Orientation";
	public const string TextBoxScriptableControl = "TextBoxScriptableControl";
	public const string AttAcceptsReturn = "AcceptsReturn";
	public const string AttReadOnly = "ReadOnly";
	public const string AttTextAlignment = "TextAlignment";
	public const string ButtonScriptableControl = "ButtonScriptableControl";
	public const string SliderScriptableControl = "SliderScriptableControl";
	public const string AttMinimum = "Minimum";
	public const string AttMaximum = "Maximum";
	public const string AttShowMinMax = "ShowMinMax";
	public const string AttInvert = "Invert";
	public const string AttTickPlacement = "TickPlacement";
	public const string AttTickFrequency = "TickFrequency";
	public const string AttIsSnapToTickEnabled = "IsSnapToTickEnabled";
	public const string AttLargeChange = "LargeChange";
	public const string AttSmallChange = "SmallChange";
	public const string RadioButtonScriptableControl = "RadioButtonScriptableControl";
	/// <summary>
	/// Each pair gives a container name and its item name: "vals" holds "val" entries and "calcs"
	/// holds "calc" entries.
	/// </summary>
	public const string InputControlValues = "vals";
	public const string InputControlValueItem = "val";
	public const string InputControlCalculatedValues = "calcs";
	public const string InputControlCalculatedItem = "calc";
	public const string InputControlRL = "RL";
	public const string InputControlForeground = "Foreground";
	public const string InputControlBackground = "Background";
	public const string InputControlFontSize = "FontSize";
	public const string AttrSelectedIndex = "SelectedIndex";
	public const string AttrScript = "Script";
	public const string AttrIsInputFieldShown = "IsInputFieldShown";
	public const string AttrIsNeedsCalculate = "IsNeedsCalculate";
	public const string AttrIsEvaluation = "IsEvaluation";
	public const string AttrWidth = "Width";
	public const string AttrHeight = "Height";
	public const string AttBorder = "Border";
	public const string AttrFieldSExpression = "InputFieldSExpression";
	public const string AttrEngineType = "EngineType";
	public const string AttrScriptObjectControlName = "ScriptObjectControlName";
	/// <summary>
	/// "rows" and "cols" are lowercase, while neighbours such as AttrWidth use Pascal case. The
	/// exact case must match when reading attributes.
	/// </summary>
	public const string AttRows = "rows";
	public const string AttColumns = "cols";
	public const string AttDisplayOffset = "offset";
	public const string AttDisplaySize = "size";
	public const string AttrTraceType = "TraceType";
	public const string AttrMin = "Min";
	public const string AttrMax = "Max";
	public const string AttrCount = "Count";
	public const string AttrVectorLength = "VectorLength";
	public const string AttrResultValueType = "ValuesType";
	public const string AttrVectorsType = "VectorsType";
	public const string AttInline = "inline";
	public const string AttSplit = "split";
	/// <summary>
	/// Many attribute names from here use hyphens, such as "item-idref" and "power-numerator".
	/// Hyphens are valid in XML names but not in C# identifiers, so each such name is reachable
	/// only through its constant.
	/// </summary>
	public const string AttItemIdRef = "item-idref";
	/// <summary>
	/// AttUnitCanonicalName holds "unit", the same string as AttUnit further down.
	/// AttUnitPowerNumerator and AttUnitPowerDenominator likewise match AttPowerNumerator and
	/// AttPowerDenominator, so each pair reads and writes the same attribute.
	/// </summary>
	public const string AttUnitCanonicalName = "unit";
	public const string AttUnitPowerNumerator = "power-numerator";
	public const string AttUnitPowerDenominator = "power-denominator";
	public const string AttAlgorithm = "algorithm";
	public const string AttMethod = "method";
	public const string AttAutoMethod = "auto-method";
	public const string AttDerivativeEstimation = "derivative-estimation";
	public const string AttVariableEstimation = "variable-estimation";
	public const string AttLinearCheck = "linear-check";
	public const string AttModule = "module";
	public const string AttFixity = "fixity";
	public const string AttImaginarySymbol = "symbol";
	public const string AttLabel = "label";
	public const string AttLabels = "labels";
	public const string AttLabelIsContextual = "label-is-contextual";
	public const string AttCalcIsDisabled = "disable-calc";
	/// <summary>
	/// The value is plain "error", with no "is" prefix like the member name's.
	/// </summary>
	public const string AttCalcIsError = "error";
	public const string AttHideArguments = "hide-arguments";
	public const string AttFont = "font";
	public const string AttSubscript = "subscript";
	public const string AttSubscriptSize = "subscript-size";
	public const string AttStyle = "style";
	public const string AttTop = "top";
	public const string AttLeft = "left";
	public const string AttBase = "base";
	public const string AttAlignX = "align-x";
	public const string AttDescription = "description";
	public const string AttLimitDirection = "direction";
	/// <summary>
	/// Text, UnitMonomial and UnitReference are element names, although they sit after the
	/// attribute names.
	/// </summary>
	public const string Text = "text";
	public const string UnitMonomial = "unitMonomial";
	public const string UnitReference = "unitReference";
	/// <summary>
	/// These repeat strings already defined above. A switch over names cannot use both constants of
	/// a pair as separate case labels, because C# rejects duplicate case values.
	/// </summary>
	public const string AttUnit = "unit";
	public const string AttPowerNumerator = "power-numerator";
	public const string AttPowerDenominator = "power-denominator";
}
