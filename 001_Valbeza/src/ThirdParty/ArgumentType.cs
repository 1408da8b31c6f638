/*
 * Flags describing how often an argument may occur.
 */
using System;

namespace Valbeza.ThirdParty
{
    [Flags]
    public enum ArgumentType
    {
      Required = 1 << 0,
      Unique = 1 << 1,
      Multiple = 1 << 2,

      /// <summary>
      /// AtMostOnce is zero, meaning no flags are set, and LastOccurenceWins equals Multiple alone.
      /// </summary>
      AtMostOnce = 0,
      LastOccurenceWins = Multiple,
      MultipleUnique = Unique | Multiple
    }
}
