/*
 * Names single characters used in text and math handling as compile-time constants. Each is a
 * const char, so it holds exactly one UTF-16 code unit, and its value is copied into every place
 * that uses it when that code is compiled.
 */
namespace Valbeza
{
	public static class Unicode
	{
		public const char BoxDrawingsLightDiagonalCross = '╳';
		public const char BoxDrawingsLightHorizontal = '─';
		public const char CirconflexAccent = '^';
		/// <summary>
		/// Fullwidth forms are different characters from ASCII i and j, so comparing against these
		/// never matches the plain letters.
		/// </summary>
		public const char FullwidthLatinSmallLetteri = 'ｉ';
		public const char FullwidthLatinSmallLetterj = 'ｊ';
		public const char HorizontalBar = '―';
		public const char HorizontalEllipsis = '…';
		public const char UpRightEllipsis = '⋰';
		public const char DownRightEllipsis = '⋱';
		public const char MidlineHorizontalEllipsis = '⋯';
		public const char VerticalEllipsis = '⋮';
		public const char LeftDoubleQuotationMark = '“';
		public const char RightDoubleQuotationMark = '”';
		public const char SuperscriptPlusSign = '⁺';
		public const char SubscriptPlusSign = '₊';
		/// <summary>
		/// These two are written as escapes because they are control characters with no printable
		/// glyph.
		/// </summary>
		public const char StartOfSelectedArea = '\x86';
		public const char EndOfSelectedArea = '\x87';
		public const char Infinity = '∞';
		/// <summary>
		/// Same character as StartOfRub, so the two names compare equal.
		/// </summary>
		public const char ArabicStartOfRubElHizb = '۞';
		public const char DoubleStruckCapitalC = 'ℂ'; //this glyph is really wired, but we decide to use 2102
		public const char DoubleStruckCapitalQ = 'ℚ';
		public const char DoubleStruckCapitalR = 'ℝ';
		public const char DoubleStruckCapitalZ = 'ℤ';
		public const char Angle = '∠';
		public const char AsteriskOperator = '∗';	
		public const char BulletOperator = '∙';
		public const char CircledAsteriskOperator = '⊛';
		public const char CircledPlus = '⊕';
		public const char ColonEquals = '≔';
		public const char CrossProduct = '⨯';
		public const char Comma = ',';
		public const char Degree = '°';
		public const char DivisionSign = '÷';
		public const char DivisionSlash = '∕';
		public const char DotOperator = '⋅';
		public const char EqualsOperator = '=';
		/// <summary>
		/// Distinct from EqualsOperator; a test for one does not match the other.
		/// </summary>
		public const char FullWidthEqualsSign = '＝';
		public const char GreaterThanOrEqualTo = '≥';
		public const char LessThanOrEqualTo = '≤';
		public const char LogicalAnd = '∧';
		public const char LogicalOr = '∨';
		/// <summary>
		/// Plain ASCII hyphen. UnaryMinus is a different, small form, so a test for minus signs by
		/// character must pick one or check both.
		/// </summary>
		public const char HyphenMinus = '-';
		public const char MultiplicationSign = '×';
		public const char Nabla = '∇';
		public const char PartDerivative = '∂';
		public const char NArySummation = '∑';
		public const char NAryProduct = '∏';
		public const char NotEqualTo = '≠';
		public const char IdenticalTo = '≡';
		public const char NotSign = '¬';
		public const char PlusSign = '+';
		public const char QuestionMark = '?';
		public const char RingOperator = '∘';
		public const char StartOfRub = '۞';
		public const char SquareRoot = '√';
		public const char LeftwardsArrow = '←';
		public const char RightwardsArrow = '→';
		/// <summary>
		/// A combining mark: it has no width of its own and attaches to the preceding character
		/// when rendered, unlike RightwardsArrow.
		/// </summary>
		public const char CombiningRightArrowAbove = '⃗';
		public const char TwoDotLeader = '‥';
		/// <summary>
		/// Small hyphen-minus form, a different character from HyphenMinus.
		/// </summary>
		public const char UnaryMinus = '﹣';
		public const char SquareImageOf = '⊏';
		public const char Prime = '′';
		public const char ElementOf = '∈';
		/// <summary>
		/// Unicode defines these as pieces of a tall parenthesis: the upper hook on top, the
		/// extension repeated in between and the lower hook at the bottom.
		/// </summary>
		public const char LeftParenthesisUpperHook = '⎛';
		public const char LeftParenthesisExtension = '⎜';
		public const char LeftParenthesisLowerHook = '⎝';
		public const char RightParenthesisUpperHook = '⎞';
		public const char RightParenthesisExtension = '⎟';
		public const char RightParenthesisLowerHook = '⎠';
		/// <summary>
		/// Square bracket pieces that stack the same way as the parenthesis pieces above, with
		/// corners at the ends and the extension repeated between them.
		/// </summary>
		public const char LeftSquareBracketUpperCorner = '⎡';
		public const char LeftSquareBracketExtension = '⎢';
		public const char LeftSquareBracketLowerCorner = '⎣';
		public const char RightSquareBracketUpperCorner = '⎤';
		public const char RightSquareBracketExtension = '⎥';
		public const char RightSquareBracketLowerCorner = '⎦';
		public const char LowerSquareBracketLeftCorner = '˻';
		/// <summary>
		/// Same character as UpperSquareBracketExtension, so the two names cannot be told apart by
		/// value.
		/// </summary>
		public const char LowerSquareBracketExtension = '⎯';
		public const char LowerSquareBracketRightCorner = '˼';
		public const char LowerSquare = '⎵';
		public const char UpperSquareBracketLeftCorner = '˹';
		public const char UpperSquareBracketExtension = '⎯';
		public const char UpperSquareBracketRightCorner = '˺';
		public const char UpperSquare = '⎴';
		public const char LeftAngleBracket = '⟨';
		public const char RightAngleBracket = '⟩';
		public const char LowerAngleBracket = '﹀';
		public const char UpperAngleBracket = '︿';
		/// <summary>
		/// Pieces of a stretched integral that stack like the bracket pieces, while Integral is the
		/// single-height sign.
		/// </summary>
		public const char TopHalfIntegral = '⌠';
		public const char IntegralExtension = '⎮';
		public const char BottomHalfIntegral = '⌡';
		public const char Integral = '∫';
		public const char Overline = '‾';
		/// <summary>
		/// Combining form of Overline, drawn over the preceding character instead of taking its own
		/// width.
		/// </summary>
		public const char CombiningOverline = '̅';
		public const char RadicalSymbolBottom = '⎷';
		public const char VerticalLine = '|';
		public const char DoubleVerticalLine = '‖';
		/// <summary>
		/// Fullwidth form, distinct from VerticalLine in comparisons.
		/// </summary>
		public const char FullWidthVerticalLine = '｜';
		public const char LowercaseAlpha = 'α';
		public const char LowercaseBeta = 'β';
		public const char LowercaseChi = 'χ';
		public const char LowercaseDelta = 'δ';
		public const char LowercaseEpsilon = 'ε';
		public const char LowercaseEta = 'η';
		public const char LowercaseGamma = 'γ';
		public const char LowercaseIota = 'ι';
		public const char LowercaseKappa = 'κ';
		public const char LowercaseLambda = 'λ';
		public const char LowercaseMu = 'μ';
		public const char LowercaseNu = 'ν';
		public const char LowercaseOmega = 'ω';
		public const char LowercaseOmicron = 'ο';
		/// <summary>
		/// LowercasePhi and LowercasePhiAlternate are two different characters, so they compare
		/// unequal even though both read as phi.
		/// </summary>
		public const char LowercasePhi = 'ϕ';
		public const char LowercasePhiAlternate = 'φ';
		public const char LowercasePi = 'π';
		public const char LowercasePsi = 'ψ';
		public const char LowercaseRho = 'ρ';
		public const char LowercaseSigma = 'σ';
		public const char LowercaseTau = 'τ';
		public const char LowercaseTheta = 'θ';
		public const char LowercaseUpsilon = 'υ';
		public const char LowercaseXi = 'ξ';
		public const char LowercaseZeta = 'ζ';
		/// <summary>
		/// Greek capitals that look like Latin letters, such as Alpha and Beta, are still different
		/// characters from A and B.
		/// </summary>
		public const char UppercaseAlpha = 'Α';
		public const char UppercaseBeta = 'Β';
		public const char UppercaseChi = 'Χ';
		public const char UppercaseDelta = 'Δ';
		public const char UppercaseEpsilon = 'Ε';
		public const char UppercaseEta = 'Η';
		public const char UppercaseGamma = 'Γ';
		public const char UppercaseIota = 'Ι';
		public const char UppercaseKappa = 'Κ';
		public const char UppercaseLambda = 'Λ';
		public const char UppercaseMu = 'Μ';
		public const char UppercaseNu = 'Ν';
		public const char UppercaseOmega = 'Ω';
		public const char UppercaseOmicron = 'Ο';
		public const char UppercasePhi = 'Φ';
		public const char UppercasePi = 'Π';
		public const char UppercasePsi = 'Ψ';
		public const char UppercaseRho = 'Ρ';
		public const char UppercaseSigma = 'Σ';
		public const char UppercaseTau = 'Τ';
		public const char UppercaseTheta = 'Θ';
		/// <summary>
		/// This value is the theta symbol form, distinct from both UppercaseTheta and
		/// LowercaseTheta.
		/// </summary>
		public const char UppercaseThetaAlternate = 'ϑ';
		public const char UppercaseUpsilon = 'Υ';
		public const char UppercaseXi = 'Ξ';
		public const char UppercaseZeta = 'Ζ';
	}
}
