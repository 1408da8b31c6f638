using System.Windows;

namespace Valbeza.Wpf
{
	/// <summary>
	/// Generic delegate for routed events that carry a T payload.
	/// </summary>
	public delegate void CustomRoutedEventHandler<T> (object sender, CustomRoutedEventArgs<T> e);

	/// <summary>
	/// Routed event data that carries a T payload.
	/// </summary>
	public class CustomRoutedEventArgs<T> : RoutedEventArgs
	{
		public CustomRoutedEventArgs(RoutedEvent routedEvent, T value) : base(routedEvent)
		{
			Value = value;
		}

		public T Value { get; }
	}
}
