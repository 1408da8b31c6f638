using System.Windows;

namespace Valbeza.Wpf
{
	/// <summary>
	/// Generic delegate for routed events that carry a T payload.
	/// </summary>
	public delegate void CustomRoutedEventHandler<T> (object sender, CustomRoutedEventArgs<T> e);
}
