/*
 * Acts like a multicast event whose subscribers are held weakly. Combine splits a delegate into
 * its single-cast parts and adds one weak entry per part. Remove drops the first matching entry
 * for each part. Invoke calls the live entries and prunes those whose targets have been collected.
 */
using System;
using System.Collections.Generic;

namespace Valbeza.Wpf
{
	public class WeakMultiCastDelegate<TDelegate>  where TDelegate : class
	{
		private readonly List<WeakDelegate> _weakDelegates = new();

		static WeakMultiCastDelegate()
		{
			// The check runs once per closed generic type; a non-delegate type makes the static
			// constructor throw, so the first use fails with TypeInitializationException.
			if( !typeof( TDelegate ).IsSubclassOf( typeof( Delegate ) ) )
			{
				throw new InvalidOperationException( "TDelegate must be a delegate type." );
			}
		}

		public void Combine(TDelegate ? tDelegate)
		{
			if (tDelegate == null)
			{
				return;
			}

            foreach (var singleCast in (tDelegate as Delegate)!.GetInvocationList())
			{
				_weakDelegates.Add(new WeakDelegate(singleCast));
			}
		}

		public void Remove(TDelegate ? tDelegate)
		{
			if (tDelegate == null)
			{
				return;
			}

            foreach (var singleCast in (tDelegate as Delegate)!.GetInvocationList())
			{
				var thisDelegate = singleCast;

				// Find returns only the first equal entry, so a handler combined twice needs two
				// removals to disappear completely.
				var weakDelegate = _weakDelegates.Find(item => item != null && item.Equal(thisDelegate));

				if (weakDelegate != null)
				{
					_weakDelegates.Remove(weakDelegate);
				}
			}
		}

		public void Invoke(params object?[]? arguments)
		{
			var expiredDelegates = new List<WeakDelegate>();

			// Handlers are invoked in the order they were added, from a copy of the list, so a
			// handler may add or remove handlers; dead ones are removed after the loop.
			foreach (var weakDelegate in _weakDelegates.ToArray())
			{
				if (weakDelegate != null)
				{
					if (weakDelegate.IsWeakReferenceAlive)
					{
						weakDelegate.Invoke(arguments);
					}
					else
					{
						expiredDelegates.Add(weakDelegate);
					}
				}
			}
			foreach (var expiredDelegate in expiredDelegates)
			{
				_weakDelegates.Remove(expiredDelegate);
			}
		}
	}
}
