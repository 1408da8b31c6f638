using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using Valbeza.License;
using Valbeza.Serialization;
using Valbeza.Services;
using Valbeza.Xml;
using LicenseManager = Valbeza.License.LicenseManager;

namespace Valbeza.Wpf
	{
	public static class WpfUtils
		{
		public const int NumOfMeaningfulDigitsInDip = 5;
		public const double LayoutEpsilon = 0.00001;

		// conversion factors
		public const double DipsPerInch = 96.0;
		/// <summary>
		/// 96 / 2.54 ≈ 37.795 dips per centimetre.
		/// </summary>
		public const double DipsPerCm = DipsPerInch / 2.54;
		public const double PointsPerInch = 72.0;
		public const double HimetricPerCm = 1000.0;	// a.k.a. OLE units
		public const double OneScrollLineSize = 16;

		static bool? _eastAsianLanguagesInstalled = null;

		public static readonly int MouseWheelScrollDelta = 120;
		/// <summary>
		/// One wheel notch is 120; a touchpad step is treated as a third of that, 40.
		/// </summary>
		public static readonly int MouseScrollDeltaForTouchPad = MouseWheelScrollDelta / 3;

		public static readonly Size SizeInfinity = new Size(double.PositiveInfinity, double.PositiveInfinity);

		public const string ApplicationAcademicNameResourceKey = "Application.AcademicNameAndVersion";
		public const string ApplicationExpressNameResourceKey = "Application.ExpressVersionName";
		public const string WaitToPrintoutReadyKey = "WaitToPrintoutReadyQuestionMessage";


		public static PreemptiveCommandBinding AddPreemptiveCommandBinding(UIElement element, ICommand command, ExecutedRoutedEventHandler executed, CanExecuteRoutedEventHandler canExecute, bool bindingMarksEventAsHandled)
			{
			var commandBinding = new PreemptiveCommandBinding(element, command, executed, canExecute, bindingMarksEventAsHandled);
			commandBinding.Add();
			return commandBinding;
			}

		/// <summary>
		/// Returns a prettyprinted tree or something.
		/// </summary>
		/// <remarks>This method is expensive. Don't call it unless you really have to.</remarks>
		public static string DumpLogicalTree(object root)
			{
			return String.Join(System.Environment.NewLine, DumpLogicalTreeLines(root));
			}

		public static IList<string> DumpLogicalTreeLines(object root)
			{
			if (root == null)
				return new List<string>();

			var tree = new List<string> { root.GetType().Name };
			if (root is DependencyObject)
				{
				foreach (object child in LogicalTreeHelper.GetChildren(root as DependencyObject))
					{
					DumpLogicalTreeLines(child).Each(line => tree.Add("  " + line));
					}
				}
			return tree;
			}

		public static IInputElement GetFocusedElementInSameScope(this UIElement element)
			=> FocusManager.GetFocusedElement(FocusManager.GetFocusScope(element));

		public static bool IsLogicalFocusWithin(this UIElement element)
			{
			if (element.AssertNotNull().Failed)
				return false;
			try
				{
				var focusedElement = element.GetFocusedElementInSameScope() as DependencyObject;
				return focusedElement != null && element.IsAncestorOf(focusedElement);
				}
			catch
				{
				return false;
				}
			}

		public static T GetFocusedAncestorOfTypeElement<T>(UIElement subElement, bool includeLogical = false) where T : DependencyObject
			=> (subElement.GetFocusedElementInSameScope() as DependencyObject).TryFindVisualAncestor<T>(includeLogical);

		public static void ExecuteCommandIfFocusedElementIsDescendantOf<T>(T ancestorElement, RoutedCommand command) where T : UIElement
			{
			if (GetFocusedAncestorOfTypeElement<T>(ancestorElement, true) == ancestorElement)
				command.Execute(null, null);
			}

		public static GeneralTransform GroupTransformsAsFrozen(params GeneralTransform[] children)
			{
			GeneralTransform transform;
			// A TransformGroup is built only when every child is a Transform. A single non-affine
			// GeneralTransform switches the whole group to GeneralTransformGroup. Freezing makes
			// the result read-only and lets it be shared across threads.
			if (children.All(child => child is Transform))
				{
				transform = new TransformGroup { Children = new TransformCollection(children.Cast<Transform>()) };
				}
			else
				{
				transform = new GeneralTransformGroup { Children = new GeneralTransformCollection(children) };
				}
			transform.Freeze();
			return transform;
			}

		/// <summary>
		/// This is approximately the same as <see cref="TryFindVisualAncestor"/>, but:
		/// <br/>1) It returns the first element whose type is, or implements, one of the given <paramref name="types"/>
		/// <br/>2) It stops looking when it reaches an element of type <typeparamref name="T"/>
		/// <br/>3) The search includes the child
		/// </summary>
		public static object TryFindFirstAncestorIncludingSelfLimited<T>(DependencyObject child, IList<Type> types, bool includeLogical = false) where T : class
			{
			if (child == null)
				return null;

			var childType = child.GetType();
			var interfaces = childType.GetInterfaces();
			foreach (var type in types)
				{
				var type1 = type;
				// Matches the exact type or an implemented interface; base classes of the child do
				// not match.
				if (interfaces.Any(@interface => @interface == type1) || childType == type1)
					return child;
				}

			// The limiting type is checked after the match test, so an element of type T can still
			// be returned when it is in types.
			if (child is T)
				return null;

			return TryFindFirstAncestorIncludingSelfLimited<T>(GetParentObject(child, includeLogical), types, includeLogical);
			}

		public static T TryFindAncestorIncludingSelfUntilGivenAncestorIsReached<T>(this DependencyObject child, DependencyObject topParent, bool includeLogical = false) where T : class
			{
			if (child == null)
				return default(T);

			// topParent itself is never returned, even when it is a T.
			if (topParent == child)
				return default(T);

			var ret = child as T;
			if (ret != null)
				return ret;

			return TryFindVisualAncestorUntilGivenAncestorIsReached<T>(child, topParent, includeLogical);
			}

		public static T TryFindVisualAncestorUntilGivenAncestorIsReached<T>(this DependencyObject child, DependencyObject topParent, bool includeLogical = false) where T : class
			=> TryFindAncestorIncludingSelfUntilGivenAncestorIsReached<T>(GetParentObject(child, includeLogical), topParent, includeLogical);

		/// <summary>
		/// This is approximately the same as <see cref="TryFindVisualAncestor"/>, but:
		/// <br/>1) The search includes the child
		/// <br/>2) It limits the search to objects of type <typeparamref name="T1"/> and stops looking when reaches objects of type <typeparamref name="T2"/>
		/// </summary>
		public static T1 TryFindAncestorIncludingSelfLimited<T1, T2>(this DependencyObject child, bool includeLogical = false)
			where T1 : class where T2 : class
			{
			if (child == null)
				return default(T1);

			var ret = child as T1;
			if (ret != null)
				return ret;

			if (child is T2)
				return default(T1);

			return TryFindVisualAncestorLimited<T1, T2>(child, includeLogical);
			}

		public static T1 TryFindVisualAncestorLimited<T1, T2>(this DependencyObject child, bool includeLogical = false)
			where T1 : class where T2 : class
			=> TryFindAncestorIncludingSelfLimited<T1, T2>(GetParentObject(child, includeLogical), includeLogical);

		public static T TryFindAncestorIncludingSelf<T>(this DependencyObject child, bool includeLogical = false) where T : class
			{
			if (child == null)
				return default(T);

			var ret = child as T;
			if (ret != null)
				return ret;

			return TryFindVisualAncestor<T>(child, includeLogical);
			}

		public static T TryFindVisualAncestor<T>(this DependencyObject child, bool includeLogical = false) where T : class
			=> TryFindAncestorIncludingSelf<T>(GetParentObject(child, includeLogical), includeLogical);

		/// <summary>
		/// Find object in visual tree by name.
		/// </summary>
		/// <param name="ObjectName">Object name.</param>
		/// <param name="child">Child object.</param>
		public static DependencyObject TryFindVisualAncestorByString(string ObjectName, DependencyObject child)
			{
			var parent = child;
			while (parent != null)
				{
				parent = VisualTreeHelper.GetParent(parent);
				// Compares the exact runtime type name, so derived types do not match, and the
				// starting element itself is never tested.
				if (parent?.GetType().Name == ObjectName)
					return parent;
				}

			return null;
			}

		public static DependencyObject GetParentObject(DependencyObject child, bool includeLogical = false)
			{
			if (child == null)
				return null;

			var contentElement = child as ContentElement;
			if (contentElement != null)
				{
				// ContentElements are not Visuals, so VisualTreeHelper would throw on them. Their
				// parent comes from ContentOperations or, failing that, from the logical Parent.
				DependencyObject parent = ContentOperations.GetParent(contentElement);
				if (parent != null)
					return parent;

				FrameworkContentElement fce = contentElement as FrameworkContentElement;
				return fce?.Parent;
				}

			try
				{
				DependencyObject parent = VisualTreeHelper.GetParent(child);
				// Falls back to the logical parent only when there is no visual parent and
				// includeLogical is set.
				if ((parent == null) && includeLogical)
					parent = LogicalTreeHelper.GetParent(child);
				return parent;
				}
			catch
				{
				return null;
				}
			}

		/// <summary>Finds the closest logical ancestor of type <typeparamref name="T"/>, including the object itself.
		/// </summary>
		public static T FindLogicalAncestorIncludingSelf<T>(DependencyObject currentObject)
			where T : DependencyObject
			{
			if (currentObject == null)
				return null;

			var currentChildObject = currentObject as T;
			if (currentChildObject != null)
				return currentChildObject;

			return FindLogicalAncestor<T>(currentObject);
			}

		/// <summary>Finds the closest logical ancestor of type <typeparamref name="T"/>.
		/// </summary>
		public static T FindLogicalAncestor<T>(this DependencyObject child)
			where T : DependencyObject
			{
			return FindLogicalAncestorIncludingSelf<T>(LogicalTreeHelper.GetParent(child));
			}

		/// <summary>Finds the first visual descendant of type <typeparamref name="T"/>, including the object itself.
		/// </summary>
		public static T FindVisualDescendantIncludingSelf<T>(DependencyObject currentObject)
			where T : DependencyObject
			{
			if (currentObject == null)
				return null;

			var currentChildObject = currentObject as T;
			if (currentChildObject != null)
				return currentChildObject;

			return FindVisualDescendant<T>(currentObject);
			}

		public static T FindVisualDescendant<T>(DependencyObject parent)
			where T : DependencyObject
			{
			if (parent == null)
				return null;

			// Count the visual children
			int childCount = VisualTreeHelper.GetChildrenCount(parent);

			// Go through the visual children
			for (int i = 0; i < childCount; i++)
				{
				var curChild = VisualTreeHelper.GetChild(parent, i);
				T tChild = curChild as T;

				if (tChild != null)
					return tChild;

				T descendant = FindVisualDescendant<T>(curChild);
				if (descendant != null)
					return descendant;
				}

			return null;
			}

		public static void QueueBackgroundTask(System.Windows.Forms.MethodInvoker work)
			{
			ExecuteTask(work, true);
			}

		public static void ExecuteTask(System.Windows.Forms.MethodInvoker work, bool async)
			{
			// The frame is ended from inside the queued callback. In synchronous mode PushFrame
			// runs a nested message loop until work has run; in async mode the frame is never
			// pushed and the work simply runs later at Background priority.
			var frame = new DispatcherFrame();
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(
				a =>
					{
					work();
					frame.Continue = false;
					return null;
					}), frame);

			if (!async)
				Dispatcher.PushFrame(frame);
			}

		public static double InchesToDips(double inches)
			{
			return inches * DipsPerInch;
			}

		public static double DipsToInches(double dips)
			{
			return dips / DipsPerInch;
			}

		public static double CmToDips(double cm)
			{
			return cm * DipsPerCm;
			}

		public static double DipsToCm(double dips)
			{
			return dips / DipsPerCm;
			}

		public static int DipsToHimetric(double dips)
			{
			// Rounds to NumOfMeaningfulDigitsInDip decimals first so floating-point noise does not
			// tip the integer result. For example, 96 dips = 2.54 cm = 2540 himetric.
			return (Math.Round(dips, NumOfMeaningfulDigitsInDip) / DipsPerCm * HimetricPerCm).IntRound();
			}

		public static double HimetricToDips(int himetric)
			{
			return himetric / HimetricPerCm * DipsPerCm;
			}

		public static double PointsToDips(double points)
			{
			return points / PointsPerInch * DipsPerInch;
			}

		public static double DipsToPoints(double dips)
			{
			return dips / DipsPerInch * PointsPerInch;
			}

		// Returns the distance between two points.
		public static double DistancePointToPoint(Point pt1, Point pt2)
			{
			return Math.Sqrt(Math.Pow(pt1.X - pt2.X, 2) + Math.Pow(pt1.Y - pt2.Y, 2));
			}

		// This function will start at the descendant and work its way up the logical tree until it finds an element
		// that is a direct child of the ancestor element. This child element is returned.
		// If this ancestor is not an ancestor of descendant return null.
		public static FrameworkElement GetClosestAncestor(FrameworkElement ancestor, FrameworkElement descendant)
			{
			// The walk follows FrameworkElement.Parent; the cast throws if a parent is not a
			// FrameworkElement. It returns null when the walk runs out of parents.
			while (descendant != null && descendant.Parent != ancestor)
				{
				descendant = (FrameworkElement) descendant.Parent;
				}
			return descendant;
			}

		public static System.Drawing.Color WpfToGdi(Color color)
			{
			return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
			}

		public static Color GdiToWpf(System.Drawing.Color color)
			{
			return Color.FromArgb(color.A, color.R, color.G, color.B);
			}

		public static Color WpfColorFromName(string name)
			{
			return (Color)ColorConverter.ConvertFromString(name);
			}

		public static Brush CreateSolidWpfBrush(System.Drawing.Color color)
			{
			return new SolidColorBrush(GdiToWpf(color));
			}

		public static uint WpfColorToRgb(Color color)
			{
			// Packs the colour as 0x00RRGGBB and drops alpha; for example, R=1, G=2, B=3 gives
			// 0x010203.
			return ((uint)color.R << 16) | ((uint)color.G << 8) | color.B;
			}

		/// <summary>
		/// Returns a new brush which is a copy of oldBrush but with a new color. If oldBrush
		/// is null (i.e. the old color was DeviceColor.Default), a new color with 100% opacity is used.
		/// </summary>
		public static Brush ChangeBrushColor(Brush oldBrush, System.Drawing.Color newColor)
			{
			// If the old color was set to "automatic" (i.e. new DeviceColor())  then the
			// old color is null. In the automatic case assume that the opacity should be set
			// to 100% and only the appropriate channel with the newColor.
			var newBrush = new SolidColorBrush(GdiToWpf(newColor));
			if (oldBrush != null)
				newBrush.Opacity = oldBrush.Opacity;
			return newBrush;
			}

		public static void BindToSetting(object source, DependencyObject bindingTarget, DependencyProperty targetProperty, string settingName)
			{
			var binding = new Binding(settingName)
				{
				Source = source,
				Mode = BindingMode.OneWay,
				};
			BindingOperations.SetBinding(bindingTarget, targetProperty, binding);
			}

		public static void Blink(IEnumerable<UIElement> elements, int period)
			{
			DoubleAnimation opacityAnimation = null;

			// A period of 0 leaves the animation null. BeginAnimation with null removes any
			// running opacity animation, which stops the blink. Otherwise each fade lasts period/2
			// ms and AutoReverse brings it back, so one full cycle takes period ms.
			if (period != 0)
				{
				opacityAnimation = new DoubleAnimation
					{
					From = 1.0,
					To = 0.0,
					AccelerationRatio = 1.0,
					AutoReverse = true,
					RepeatBehavior = RepeatBehavior.Forever,
					Duration = new TimeSpan(0, 0, 0, 0, period/2),
					};
				}

			if (DebugTools.DevAssert(elements.IsNotEmpty()).Passed)
				{
				elements.Each(element=> element.BeginAnimation(UIElement.OpacityProperty, opacityAnimation));
				}
			}

		public static void Blink(UIElement element, int period)
			{
			Blink(element.AsEnumerable(), period);
			}

		public static bool IsAncestorOf(DependencyObject possibleAncestor, DependencyObject element)
			{
			try
				{
				// The element itself counts as its own ancestor. Any exception during the walk,
				// for example a non-visual node, is reported as false.
				while ((element != possibleAncestor) && (element != null))
					element = VisualTreeHelper.GetParent(element);
				return element != null;
				}
			catch
				{
				return false;
				}
			}

		public static void Stall(int milliseconds)
			{
			Stall(milliseconds, DispatcherPriority.Normal);
			}

		/// <summary>
		/// Stalls and acts as though a wait was performed, while also processing certain events.
		/// This should only be called if we are in modal or in some poorly-written OLE control.
		/// </summary>
		public static void Stall(int milliseconds, DispatcherPriority priorityOfEventsToProcess)
			{
			var stallTime = new TimeSpan(0, 0, 0, 0, milliseconds);
			var startTime = DateTime.Now;
			// Busy-pumps the queue until the wall-clock time has passed. The thread stays
			// responsive at the given priority but keeps the CPU busy; zero or negative
			// milliseconds return at once.
			while (DateTime.Now.Subtract(startTime) < stallTime)
				{
				DoEvents(Dispatcher.CurrentDispatcher, priorityOfEventsToProcess);
				}
			}

		public static void SetPropertyAndNotify<T>(ref T property, T value, INotifyPropertyChanged propertyOwner,
			PropertyChangedEventHandler propertyChanged, string propertyName)
			{
			// Uses object.Equals, so value types are boxed and reference types use their own
			// Equals override. Equal values raise no PropertyChanged.
			if (Equals(property, value))
				{
				return;
				}

			property = value;
			propertyChanged?.Invoke(propertyOwner, new PropertyChangedEventArgs(propertyName));
			}

		/// <summary>
		/// Processes messages on the current message queue.
		/// </summary>
		public static void DoEvents()
			{
			DoEvents(Dispatcher.CurrentDispatcher, DispatcherPriority.Background);
			}

		/// <summary>
		/// Processes messages on the specified dispatcher's queue.
		/// </summary>
		public static void DoEvents(Dispatcher dispatcher, DispatcherPriority priority)
			{
			DebugTools.LogData(string.Format("WpfUtils.DoEvents({0}): Enter", priority));
			// When called off the dispatcher's thread, the same call is marshalled synchronously
			// to that thread at Send priority and then runs there.
			if (dispatcher.Thread != Thread.CurrentThread)
				{
				Delegate0 invokee = () => DoEvents(dispatcher, priority);
				dispatcher.Invoke(DispatcherPriority.Send, invokee);
				return;
				}
			if (dispatcher.CheckAccess())
				{
				Func<bool> invokee = delegate { return true; };
				// Queues an empty operation at the given priority and waits for it. Everything
				// queued at that priority or higher is processed first, so Background pumps almost
				// all pending work.
				dispatcher.BeginInvoke(priority, invokee).Wait();
				}
			}

		/// <summary>
		/// Do a stalling wait, emulating DevStudio 7.03's WaitForIdle/WaitForIdleInMS. Must be
		/// called instead of WaitForIdleInMS if called from within a modal dialog.
		/// This version does not time out.
		/// </summary>
		public static bool WaitForIdle(Thread thread)
			{
			// A negative TimeSpan makes the wait infinite in the overload below.
			return WaitForIdle(thread, TimeSpan.FromMilliseconds(-1));
			}

		/// <summary>
		/// Do a stalling wait, emulating DevStudio 7.03's WaitForIdle/WaitForIdleInMS. Must be
		/// called instead of WaitForIdleInMS if called from within a modal dialog.
		/// This version has a timeout interval. If interval is negative, timeout is infinite.
		/// </summary>
		public static bool WaitForIdle(Thread thread, TimeSpan timeout)
			{
			DebugTools.LogData("WpfUtils.WaitForIdle: Enter");

			var dispatcher = Dispatcher.FromThread(thread);
			DelegateFunction0<bool> doWait = () => true;
			var success = dispatcher.AssertNotNull().Passed;
			if (success)
				{
				// Invoke runs nested on the owning thread, or blocks with no timeout from another
				// thread. The timed BeginInvoke/Wait path is used only off-thread with a
				// non-negative timeout, and returns false if the idle operation has not completed
				// in time.
				if (dispatcher.CheckAccess() || (timeout.TotalMilliseconds < 0))
					{
					dispatcher.Invoke(DispatcherPriority.ApplicationIdle, doWait);
					}
				else
					{
					var op = dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, doWait);
					success = op.Wait(timeout) == DispatcherOperationStatus.Completed;
					}
				}

			return success;
			}

		public static void ForceRendering(UIElement pageVisual, Size sz)
			{
			pageVisual.Measure(sz);
			pageVisual.Arrange(new Rect(new Point(0, 0), sz));
			pageVisual.UpdateLayout();
			}

		public static void TextRangeCopy(TextRange source, TextRange destination, string dataFormat)
			{
			using (MemoryStream stream = new MemoryStream())
				{
				source.Save(stream, dataFormat, true);
				stream.Flush();
				stream.Seek(0, SeekOrigin.Begin);

				destination.LoadWithCustomContext(stream, true);
				}
			}

		public static bool HasLocalValue(this DependencyObject obj, DependencyProperty dp)
			{
			return obj != null && !DependencyProperty.UnsetValue.Equals(obj.ReadLocalValue(dp));
			}

		
		/// <summary>
		/// Returns true if the mouse has moved significantly from its initial position, false otherwise.
		/// </summary>
		/// <param name="initialMousePosition"> The initial position of the mouse.</param>
		/// <param name="currentPosition"> The current position of the mouse.</param>
		public static bool IsSignificantMouseMove(Point initialMousePosition, Point currentPosition)
			{
			return Math.Abs(currentPosition.X - initialMousePosition.X) >= SystemParameters.MinimumHorizontalDragDistance
				|| Math.Abs(currentPosition.Y - initialMousePosition.Y) >= SystemParameters.MinimumVerticalDragDistance;
			}

		/// <summary>
		/// Returns true if the mouse has moved significantly from its initial position, false otherwise.
		/// </summary>
		/// <param name="offset">The mouse vector offset from its initial position.</param>
		public static bool IsSignificantMouseMove(Vector offset)
			{
			// The vector length is compared against each axis threshold in turn, so a diagonal
			// move counts once its full length reaches either one.
			return offset.Length >= SystemParameters.MinimumHorizontalDragDistance
				|| offset.Length >= SystemParameters.MinimumVerticalDragDistance;
			}
		
		/// <summary>
		/// Checks if dependency property holds a *real* value or not.
		/// In <see cref="FrameworkElement"/>s, <see cref="DependencyProperty"/>s share a common marker to express strong defaults value as sentinel <see cref="DependencyProperty.UnsetValue"/>.
		/// While most of us treat it as a null, it actually is not quite unless when it is set to 'inherit' some defaults.
		/// </summary>
		/// <param name="obj">UI element.</param>
		/// <param name="dp">Dependency property.</param>
		/// <returns>True when the property *really* has nothing at all</returns>
		public static bool PropertyValueIsNullOrUnset(UIElement obj, DependencyProperty dp)
			{
			// Reads the local value only; a value from a style or inheritance still counts as
			// unset here.
			return obj.ReadLocalValue(dp) == null || obj.ReadLocalValue(dp).Equals(DependencyProperty.UnsetValue);
			}

		public static Uri CombineRelativeUris(Uri baseUri, Uri rel)
			{
			DebugTools.DevAssert(!baseUri.IsAbsoluteUri);
			// Relative URIs cannot be combined directly, so both are resolved against a
			// placeholder absolute base. Only the path and query are kept, which drops that base
			// again, along with any fragment.
			var step1 = new Uri(new Uri("http://invalid", UriKind.Absolute), baseUri);
			var combined = new Uri(step1, rel);
			return new Uri(combined.PathAndQuery, UriKind.Relative);
			}
		
		// Returns the visual parent of a Visual or Visual3D, and null for any other object.
		private static DependencyObject GetParentDependencyObject(DependencyObject d)
			{
			if (!(d is Visual || d is Visual3D))
				return null;

			return VisualTreeHelper.GetParent(d);
			}

		public static DependencyObject GetVisualParent(this Visual visual)
			{
			return VisualTreeHelper.GetParent(visual);
			}

		/// <summary>
		/// Finds the closest visual ancestor of type <typeparamref name="T"/>.
		/// </summary>
		public static T GetParent<T>(DependencyObject d) where T : class
			{
			DependencyObject current = GetParentDependencyObject(d);
			while (current != null && !(current is T))
				{
				current = GetParentDependencyObject(current);
				}
			return current as T;
			}

		public static DependencyObject FindParentInGroup(DependencyObject element, IEnumerable<DependencyObject> group)
			{
			while (element != null)
				{
				try
					{
					element = VisualTreeHelper.GetParent(element);
					// The element's own membership in the group is not checked; only its ancestors
					// are. With no match the result is null.
					if (group.Contains(element))
						break;
					}
				catch
					{
					element = null;
					break;
					}
				}

			return element;
			}

		/// <summary>
		/// Gets the value of the <see cref="DefaultValueAttribute"/> of a component's property.
		/// </summary>
		public static object GetDefaultValueFromAttribute(object component, string propertyName)
			{
			// Throws when the property does not exist or has no DefaultValueAttribute.
			return ((DefaultValueAttribute)TypeDescriptor.GetProperties(component)[propertyName]
				.Attributes[typeof(DefaultValueAttribute)]).Value;
			}
		
		public static void ExecuteOnLoad(FrameworkElement element, Action action, bool condition=false)
			{
			RoutedEventHandler handler = null;
			handler = (a, b) =>
				{
				action();
				element.Loaded -= handler;
				};
			// With condition true, the action runs immediately even when the element is not
			// loaded. The handler unsubscribes itself, so it runs at most once per subscription.
			if (element.IsLoaded || condition)
				action();
			else
				element.Loaded += handler;
			}

		public static void ExecuteOnLayoutUpdated(UIElement element, Action action)
			{
			EventHandler handler = null;
			handler = (a, b) =>
				{
				// LayoutUpdated fires for layout passes anywhere, so the handler checks this
				// element's own measure and arrange state before running and unsubscribing.
				if (element.IsMeasureValid && element.IsArrangeValid)
					{
					action();
					element.LayoutUpdated -= handler;
					}
				};
			if (element.IsMeasureValid && element.IsArrangeValid)
				action();
			else
				element.LayoutUpdated += handler;
			}

		public static IList<Adorner> GetAdornersOfDescendants(UIElement element)
			{
			IList<Adorner> result = new List<Adorner>();
			GetAdornersOfDescendants(element, result);
			return result;
			}
		
		/// <summary>
		/// Evaluates if any child element of parent satisfies criteria passed as delegate function
		/// </summary>
		public static bool AtLeastOneChildSatisfyPassedCondition<T>(DependencyObject parent, Predicate<T> condition, out T satisfiesCondition) where T : class
			{
			var parentAsT = parent as T;
			if ((parentAsT != null) && condition(parentAsT))
				{
				satisfiesCondition = parentAsT;
				return true;
				}

			// Count the visual children
			int childCount = VisualTreeHelper.GetChildrenCount(parent);

			// Go through the visual children
			for (int i = 0; i < childCount; i++)
				{
				var curChild = VisualTreeHelper.GetChild(parent, i);

				// Depth-first, with the parent tested before its children; the first match in
				// visual order is returned through the out parameter.
				if (AtLeastOneChildSatisfyPassedCondition(curChild, condition, out satisfiesCondition))
					return true;
				}
			satisfiesCondition = null;
			return false;
			}

		public static T GetNamedDescendant<T>(DependencyObject obj, string nameToFind, bool shouldAssert = true) where T : FrameworkElement
			{
			if (DebugTools.DevAssert(obj != null && nameToFind.IsNotEmpty()).Failed)
				return null;

			bool exists = AtLeastOneChildSatisfyPassedCondition(obj, (T element) => element?.Name == nameToFind, out T t);
			if (shouldAssert && !exists)
				DebugTools.FailAssertion();

			return t;
			}

		public static List<T> GetDescendantsOfType<T>(DependencyObject obj, bool recurseAllLevels = false, bool includingSelf = false)
			where T : class
			{
			if (obj.AssertNotNull().Failed)
				return null;

			var result = new List<T>();

			T ret = default(T);
			if (includingSelf)
				{
				ret = obj as T;
				if (ret != null)
					result.Add(ret);
				}

			// Without recurseAllLevels, a root that matches is not searched further, and the
			// recursion below stops at each matching child. Only the topmost matches on each
			// branch are returned.
			if ((ret == null) || recurseAllLevels)
				GetDescendantsOfType<T>(obj, result, recurseAllLevels);
			return result;
			}

		private static void GetDescendantsOfType<T>(DependencyObject obj, ICollection<T> descendantsList, bool recurseAllLevels = false)
			where T : class
			{
			if (DebugTools.DevAssert(descendantsList != null && obj != null).Failed)
				return;

			// Count the visual children
			int childCount = VisualTreeHelper.GetChildrenCount(obj);
			// Go through the visual children
			for (int i = 0; i < childCount; i++)
				{
				var curChild = VisualTreeHelper.GetChild(obj, i);

				var child = curChild as T;
				if (child != null)
					descendantsList.Add(child);

				if ((child == null) || recurseAllLevels)
					GetDescendantsOfType<T>(curChild, descendantsList, recurseAllLevels);
				}
			}

		private static void GetAdornersOfDescendants(UIElement element, ICollection<Adorner> adorners)
			{
			if (element == null)
				return;

			// Count the visual children
			int childCount = VisualTreeHelper.GetChildrenCount(element);
			// Go through the visual children
			for (int i = 0; i < childCount; i++)
				{
				var curChild = VisualTreeHelper.GetChild(element, i);

				// Children are collected before the element itself, so adorners of deeper elements
				// come first in the list.
				GetAdornersOfDescendants(curChild as UIElement, adorners);
				}

			var layer = AdornerLayer.GetAdornerLayer(element);
			if (layer == null)
				return;

			var existingAdorners = layer.GetAdorners(element);
			if(existingAdorners == null)
				return;

			existingAdorners.Each(adorners.Add);
			}

		public static IEnumerable<DependencyObject> GetVisualChildren(this DependencyObject dependencyObject)
			{
			var childrenCount = VisualTreeHelper.GetChildrenCount(dependencyObject);
			for (var i = 0; i < childrenCount; i++)
				yield return VisualTreeHelper.GetChild(dependencyObject, i);
			}

		/// <summary>
		/// Insures that input language manager is either not requested at all (OS earlier than Windows XP
		/// with East Asian language support installed]) or only once to avoid performance hit.
		/// </summary>
		public static bool EastAsianLanguagesInstalled
			{
			get
				{
				// Computed once and cached in a static for the process lifetime; input languages
				// added later are not noticed.
				if (!_eastAsianLanguagesInstalled.HasValue)
					{
					var eastAsianLanguages = new[] { "zh", "ja", "ko" };
					_eastAsianLanguagesInstalled = InputLanguageManager.Current.AvailableInputLanguages
						.OfType<CultureInfo>()
						.Any(ci=>eastAsianLanguages.Contains(ci.TwoLetterISOLanguageName));
					}

				return _eastAsianLanguagesInstalled.Value;
				}
			}

		public static bool ShouldSuspendInputMethod()
			{
			return SystemInfo.OsBeforeXp() && EastAsianLanguagesInstalled;
			}

		/// <summary>
		/// Forces <see cref="Mouse.OverrideCursor"/> to be set to <see cref="Cursors.Wait"/> while <param name="work"/> is being processed.
		/// Prevents any mouse gesture being issued by a user on the duration of <param name="work"/> and resets <see cref="Mouse.OverrideCursor"/> 
		/// to be null on the thread that involved this method. 
		/// </summary>
		public static void DoWork(Action work)
			{
			Mouse.OverrideCursor = Cursors.Wait;
			try
				{
				work();
				}
			finally
				{
				Mouse.OverrideCursor = null;
				}
			}

		public static IEnumerable<T> GetVisualDescendantsBreadthFirstOfType<T>(this DependencyObject dependencyObject)
			{
			var queue = new Queue<DependencyObject>();
			queue.Enqueue(dependencyObject);
			// Yields matching descendants level by level, excluding the root itself. Every child
			// is enqueued, so matching nodes are searched into as well.
			while (queue.IsNotEmpty())
				{
				var obj = queue.Dequeue();
				foreach (var childObj in obj.GetVisualChildren())
					{
					if (childObj is T t)
						yield return t;
					queue.Enqueue(childObj);
					}
				}
			}

		public static string ApplicationName
			{
			get
				{
				if(LicenseManager.Instance != null)
					{
					if(ApplicationVariant.IsEngNbPlus == true)
						return "Creo+ Engineering Notebook";
					if(ApplicationVariant.IsEngNb == true)
						return "Creo Engineering Notebook";
					}
				return string.Join(" ", "VALBEZA Mathcad", XmlWorksheetData.AppVersionName);
				}
			}

		public static string ProductName
			{
			get
				{
				if(LicenseManager.Instance != null)
					{
					if(ApplicationVariant.IsEngNbPlus == true)
						return "Creo+ Engineering Notebook";
					if(ApplicationVariant.IsEngNb == true)
						return "Creo Engineering Notebook";
					}
				return "VALBEZA Mathcad";
				}
			}

		public static string ApplicationFullName
			{
			get
				{
				// Without a licence manager, the name comes from ApplicationName, which includes
				// the version. Otherwise it depends on the licence type and main-window resources;
				// a null main window gives null.
				return LicenseManager.Instance == null
					? ApplicationName
					: GetApplicationFullName(LicenseManager.Instance.LicenseType, Application.Current.MainWindow);
				}
			}

		public static string GetApplicationFullName(LicenseType licenseType, FrameworkElement resourcesElement)
			{
			if (resourcesElement == null)
				return null;
			var version = XmlWorksheetData.AppVersionName;
			if(LicenseManager.Instance != null)
				{
				if(ApplicationVariant.IsEngNbPlus == true)
					return "Creo+ Engineering Notebook";
				if(ApplicationVariant.IsEngNb == true)
					return "Creo Engineering Notebook";
				}
			// The Creo variant checks above take precedence over the licence type whenever a
			// licence manager exists. Unknown licence types fall back to the commercial name and
			// raise a debug assertion.
			switch (licenseType)
				{
				case LicenseType.NoLicense:
				case LicenseType.Trial:
					var expressName = resourcesElement.TryFindResource(ApplicationExpressNameResourceKey) as string;
					return string.Join(" ", "VALBEZA Mathcad", expressName, version);
				case LicenseType.EducationSub:
				case LicenseType.EducationTerm:
				case LicenseType.Education:
					var academicName = resourcesElement.TryFindResource(ApplicationAcademicNameResourceKey) as string;
					return string.Join(" ", "VALBEZA Mathcad", version, academicName);

				case LicenseType.CommercialSub:
				case LicenseType.CommercialTerm:
				case LicenseType.Commercial:
					return string.Join(" ", "VALBEZA Mathcad", version);

				default:
					var fullName = string.Join(" ", "VALBEZA Mathcad", version);
					DebugTools.FailAssertion(licenseType.ToString());
					return fullName;
				}
			}

		/// <summary>
		/// Main window should receive keyboard messages (ALT+S,s). Hacky way to imitate.
		/// Should not break anything but let's monitor it anyway for a while.
		/// </summary>
		public static void SetMostRecentInputDeviceToKeyboardDevice()
			{
			// Sets a non-public InputManager field through reflection. If the field name does not
			// exist, the [0] index throws IndexOutOfRangeException rather than returning null.
			var inputManager = typeof(InputManager).GetMember("_mostRecentInputDevice", MemberTypes.Field,
				BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance)[0] as FieldInfo;
			if (inputManager != null)
				{
				inputManager.SetValue(InputManager.Current, InputManager.Current.PrimaryKeyboardDevice);
				}
			}

		/// <summary>
		/// Sets <see cref="FrameworkElement"/> to defaults by <param name="defaultValue"/>
		/// preserving binding state if there is any.
		/// </summary>
		/// <param name="element"><see cref="FrameworkElement"/> that should be kept in defaults as bound as it is.</param>
		/// <param name="dependencyProperty"><see cref="DependencyProperty"/> by which <param name="element"/> is managing its binding.</param>
		public static void ClearValuePreserveBinding(FrameworkElement element, DependencyProperty dependencyProperty, object defaultValue)
			{
			// A local SetValue on a bound property would replace the binding, so a bound property
			// takes the default as its current value and keeps the binding; otherwise the local
			// value is cleared and the default or inherited value applies.
			if (BindingOperations.IsDataBound(element, dependencyProperty))
				element.SetCurrentValue(dependencyProperty, defaultValue);
			else
				element.ClearValue(dependencyProperty);
			}

		/// <summary>
		/// Checks if a <see cref="DependencyObject"/> is loaded; null if this cannot be determined.
		/// </summary>
		public static bool? IsLoaded(DependencyObject depObj)
			{
			switch(depObj)
				{
				case FrameworkElement fe:
					return fe.IsLoaded;
				case FrameworkContentElement fce:
					return fce.IsLoaded;
				case IFrameworkInputElement ife:
					DebugTools.FailAssertion(ife.GetType().Name);
					break;
				}
			return null;
			}

		/// <summary>
		/// Checks that visual <see cref="DependencyObject"/> has its state updated which ensures that it is visible.
		/// </summary>
		public static bool? IsVisibleValid(DependencyObject depObj)
			{
			switch(depObj)
				{
				case FrameworkElement fe:
					return !fe.IsVisible || fe.IsMeasureValid && fe.IsArrangeValid;
				case FrameworkContentElement _:
					return true;
				case IFrameworkInputElement ife:
					DebugTools.FailAssertion(ife.GetType().Name);
					break;
				}
			return null;
			}

		/// <summary>
		/// Checks that all loaded nodes of a visual tree of a <see cref="DependencyObject"/> have their state updated.
		/// </summary>
		/// <param name="root"><see cref="UIElement"/> instance that roots visual tree.</param>
		/// <param name="isTreeFullyLoaded">True when every node of the tree was reached as loaded.</param>
		public static bool IsVisualTreeFullyUpdated(UIElement root, out bool isTreeFullyLoaded)
			{
			var queue = new Queue<DependencyObject>();
			queue.Enqueue(root);
			// Loaded may come true eventually later
			// All visible nodes should be arranged and measured
			var allVisualsUpdated = true;
			// Walks breadth-first and stops at the first node whose IsLoaded is false; a null
			// result (unknown element kind) lets the walk continue. Nodes left in the queue mean
			// part of the tree was not reached as loaded, so isTreeFullyLoaded becomes false.
			while (queue.IsNotEmpty() && IsLoaded(queue.Peek()) != false)
				{
				var node = queue.Dequeue();
				// Invisible FrameworkElements count as valid even with stale layout; only visible
				// ones must have both measure and arrange valid.
				allVisualsUpdated = allVisualsUpdated && IsVisibleValid(node) != false;
				for (var i = 0; i < VisualTreeHelper.GetChildrenCount(node); i++)
					queue.Enqueue(VisualTreeHelper.GetChild(node, i));
				}
			isTreeFullyLoaded = queue.IsNullOrEmpty();
			return isTreeFullyLoaded && allVisualsUpdated;
			}

		/// <summary>
		/// Opens the printout popup and waits until its visual tree is fully updated.
		/// </summary>
		public static void CreateVisualTreeForPrinting(Popup popup, long maxUpdateLayoutTimeMsec)
			{
			DebugTools.LogData("WpfUtils.CreateVisualTreeForPrinting: Enter");
			DebugTools.DevAssert(!popup.IsOpen);
			// Pumps the queue down to Loaded priority before opening the popup, so pending Loaded
			// work has run before the tree is first inspected.
			DoEvents(Dispatcher.CurrentDispatcher, DispatcherPriority.Loaded);
			popup.IsOpen = true;
			var numOfAttempts = 1;
			var nLoadingAttempts = 1;
			var totalLoadingAttempts = 1;

			var stopwatch = new Stopwatch();
			stopwatch.Start();

			// Falls back to the resource key itself as the message text when the resource cannot
			// be found, so the question is never shown with a null message.
			var message = (popup.Child as FrameworkElement)?.TryFindResource(WaitToPrintoutReadyKey) as string;
			if (message.AssertNotNull().Failed)
				message = WaitToPrintoutReadyKey;

			while (true)
				{
				var isTreeLoaded = IsVisualTreeFullyUpdated(popup.Child, out var isTreeFullyLoaded);
				// Stops as soon as the whole tree is loaded and laid out, or when the user
				// declines to keep waiting after the time limit.
				if (isTreeLoaded || !IsWaitingForPrintoutReady(stopwatch, maxUpdateLayoutTimeMsec, isTreeFullyLoaded, numOfAttempts,
					ref nLoadingAttempts, ref totalLoadingAttempts, message))
					break;

				// On second attempt forcedly invalidate layout if it is render-only Visual remains in invalid state on UpdateLayout.
				if (!isTreeFullyLoaded && nLoadingAttempts <= 2)
					{
					nLoadingAttempts++;
					// Toggling Width between 0 and 1 changes a layout-affecting property, which
					// invalidates measure so the next UpdateLayout has to redo layout. This is
					// done at most twice per loading round, because nLoadingAttempts is reset to 1
					// only when the user chooses to keep waiting.
					popup.Width = popup.Width == 0 ? 1 : 0;
					}
				popup.UpdateLayout();
				numOfAttempts++;
				}

			if (stopwatch.IsRunning)
				stopwatch.Stop();
			// Each pass with an incomplete tree adds one here, so more than two such passes trips
			// this debug assertion.
			Debug.Assert(totalLoadingAttempts <= 2);
			}

		static bool IsWaitingForPrintoutReady(Stopwatch stopwatch, in long maxUpdateLayoutTimeMsec, in bool isTreeLoaded,
			in int attemptNumber, ref int nLoadingAttempts, ref int totalLoadingAttempts, string message)
			{
			if (!isTreeLoaded)
				totalLoadingAttempts++;

			// The first four attempts always retry, whatever the elapsed time, so the question
			// message can only appear from the fifth pass onward.
			if (attemptNumber <= 4)
				return true;

			bool? shouldTryAgain = null;
			// Past the limit the stopwatch is reset before the modal question, so time spent in
			// the message box is not counted. It restarts only if the user answers Yes; on No it
			// stays stopped and the loop exits.
			if (stopwatch.ElapsedMilliseconds > maxUpdateLayoutTimeMsec)
				{
				stopwatch.Reset();
				shouldTryAgain = DisplayQuestionMessage(message) == MessageBoxResult.Yes;
				if (shouldTryAgain.GetValueOrDefault())
					{
					nLoadingAttempts = 1;
					stopwatch.Start();
					}
				}

			// Under the time limit shouldTryAgain stays null, so waiting continues without asking
			// the user.
			return shouldTryAgain == null || shouldTryAgain == true;
			}

		static MessageBoxResult DisplayQuestionMessage(string message)
			{
			return AppServiceRegistry.GetService<IMessageBoxManager>().ShowCriticalQuestionMessage
				(Application.Current.MainWindow, message, ApplicationFullName, MessageBoxButton.YesNo);
			}
		}
	}
