/*
 * Checks the small helpers: enum parsing by name, case, flag list and number; tolerant comparison
 * of doubles and sizes, and linear mapping over an Interval; memberwise equality across iterators,
 * indexers and cyclic references; XML character filtering; and the equality operators of
 * AssertionResult.
 */
using System.Collections.Generic;
using System.Windows;
using Valbeza.License;
using Xunit;

namespace Valbeza.Tests
{
    public class HelpersTests
    {
        [Fact]
        public void EnumsParseByNameCaseAndFlagsButNotUndefinedNumbers()
        {
            var ignoreCase = new EnumHelper.EnumHelperSettings { IgnoreCase = true, UseCache = true };

            // With IgnoreCase set, the lower-case first letter still matches CommercialTerm.
            Assert.True(EnumHelper.TryParse("commercialTerm", out LicenseType type, ignoreCase));
            Assert.Equal(LicenseType.CommercialTerm, type);
            // A comma-separated list combines the flags into Trial | Commercial.
            Assert.True(EnumHelper.TryParse("Trial, Commercial", out LicenseTypeBitFlags flags, EnumHelper.EmptySettings));
            Assert.Equal(LicenseTypeBitFlags.Trial | LicenseTypeBitFlags.Commercial, flags);
            // A number that names no member fails and leaves the out value at NoLicense; allowing
            // undefined numeric values makes the same text parse.
            Assert.False(EnumHelper.TryParse("42", out type, false));
            Assert.Equal(LicenseType.NoLicense, type);
            Assert.True(EnumHelper.TryParse("42", out type, new EnumHelper.EnumHelperSettings { AllowUndefinedNumericValues = true }));
        }

        [Fact]
        public void GeometryComparesWithinTolerance()
        {
            // Called as static methods: as extensions, overload resolution would need WPF's Thickness.
            Assert.True(DoubleExtension.IsEqualTo(1.0, 1.0 + 1e-12));
            // A tolerance of zero makes the 1e-12 difference count, so the two values are no
            // longer equal.
            Assert.False(DoubleExtension.IsEqualTo(1.0, 1.0 + 1e-12, 0));
            // A difference of 1e-11 falls within the default tolerance, so the larger value does
            // not count as greater.
            Assert.False(DoubleExtension.IsGreaterThan(1.00000000001, 1));
            Assert.True(SizeExtension.IsEqualTo(new Size(10, 20), new Size(10.000001, 20), 1e-3));

            var interval = new Interval { Lower = 10, Upper = 0 };
            // Lower above Upper still maps linearly: (2.5 - 10) / (0 - 10) = 0.75, and mapping
            // 0.75 back gives 10 + 0.75 * (0 - 10) = 2.5.
            Assert.Equal(0.75, interval.Normalize(2.5));
            Assert.Equal(2.5, interval.GetValueByNormalizedPosition(0.75));
        }

        /// <summary>
        /// A child Node refers back to its parent, which forms a cycle, and Node also has an
        /// indexer; Memberwise.Equal has to cope with both.
        /// </summary>
        private class Node
        {
            public Node Parent;
            public List<Node> Children = new List<Node>();
            public int[] Cells = { 1, 2 };
            public int this[int index] => Cells[index];

            public static Node WithChild(int cell)
            {
                var parent = new Node();
                parent.Children.Add(new Node { Parent = parent, Cells = new[] { cell } });
                return parent;
            }
        }

        private static IEnumerable<int> Numbers(int last)
        {
            for (int i = 1; i <= last; i++)
                yield return i;
        }

        [Fact]
        public void MemberwiseComparesIteratorsIndexedClassesAndBackReferences()
        {
            // Iterators are compared by the items they yield, so 1,2,3 against 1,2 differs in
            // length.
            Assert.True(Memberwise.Equal(Numbers(3), Numbers(3)));
            Assert.False(Memberwise.Equal(Numbers(3), Numbers(2)));
            Assert.True(Memberwise.Equal(Node.WithChild(5), Node.WithChild(5)));
            // These two trees differ only in the child's single cell, 5 against 6.
            Assert.False(Memberwise.Equal(Node.WithChild(5), Node.WithChild(6)));
        }

        [Fact]
        public void XmlTextKeepsSurrogatePairsAndDropsLoneSurrogates()
        {
            // The emoji's surrogate pair is kept, while the lone high surrogate and the control
            // character U+0001 are removed.
            Assert.Equal("a\U0001F600bc", "a\U0001F600b\uD800c\u0001".StripInvalidXmlChars());
            Assert.True("a\U0001F600".IsValidXmlString());
            Assert.False("a\uDC00".IsValidXmlString());
        }

        [Fact]
        public void AssertionResultsCompareByOutcomeAndNullOnlyEqualsNull()
        {
            AssertionResult none = null;
            // The overloaded != has to treat a null left operand as equal to null rather than
            // dereference it.
            Assert.False(none != null);
            Assert.True(AssertionResult.FailedResult != null);
            Assert.False(AssertionResult.FailedResult == AssertionResult.PassedResult);
        }
    }
}
