/*
 * Exposes the derivative notation style chosen for the worksheet's math presentation.
 */
namespace Valbeza.PersistentDataObjects
{
	public interface IWorksheetMathPresentation
	{
		presentationMathRenderingOperatorsDerivative getDerivativeStyle { get; }
	}
}
