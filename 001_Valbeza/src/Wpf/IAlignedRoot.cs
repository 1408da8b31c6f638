using System.Windows.Media;

namespace Valbeza.Wpf
{
	/// <summary>
	/// Implementers supply a visual for WPF to bind to.
	/// </summary>
	public interface IAlignedRoot
	{
		/// <summary>
		/// The visual property is used to bind to a visual to get WPF to raise properly
		/// </summary>
		Visual Visual { get; }
	}
}
