/*
 * Represents a pass or fail outcome as one of two shared instances and converts it to AssertionE.
 * Equality compares the outcome, not the reference, and treats nulls separately.
 * DevAssertionException only forwards a message and an optional inner exception to
 * System.Exception.
 */
namespace Valbeza
{
    public class AssertionResult
    {
        public static AssertionResult Get(bool passed)
        {
            // The constructor is private and only the two static fields call it, so every non-null
            // result is one of these two objects and Get allocates nothing.
            return passed ? PassedResult : FailedResult;
        }

        private readonly bool _passed;

        public static readonly AssertionResult PassedResult = new AssertionResult(true);
        public static readonly AssertionResult FailedResult = new AssertionResult(false);

        private AssertionResult(bool passed)
        {
            _passed = passed;
        }

        public bool Passed { get { return _passed; } }
        public bool Failed { get { return !_passed; } }

        public static implicit operator AssertionE (AssertionResult result)
        {
            // The operand is dereferenced, so converting a null result throws a
            // NullReferenceException rather than yielding either value.
            return (result.Passed
                    ? AssertionE.Passed
                    : AssertionE.Failed);
        }

        /// <summary>
        /// Compares Passed, not references. Two nulls are equal; a null and a result are not.
        /// </summary>
        public static bool operator ==(AssertionResult lhs, AssertionResult rhs)
        {
            // The reference check covers both-null and same-object cases first; only then are both
            // sides required non-null before Passed is compared.
            return ReferenceEquals(lhs, rhs) ||
                   (!ReferenceEquals(lhs, null) &&
                    !ReferenceEquals(rhs, null) &&
                    (lhs.Passed == rhs.Passed));
        }

        public static bool operator !=(AssertionResult lhs, AssertionResult rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object obj)
        {
            // A non-AssertionResult argument becomes null through the as cast, and since this is
            // never null the comparison then returns false.
            return this == obj as AssertionResult;
        }

        public override int GetHashCode()
        {
            // Results that compare equal share the same _passed value, so they also share this
            // hash, keeping Equals and GetHashCode consistent.
            return _passed.GetHashCode();
        }
    }

    public class DevAssertionException : System.Exception
    {
        public DevAssertionException(string message) : base(message) {}

        public DevAssertionException(string message, System.Exception innerException) : base(message, innerException) {}
    }
}
