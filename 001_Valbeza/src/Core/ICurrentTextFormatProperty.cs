namespace Valbeza.Core;

using System.ComponentModel;

/// <summary>
/// Control that allows both settings and getting the TextFormat of text
/// </summary>
public interface ICurrentTextFormatProperty : INotifyPropertyChanged
{
    /// <summary>
    /// Setting this raises PropertyChanged through the inherited INotifyPropertyChanged contract,
    /// so bound controls refresh.
    /// </summary>
    TextFormat CurrentTextFormat { get; set; }
}
