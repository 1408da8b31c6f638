namespace Valbeza.Services
{
	public interface IApplicationBehaviorOptions : IService
	{
		/// <summary>
		/// Timeout for collecting input and output states.
		/// </summary>
		int CollectInputOutputStatesTimeout { get; set; }
		// Delay between attempt to recalculate to give excel a chance to finish recalc
		int DelayRecalculationInMsecAfterCloseExcel { get; set; } 
	}
}
