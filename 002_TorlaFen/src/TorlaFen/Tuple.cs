/*
 * Immutable pair of two values with value-based equality and hashing, so two pairs holding equal
 * components compare equal and hash alike.
 */
using System.Diagnostics;
using System.Collections.Generic;

namespace TorlaFen
{
	internal sealed class Tuple<T1, T2>
	{
		#region Public Constructors

		[DebuggerHidden]
		public Tuple(T1 unit, T2 gen)
		{
			this.unit = unit;
			this.gen = gen;
		}

		#endregion Public Constructors
		#region Public Properties

		public T1 Unit
		{
			get { return unit; }
		}

		public T2 Gen
		{
			get { return gen; }
		}

		#endregion Public Properties

		#region Public Methods

		[DebuggerHidden]
		public override bool Equals(object obj)
		{
			// The as-cast yields null for a null argument or any other type, so those return
			// false; components are compared with default comparers, which treat two nulls as
			// equal.
			Tuple<T1, T2> t = obj as Tuple<T1, T2>;
			return t != null
				&& EqualityComparer<T1>.Default.Equals(this.unit, t.unit)
				&& EqualityComparer<T2>.Default.Equals(this.gen, t.gen);
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			// Mixes a fixed seed with each component's hash by multiply-and-add, so swapping the
			// two values usually changes the result; a null component contributes zero.
			return (unchecked(1532027830 * -1521134295) + EqualityComparer<T1>.Default.GetHashCode(this.unit)) * -1521134295 + EqualityComparer<T2>.Default.GetHashCode(this.gen);
		}

		[DebuggerHidden]
		public override string ToString()
		{
			// Doubled braces print literal braces, so unit 3 and gen "x" give "{ unit = 3, gen = x
			// }".
			return string.Format("{{ unit = {0}, gen = {1} }}", this.unit, this.gen);
		}

		#endregion Public Methods

		#region Private Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T1 unit;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T2 gen;

		#endregion Private Fields
	}
}
