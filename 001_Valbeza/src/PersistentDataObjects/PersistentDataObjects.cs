/*
 * Holds shared contracts and enums for worksheet data objects. Input controls are marked as
 * scriptable or web members. Regions can report that calculation is disabled. Objects converted
 * from Mathcad 14 carry annotations that describe what was lost in conversion, and
 * ConversionAnnotationType names each kind of loss. Solve-block membership records whether a
 * region starts or ends a solve block. None of the enums set explicit values, so each member's
 * number is its position, counted from 0.
 */
using System.Collections;
using System.Windows;
using Valbeza.Serialization;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Valbeza.PersistentDataObjects
{
	public enum InputControlMemberType
	{
		None,
		Scriptable,
		Web
	}

	/// <summary>
	/// Lets a region report that it is kept out of calculation.
	/// </summary>
	public interface ICalculationHideable
	{
		bool IsCalculationDisabled { get; }
	}

	/// <summary>
	/// Offers the annotations as a read-only sequence and also as a settable List for local edits.
	/// </summary>
	public interface IMC14AnnotationProvider
	{
		IEnumerable<string> MC14ConversionLossAnnotations { get; }
		List<string> MC14ConversionLossAnnotationsLocal { get; set; }
	}

	/// <summary>
	/// Names each kind of conversion loss recorded for Mathcad 14 content. The members have
	/// implicit values from 0 upward, so inserting or reordering members changes the number of
	/// every later member.
	/// </summary>
	public enum MC14ConversionAnnotationType
	{
		FailedToConvert,
		Unsupported,
		ChangedRegion,
		Mixed,
		Integral,
		NamespaceToLabel,
		DisplayOperator,
		Fixity,
		Limits,
		Symbolic,
		GlobalAssigment,
		FontStyle,
		WriteFunction,
		IncludeWorksheet,
		MathInTextRegion,
		Area,
		CollapsedArea,
		AreaInSolveBlocks,
		CollapsedAreaInSolveBlocks,
		PictureOperator,
		Plot3D,
		Plot3DVectorField,
		Plot3DBarPlot,
		Plot3DPatchPlot,
		Plot3DMultipleContourPlots,
		Plot3DCylindricalOrSphericalCoordinateSystem,
		Plot3DContourPlotCantBeAddedToPrime3DPlot,
		Otherwise,
		DllFunctions,
		PlotErrorTraceInvalid,
		PlotErrorTraceFunction,
		PlotTraceErrorType,
		PlotLabelsNotSupported,
		PlotStepTrace,
		PlotDrawTrace,
		Plot2DY2Merge,
		PlotSymbolFrequency,
		PolarPlotBarTrace,
		PolarPlotSolidBarTrace,
		PolarPlotErrorTrace,
		PolarPlotStemTrace,
		PolarPlotStepTrace,
		PolarPlotDrawTrace,
		PlotLabelFormatNotSupported,
		Matrix,
		MathResultsAsTable,
		LegacyInputTableFunctionCall,
		LegacyInputTableFunctionDefine,
		Objects,
		ContourPlots,
		LockedCollapsedArea,
		Components,
		RegularRegionDefine,
		SpecTableColumnDefine,
		ContourPlotCylindricalCoordinates,
		ContourPlotSphericalCoordinates,
		PolarPlotMarkersNotSupported,
		IndefiniteIntegralNotSupported,
		GradientOperatorNotSupported,
		SolveBlockDefinition,
		OdesolveSyntax,
		PdesolveSyntax,
		PercentOperatorInResult,
		InputFileDialog,
		InputWizard,
		InputWizardFooter,
		InputFileDialogForLotus,
		InputFileDialogForMatlab,
		InputFileDialogForDBase,
		InputWizardBinaryWithRange,
		InputWizardAsIcon,
		OutputFileDialog,
		OutputFileDialogForLotus,
		OutputFileDialogForMatlab,
		OutputFileDialogForDBase,
		ExponentialNotation,
		MathInterpretationError,
		EmbeddedMathInTextHyperlink,
		NotDefaultSolvingAlgorithm,
		SolveBlockBadGiven,
		SymbolicRightShaft,
		SymbolicLHS,
		SymbolicHiddenKeyword,
		EmbeddedRegionsIn3DPlot,
		RenamedFunctionSvdToSvdold,
		RenamedFunctionSvd2ToSvd,
		RenamedFunctionFullfractToFullfract2,
		RenamedFunctionFractfactToFractfact2,
		RenamedFunctionBoxwilsonToBoxwilson2,
		CorruptedRegion,
		WhitespacesReplacedWithUnderscores,
		MathInTextRegionFailedToConvert,
		SpecTableWorksheetSettings,
		GlobalVariableInSolveBlock,
		SymbolicEvaluatingSolverFunctions,
		InputRegionAnnotation,
		OutputRegionAnnotation,
		WebControlsTextBoxAnnotation,
		WebControlsCheckBoxAnnotation,
		WebControlsListBoxAnnotation,
		WebControlsRadioButtonAnnotation,
		WebControlsSubmitButtonAnnotation,
		ScriptableControlAnnotation,
		ScriptableRadioButtonControlAnnotation,
	}

	/// <summary>
	/// Marks a region as the start or end of a solve block, or as neither.
	/// </summary>
	public enum SolveBlockMemberType
	{
		None,
		SolveBlockStart,
		SolveBlockEnd
	}
}
