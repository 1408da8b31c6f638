/*
 * Holds a delegate's method plus only a weak reference to its target, so registering a handler
 * does not keep the target object from being garbage collected. Invoke calls the method through
 * reflection on the target while it is still alive and silently does nothing once it has been
 * collected.
 */
using System;
using System.Reflection;

namespace Valbeza.Wpf
{
	public class WeakDelegate
	{
		private readonly WeakReference? _weakReference;
		private readonly MethodInfo _method;

		public WeakDelegate(Delegate realDelegate)
		{
			if (realDelegate == null || realDelegate.Method == null)
			{
				throw new ArgumentNullException(nameof(realDelegate));
			}

			// Static methods have no target, so the reference stays null and the delegate counts
			// as alive forever.
			_weakReference = realDelegate.Target == null ? null : new WeakReference(realDelegate.Target);
			_method = realDelegate.Method;
		}

		public void Invoke(object?[]? arguments)
		{
			//Delegates with no binding to an instance (e.g. static methods)
			if (_weakReference == null)
			{
				_method.Invoke(null, arguments);
			}
			else
			{
				var target = _weakReference.Target;
				if (target != null)
				{
					_method.Invoke(target, arguments);
				}
			}
		}

		public bool Equal(Delegate realDelegate)
		{
			if (realDelegate == null)
			{
				return false;
			}

			if (_weakReference != null)
			{
				return _weakReference.Target == realDelegate.Target && _method == realDelegate.Method;
			}

			return realDelegate.Target == null && _method == realDelegate.Method;
		}

		public bool IsWeakReferenceAlive => _weakReference == null || _weakReference.Target != null;
	}
}
