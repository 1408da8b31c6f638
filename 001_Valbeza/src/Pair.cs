namespace Valbeza
{
	/// <summary>
	/// Two values kept together. Pairs are equal when both values are equal, so a pair can key a
	/// cache.
	/// </summary>
	public struct Pair<T1, T2> : IEquatable<Pair<T1, T2>>
	{
		public Pair(T1 first, T2 second)
		{
			First = first;
			Second = second;
		}

		public T1 First { get; set; }
		public T2 Second { get; set; }

		public bool Equals(Pair<T1, T2> other)
		{
			return EqualityComparer<T1>.Default.Equals(First, other.First) &&
				EqualityComparer<T2>.Default.Equals(Second, other.Second);
		}

		public override bool Equals(object obj)
		{
			return obj is Pair<T1, T2> other && Equals(other);
		}

		public override int GetHashCode()
		{
			return EqualityComparer<T1>.Default.GetHashCode(First) * 397 ^ EqualityComparer<T2>.Default.GetHashCode(Second);
		}
	}
}
