/*
 * Holds a product code as three upper-case segments of up to 14, 4 and 4 characters. The Code
 * setter cuts input by dashes or by position instead of rejecting it. IsValid checks the joined
 * 22-character form, and SON and CustomerNumber parse digits from codes starting with X.
 */
using System;
using System.Linq;

namespace Valbeza.License
{
  /// <summary>
  /// This class encapsulates a product code as defined in our marketing materials,
  /// which is a lot more readable than a million (so to speak).
  /// Its syntax is
  /// RRRRRRRRRRRRRR-RRRR-RRRR
  /// where R is any character in [A-Za-z0-9]
  /// </summary>
  public class ProductCode
  {
    private string _part1 = "";
    private string _part2 = "";
    private string _part3 = "";

    public string Code
    {
      get
      {
        return _part1 + _part2 + _part3;
      }
      set
      {
        // At most three pieces: 'ab-cdefghij' gives AB, CDEF and GHIJ, and any further dashes
        // remain in the third piece, which is cut to 4 characters.
        string[] parts = value.Split(new char[] { '-' }, 3);
        switch (parts.Length)
        {
          case 2:
            _part1 = SubstringHelper(parts[0], 0, 14);
            _part2 = SubstringHelper(parts[1], 0, 4);
            _part3 = SubstringHelper(parts[1], 4, 4);
            break;
          case 3:
            _part1 = SubstringHelper(parts[0], 0, 14);
            _part2 = SubstringHelper(parts[1], 0, 4);
            _part3 = SubstringHelper(parts[2], 0, 4);
            break;
          default:
            _part1 = SubstringHelper(value, 0, 14);
            _part2 = SubstringHelper(value, 14, 4);
            _part3 = SubstringHelper(value, 18, 4);
            break;
        }
      }
    }

    public override string ToString()
    {
      return String.Join("-", new string[] { Part1, Part2, Part3 });
    }

    public string Part1
    {
      get
      {
        return _part1;
      }
      set
      {
        // convert all to uppercase
        _part1 = value.ToUpperInvariant();
      }
    }

    public string Part2
    {
      get
      {
        return _part2;
      }
      set
      {
        // convert all to uppercase
        _part2 = value.ToUpperInvariant();
      }
    }

    public string Part3
    {
      get
      {
        return _part3;
      }
      set
      {
        // convert all to uppercase
        _part3 = value.ToUpperInvariant();
      }
    }

    public string SON
    {
      get
      {
        if (!StartsWithX)
          return null;

        // Takes up to 13 characters after the X; a non-digit throws FormatException, and leading
        // zeros vanish, e.g. X0000000012345 gives 12345.
        Int64 son = Int64.Parse(SubstringHelper(Part1, 1, 14));
        return String.Format("{0}", son);
      }
    }


    public string CustomerNumber
    {
      get
      {
        if (!StartsWithX)
          return null;

        // e.g. Part2 0012 and Part3 3456 give 123456.
        Int64 custNo = Int64.Parse(Part2 + Part3);
        return String.Format("{0}", custNo);
      }
    }

    public bool IsValid
    {
      get
      {
        if (Code.Length != 22)
          return false;

        return Code.ToCharArray().All(t => "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890".Contains(t));
      }
    }

    public bool StartsWithX
    {
      get { return Code.StartsWith("X"); }
    }

    private static string SubstringHelper(string value, int start, int length)
    {
      // Clamping turns out-of-range requests into shorter or empty results, e.g. ABC with start 5
      // and length 4 gives an empty string.
      start = Math.Min(value.Length, start);
      length = Math.Min(value.Length - start, length);
      return value.Substring(start, length).ToUpperInvariant();
    }
  }
}
