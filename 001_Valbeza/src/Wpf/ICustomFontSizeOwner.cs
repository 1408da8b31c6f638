namespace Valbeza.Wpf {
  /// <summary>
  /// This should be implemented by objects with custom font size that can
  /// be overriden for reporting purposes.
  /// </summary>
  public interface ICustomFontSizeOwner {
    /// <summary>
    /// Report font size; a value set on FontSizeToRestore is restored afterwards, and null means
    /// nothing to restore.
    /// </summary>
    double FontSizeForReport { get; }
    double? FontSizeToRestore { set; }
  }
}
