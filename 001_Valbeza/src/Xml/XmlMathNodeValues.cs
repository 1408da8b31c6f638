/*
 * Holds string constants for values that appear inside the XML math expression grammar: built-in
 * function and variable names, and attribute values for notation, algorithms, number bases,
 * booleans and display options. As const strings they are compiled into referencing code and
 * matched by exact, case-sensitive text.
 */
namespace Valbeza.Xml;

/// <summary>
/// Lists Node Valus for Xml Presentation Expression grammar.
/// </summary>
public static class XmlMathNodeValues
{

	/// <summary>
	/// One way to define a Data table, based on a specific function
	/// </summary>
	public const string LegacyDataTableConversionSpecificFunction = "LegacyInputTable";
	/// <summary>
	/// Find through If share their text with the same-named constants in XmlMathNodeNames, so one
	/// string serves as an element name there and as a value here.
	/// </summary>
	public const string BuiltInCalcVariable_Origin = "ORIGIN";
	public const string Find = "Find";
	public const string Minimize = "Minimize";
	public const string Maximize = "Maximize";
	public const string Minerr = "Minerr";
	public const string Odesolve = "Odesolve";
	public const string Pdesolve = "Pdesolve";
	public const string If = "if";
	public const string Root = "root";
	public const string Svd = "svd";
	public const string SvdOld = "svdold";
	public const string Svd2 = "svd2";
	public const string Fullfact = "fullfact";
	public const string Fullfact2 = "fullfact2";
	public const string Fractfact = "fractfact";
	public const string Fractfact2 = "fractfact2";
	public const string Boxwilson = "boxwilson";
	public const string Boxwilson2 = "boxwilson2";
	public const string AttValNormal = "Normal";
	public const string AttValPrefix = "prefix";
	public const string AttValPostfix = "postfix";
	public const string AttValInfix = "infix";
	public const string AttValTreefix = "tree";
	public const string AttValRomberg = "romberg";
	public const string AttValLaguerre = "laguerre";
	/// <summary>
	/// Some values contain spaces, slashes or parentheses, such as "adams/bdf (auto)" and
	/// "optimized levenberg-marquardt", so they must be compared as whole strings.
	/// </summary>
	public const string AttValAdamsBDF = "adams/bdf (auto)";
	public const string AttValRecursive_5_point = "0";
	public const string AttImaginarySymbolI = "i";
	public const string AttImaginarySymbolJ = "j";
	/// <summary>
	/// The boolean values are lowercase "true" and "false"; "True" does not match.
	/// </summary>
	public const string AttValTrue = "true";
	public const string AttValFalse = "false";
	/// <summary>
	/// Binary, Oct and Hex hold the digit strings "2", "8" and "16", not words.
	/// </summary>
	public const string AttValBinary = "2";
	public const string AttValOct = "8";
	public const string AttValHex = "16";
	public const string AttValEqual = "equal";
	public const string AttValDefault = "default";
	public const string AttValPartial = "partial";
	public const string AttValSmall = "small";
	public const string AttSymbEvalEquals = "equals";
	public const string AttValRec5PtDiff = "5-pt-diff";
	public const string AttValOptLevenbergMarquardt = "optimized levenberg-marquardt";
	public const string AttValCentral = "central";
	public const string AttValTangent = "tangent";
	public const string AttValSystem = "System";
	public const string AttSymEvalHideLHS = "hide-lhs";
	public const string AttSymEvalHideKeywords = "hide-keywords";

	/// <summary>
	/// "right-arrow" is hyphenated, while the plain direction values "right" and "left" share their
	/// text with XmlMathNodeNames.AttLeft and similar attribute names.
	/// </summary>
	public const string AttSymEvalStyleRightArrow = "right-arrow";
	public const string AttValRight = "right";
	public const string AttValLeft = "left";
	public const string ExponentLetter = "E";
}
