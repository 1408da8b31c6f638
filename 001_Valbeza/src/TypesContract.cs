using System.Drawing.Text;
using System.Windows;
using System.Windows.Threading;
using Valbeza.License;
using Valbeza.Serialization;
using Valbeza.Services;
using Valbeza.Xml;
using static Valbeza.Xml.SchemasManager;
using Valbeza.FunctionalitiesLimitation;

namespace Valbeza
{
	/// <summary>
	/// Horizontal is 0 and therefore the default; Vertical is 1.
	/// </summary>
	public enum Dimension
	{
		Horizontal = 0, Vertical
	}

	public enum Direction
	{
		/// <summary>
		/// Above and Below are aliases of Up and Down with the same values. A stored value cannot
		/// tell them apart, and ToString may return either name.
		/// </summary>
		Left = 0,
		Right = 1,
		Up = 2,
		Down = 3,
		Above = Up,
		Below = Down,
		/// <summary>
		/// Indeterminate is 4, outside the four real directions, so range checks on 0 to 3 exclude
		/// it.
		/// </summary>
		Indeterminate = 4,
	}

	public enum AssertionE
	{
		/// <summary>
		/// Passed is 0, so an unset AssertionE reads as Passed.
		/// </summary>
		Passed, Failed
	}

	/// <summary>
	/// A generic delegate taking 0 arguments and returning void.
	/// </summary>
	public delegate void Delegate0();

	/// <summary>
	/// A generic delegate taking 1 arguments and returning void.
	/// </summary>
	public delegate void Delegate1<ArgType>(ArgType arg);

	/// <summary>
	/// A generic member delegate taking 2 arguments and returning void
	/// </summary>
	public delegate void Delegate2<ArgType1, ArgType2>(ArgType1 arg1, ArgType2 arg2);

	/// <summary>
	/// A generic member delegate taking 3 arguments and returning void
	/// </summary>
	public delegate void Delegate3<ArgType1, ArgType2, ArgType3>(ArgType1 arg1, ArgType2 arg2, ArgType3 arg3);

	/// <summary>
	/// A generic member delegate taking 4 arguments and returning void
	/// </summary>
	public delegate void Delegate4<ArgType1, ArgType2, ArgType3, ArgType4>(ArgType1 arg1, ArgType2 arg2, ArgType3 arg3, ArgType4 arg4);

	/// <summary>
	/// A generic member delegate taking 5 arguments and returning void
	/// </summary>
	public delegate void Delegate5<ArgType1, ArgType2, ArgType3, ArgType4, ArgType5>(ArgType1 arg1, ArgType2 arg2, ArgType3 arg3, ArgType4 arg4, ArgType5 arg5);

	/// <summary>
	/// A generic member delegate taking 6 arguments and returning void
	/// </summary>
	public delegate void Delegate6<ArgType1, ArgType2, ArgType3, ArgType4, ArgType5, ArgType6>(ArgType1 arg1, ArgType2 arg2, ArgType3 arg3, ArgType4 arg4, ArgType5 arg5, ArgType6 arg6);

	/// <summary>
	/// A generic delegate taking 0 arguments and returning anytype.
	/// </summary>
	public delegate ReturnType DelegateFunction0<ReturnType>();

	/// <summary>
	/// A generic delegate taking 1 arguments and returning anytype.
	/// </summary>
	public delegate ReturnType DelegateFunction1<ReturnType, ArgType>(ArgType arg);

	/// <summary>
	/// A generic member delegate taking 2 arguments and returning anytype.
	/// </summary>
	public delegate ReturnType DelegateFunction2<ReturnType, ArgType1, ArgType2>(ArgType1 arg1, ArgType2 arg2);

	/// <summary>
	/// A generic member delegate taking 3 arguments and returning anytype.
	/// </summary>
	public delegate ReturnType DelegateFunction3<ReturnType, ArgType1, ArgType2, ArgType3>(ArgType1 arg1, ArgType2 arg2, ArgType3 arg3);

	/// <summary>
	/// A generic member delegate taking 4 arguments and returning anytype.
	/// </summary>
	public delegate ReturnType DelegateFunction4<ReturnType, ArgType1, ArgType2, ArgType3, ArgType4>(ArgType1 arg1, ArgType2 arg2, ArgType3 arg3, ArgType4 arg4);

	/// <summary>
	/// A generic delegate taking 1 reference arguments and returning void.
	/// </summary>
	public delegate void DelegateRef1Var1<ArgType1, ArgType2>(ref ArgType1 arg, ArgType2 arg2);

	/// <summary>
	/// A generic delegate taking 1 reference arguments and returning void.
	/// </summary>
	public delegate void DelegateRef1<ArgType>(ref ArgType arg);
}
