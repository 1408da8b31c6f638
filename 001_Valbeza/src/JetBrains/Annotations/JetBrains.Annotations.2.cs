// ReSharper disable CheckNamespace
using System;

namespace JetBrains.Annotations
{
  /// <summary>
  /// Marked Flags, so values combine bitwise; Default is the empty set.
  /// </summary>
  [Flags]
  public enum ImplicitUseFlags
  {
    Default = 0,
    IncludeMembers = 1
  }
}
