/*
 * Applies text styles to the elements of a WPF flow document. SetTextStyleAndBind turns a
 * TextStyleData into a TextStyle and runs three steps in order: list markers and document
 * background through an optional RichTextBox, font properties on the element, then indent,
 * alignment and margin on the nearest List or Paragraph. It then stores the key in the inheritable
 * StyleKey attached property. When isApply is false, a property is written only if the style's
 * IsModifyProperty check on the current value returns false. TextStyleData instances share a
 * static StyleChanged event, so updating one style rebuilds every subscribed style whose BaseOnKey
 * matches its key.
 */
using Valbeza.Core;
using Valbeza.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace Valbeza
{
	public static class TextElementAttachedProperties
	{
		#region Fields

		/// <summary>
		/// SetStyleKey stores this value instead whenever the given key is null or empty, so keys
		/// written through it are never empty.
		/// </summary>
		public const string DefaultTextStyle = "Normal";

		private static readonly Type TypeOfThis = typeof(TextElementAttachedProperties);

		/// <summary>
		/// Registered with Inherits, so GetStyleKey on a descendant inline with no local value
		/// returns its ancestor's key; the default is null.
		/// </summary>
		public static DependencyProperty StyleKeyProperty = DependencyProperty.RegisterAttached("StyleKey", typeof(string), TypeOfThis, new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

		/// <summary>
		/// Passed only to the font size comparison; the other properties are compared without a
		/// tolerance.
		/// </summary>
		private const double FONT_SIZE_TOLERANCE = 0.0001;

		#endregion Fields

		#region Methods

		/// <summary>
		/// Acts only when the element has a local StyleKey and the new value is null; clearing it
		/// lets the element read the key from an ancestor again.
		/// </summary>
		private static void HandleTextStyleDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is FrameworkContentElement element && element.HasLocalValue(StyleKeyProperty) && e.NewValue == null)
			{
				ClearTextStyleData(element);
			}
		}

		/// <summary>
		/// ClearValue removes only the local value, so the element falls back to an inherited key
		/// or the null default.
		/// </summary>
		public static void ClearTextStyleData(DependencyObject element)
		{
			element.ClearValue(StyleKeyProperty);
		}

		public static string GetStyleKey(DependencyObject element)
		{
			return element.GetValue(StyleKeyProperty) as string;
		}

		public static void SetStyleKey(DependencyObject element, string value)
		{
			if (value.IsNullOrEmpty())
			{
				value = DefaultTextStyle;
			}
			element.SetValue(StyleKeyProperty, value);
		}

		/// <summary>
		/// Inputs that are not FrameworkContentElement are ignored. The marker step runs first
		/// because it may select all text and toggle lists. The paragraph step then looks up its
		/// List or Paragraph ancestor only after those changes.
		/// </summary>
		public static void SetTextStyleAndBind(DependencyObject element, TextStyleData styleData, bool isApply, bool isSelected, RichTextBox rtb = null)
		{
			if (!(element is FrameworkContentElement element1))
			{
				return;
			}
			if (styleData != null)
			{
				// Tag receives the key unchanged, while the SetStyleKey call at the end swaps a
				// null or empty key for DefaultTextStyle.
				element1.Tag = styleData.StyleKey;
				var textStyle = new TextStyle(styleData, true);
				SetTextStyleOnTextRegion(element1, textStyle, isApply, isSelected, rtb);
				SetTextStyleOnElement(element1, textStyle, isApply, isSelected);
				SetTextStyleOnParagraph(element1, textStyle, isApply, isSelected);
				SetStyleKey(element1, styleData.StyleKey);
			}
			else
			{
				// Without style data only Style is cleared; Tag, StyleKey and font values set
				// earlier stay on the element.
				element1.ClearValue(FrameworkElement.StyleProperty);
			}
		}

		/// <summary>
		/// For each property, a value present in the style is written when isApply is true or when
		/// IsModifyProperty returns false for the current value. An absent property is reset to a
		/// fixed default when IsDeletedProperty reports it, and most writes are repeated on the
		/// enclosing List's parent.
		/// </summary>
		public static void SetTextStyleOnElement(FrameworkContentElement element, ITextStyle textStyle, bool isApply, bool isSelected)
		{
			var parentList = element.FindLogicalAncestor<List>();

			// A Run sitting directly in a Paragraph inside a List changes only itself; any other
			// element inside a List also mirrors its writes onto the List's parent.
			if (element is Run && ((FrameworkContentElement)element).Parent is Paragraph && parentList != null)
			{
				parentList = null;
			}
			// Font Family
			if (textStyle.FontFamily != null)
			{
				if (isApply || !textStyle.IsModifyProperty(TextElement.FontFamilyProperty.Name, element.GetValue(TextElement.FontFamilyProperty)))
				{
					element.SetValue(TextElement.FontFamilyProperty, textStyle.FontFamily);
					parentList?.Parent.SetValue(TextElement.FontFamilyProperty, textStyle.FontFamily);
				}
			}

			// Font Size
			if (textStyle.FontSize.HasValue)
			{
				// Elements implementing ICustomFontSizeOwner are compared through
				// FontSizeForReport rather than their FontSize dependency value.
				double fontSizeForReport = element is ICustomFontSizeOwner customFontSizeOwner ? customFontSizeOwner.FontSizeForReport : (double)element.GetValue(TextElement.FontSizeProperty);

				if (isApply || !textStyle.IsModifyProperty(TextElement.FontSizeProperty.Name, fontSizeForReport, FONT_SIZE_TOLERANCE))
				{
					element.SetValue(TextElement.FontSizeProperty, textStyle.FontSize);
					parentList?.Parent.SetValue(TextElement.FontSizeProperty, textStyle.FontSize);
				}
			}
			else if (textStyle.IsDeletedProperty(TextElement.FontSizeProperty.Name, (double)element.GetValue(TextElement.FontSizeProperty)))
			{
				// The fallback size is 11 points, converted to device-independent pixels before it
				// is set.
				element.SetValue(TextElement.FontSizeProperty, WpfUtils.PointsToDips(11));
				parentList?.Parent.SetValue(TextElement.FontSizeProperty, WpfUtils.PointsToDips(11));
			}

			// Font Weight
			if (textStyle.FontWeight.HasValue)
			{
				if (isApply || !textStyle.IsModifyProperty(TextElement.FontWeightProperty.Name, element.GetValue(TextElement.FontWeightProperty)))
				{
					element.SetValue(TextElement.FontWeightProperty, textStyle.FontWeight);
					parentList?.Parent.SetValue(TextElement.FontWeightProperty, textStyle.FontWeight);
				}
			}
			else if (textStyle.IsDeletedProperty(TextElement.FontWeightProperty.Name, element.GetValue(TextElement.FontWeightProperty)))
			{
				element.SetValue(TextElement.FontWeightProperty, System.Windows.FontWeights.Normal);
				parentList?.Parent.SetValue(TextElement.FontWeightProperty, System.Windows.FontWeights.Normal);
			}

			// Font Style
			if (textStyle.FontStyle.HasValue)
			{
				if (isApply || !textStyle.IsModifyProperty(TextElement.FontStyleProperty.Name, element.GetValue(TextElement.FontStyleProperty)))
				{
					element.SetValue(TextElement.FontStyleProperty, textStyle.FontStyle);
					parentList?.Parent.SetValue(TextElement.FontStyleProperty, textStyle.FontStyle);
				}
			}
			else if (textStyle.IsDeletedProperty(TextElement.FontStyleProperty.Name, element.GetValue(TextElement.FontStyleProperty)))
			{
				element.SetValue(TextElement.FontStyleProperty, System.Windows.FontStyles.Normal);
				parentList?.Parent.SetValue(TextElement.FontStyleProperty, System.Windows.FontStyles.Normal);
			}

			// Background
			if (textStyle.Background != null)
			{
				if (isApply || !textStyle.IsModifyPropertyString(TextElement.BackgroundProperty.Name, element.GetValue(TextElement.BackgroundProperty)))
				{
					element.SetValue(TextElement.BackgroundProperty, textStyle.Background);
					parentList?.Parent.SetValue(TextElement.BackgroundProperty, textStyle.Background);
				}
			}
			else if (textStyle.IsDeletedProperty(TextElement.BackgroundProperty.Name, element.GetValue(TextElement.BackgroundProperty)))
			{
				element.SetValue(TextElement.BackgroundProperty, null);
				parentList?.Parent.SetValue(TextElement.BackgroundProperty, null);
			}

			// Foreground
			if (textStyle.Foreground != null && !(element.Parent is Hyperlink))
			{
				if (isApply || !textStyle.IsModifyPropertyString(TextElement.ForegroundProperty.Name, element.GetValue(TextElement.ForegroundProperty)))
				{
					element.SetValue(TextElement.ForegroundProperty, textStyle.Foreground);
					parentList?.Parent.SetValue(TextElement.ForegroundProperty, textStyle.Foreground);
				}
			}
			else if (textStyle.IsDeletedProperty(TextElement.ForegroundProperty.Name, element.GetValue(TextElement.ForegroundProperty)) && !isApply && !(element.Parent is Hyperlink))
			{
				element.SetValue(TextElement.ForegroundProperty, (new SolidColorBrush(Colors.Black)));
				parentList?.Parent.SetValue(TextElement.ForegroundProperty, (new SolidColorBrush(Colors.Black)));
			}

			// Font Variants
			if (textStyle.FontVariants.HasValue)
			{
				// Variants are written whenever the style has them, with no modification check and
				// no mirroring to the list parent.
				element.SetValue(Typography.VariantsProperty, textStyle.FontVariants.Value);
			}

			// Text Decorations
			if (textStyle.TextDecorations != null && textStyle.TextDecorations.Count >= 0 | isApply)
			{
				// Decorations written here are not mirrored to the list parent; only the null
				// reset below is.
				if (isApply || !textStyle.IsModifyPropertyCollection(Inline.TextDecorationsProperty.Name, (TextDecorationCollection)element.GetValue(Inline.TextDecorationsProperty)))
				{
					element.SetValue(Inline.TextDecorationsProperty, textStyle.TextDecorations);
				}
			}
			else if (textStyle.IsDeletedProperty(Inline.TextDecorationsProperty.Name, element.GetValue(Inline.TextDecorationsProperty)))
			{
				element.SetValue(Inline.TextDecorationsProperty, null);
				parentList?.Parent.SetValue(Inline.TextDecorationsProperty, null);
			}
		}

		/// <summary>
		/// Targets the nearest List ancestor and falls back to the nearest Paragraph, so paragraph
		/// settings cover the whole list when the element is inside one. Nothing happens when
		/// neither exists.
		/// </summary>
		private static void SetTextStyleOnParagraph(FrameworkContentElement element, ITextStyle textStyle, bool isApply, bool isSelected)
		{
			FrameworkContentElement parentProp = element.FindLogicalAncestor<List>();
			parentProp ??= element.FindLogicalAncestor<Paragraph>();

			if (parentProp != null)
			{
				if (textStyle.TextIndent.HasValue)
				{
					// Operator precedence makes this isApply || (parent is Paragraph && check
					// passes), so outside apply mode a Run nested in a Span never updates the
					// indent.
					if (isApply || element.Parent is Paragraph p && !textStyle.IsModifyProperty(Paragraph.TextIndentProperty.Name, p.GetValue(Paragraph.TextIndentProperty)))
					{
						parentProp.SetValue(Paragraph.TextIndentProperty, textStyle.TextIndent);
					}
				}
				else if (textStyle.IsDeletedProperty(Paragraph.TextIndentProperty.Name, parentProp.GetValue(Paragraph.TextIndentProperty)))
				{
					parentProp.SetValue(Paragraph.TextIndentProperty, 0.0);
				}

				if (textStyle.TextAlignment.HasValue)
				{
					// The check reads the alignment the element itself resolves to, but the write
					// goes to the List or Paragraph.
					if (isApply || !textStyle.IsModifyProperty(Block.TextAlignmentProperty.Name, element.GetValue(Block.TextAlignmentProperty)))
					{
						parentProp.SetValue(Block.TextAlignmentProperty, textStyle.TextAlignment);
					}
				}
				else if (textStyle.IsDeletedProperty(Block.TextAlignmentProperty.Name, element.GetValue(Block.TextAlignmentProperty)))
				{
					parentProp.SetValue(Block.TextAlignmentProperty, System.Windows.TextAlignment.Left);
				}

				if (textStyle.Margin.HasValue)
				{
					// The margin is written whenever the style has one, with no modification
					// check.
					parentProp.SetValue(Block.MarginProperty, textStyle.Margin);
				}
			}
		}

		/// <summary>
		/// Handles two cases, bullets (Disc) and numbering (Decimal). A case matches when the style
		/// removes that marker from a List that has it, or asks for it on a Paragraph or a List
		/// with another marker. An existing List has its MarkerStyle set in place, and a Paragraph
		/// is toggled through the editing command.
		/// </summary>
		private static void SetTextStyleMarker(FrameworkContentElement element, ITextStyle textStyle, bool isApply, bool isSelected, Block block, RichTextBox rtb = null)
		{
			if ((textStyle.MarkerStyle == TextMarkerStyle.None && block is List { MarkerStyle: TextMarkerStyle.Disc }) ||
			(textStyle.MarkerStyle == TextMarkerStyle.Disc && (block is Paragraph || block is List { MarkerStyle: not TextMarkerStyle.Disc })))
			{

				// In this check a Paragraph counts as having marker None.
				if (!isApply && textStyle.IsModifyProperty(List.MarkerStyleProperty.Name, (block as List)?.MarkerStyle ?? TextMarkerStyle.None))
				{
					return;
				}
				if (block is List list)
				{
					list.MarkerStyle = textStyle.MarkerStyle.Value;
				}
				else EditingCommands.ToggleBullets.Execute(null, rtb);
			}
			else if ((textStyle.MarkerStyle == TextMarkerStyle.None && block is List { MarkerStyle: TextMarkerStyle.Decimal }) ||
			(textStyle.MarkerStyle == TextMarkerStyle.Decimal && (block is Paragraph || block is List { MarkerStyle: not TextMarkerStyle.Decimal })))
			{
				if (!isApply && textStyle.IsModifyProperty(List.MarkerStyleProperty.Name, (block as List)?.MarkerStyle ?? TextMarkerStyle.None))
				{
					return;
				}
				if (block is List list)
				{
					list.MarkerStyle = textStyle.MarkerStyle.Value;
				}
				else
				{
					EditingCommands.ToggleNumbering.Execute(null, block);
				}
			}
		}

		/// <summary>
		/// Does nothing without a RichTextBox. In apply mode only the element's nearest List or
		/// Paragraph is processed, after selecting all text if a marker is being added to a
		/// selection. Otherwise every top-level block is visited.
		/// </summary>
		private static void SetTextStyleOnTextRegion(FrameworkContentElement element, ITextStyle textStyle, bool isApply, bool isSelected, RichTextBox rtb = null)
		{
			if (rtb != null)
			{
				if (textStyle.MarkerStyle != null)
				{
					if (isApply)
					{
						if (textStyle.MarkerStyle != TextMarkerStyle.None && isSelected)
						{
							rtb.SelectAll();
						}
						Block parentProp = element.FindLogicalAncestor<List>();
						parentProp ??= element.FindLogicalAncestor<Paragraph>();
						SetTextStyleMarker(element, textStyle, isApply, isSelected, parentProp, rtb);
					}
					else
					{
						// The blocks are copied first because the toggle commands can replace
						// blocks while the loop runs.
						foreach (var block in rtb.Document.Blocks.ToList())
						{
							SetTextStyleMarker(element, textStyle, isApply, isSelected, block, rtb);
						}
					}
				}
				else if (rtb.Document.Blocks.LastBlock is List { MarkerStyle: TextMarkerStyle.Disc } && textStyle.IsDeletedProperty(TextFormat.MarkerStyleProperty.Name, TextMarkerStyle.Disc))
				{
					EditingCommands.ToggleBullets.Execute(null, rtb);
				}
				else if (rtb.Document.Blocks.LastBlock is List { MarkerStyle: TextMarkerStyle.Decimal } && textStyle.IsDeletedProperty(TextFormat.MarkerStyleProperty.Name, TextMarkerStyle.Decimal))
				{
					EditingCommands.ToggleNumbering.Execute(null, rtb);
				}

				//Background
				if (textStyle.Background != null)
				{
					// Writes the document background when applying to a selection. Outside apply
					// mode it writes only when the document already has a non-transparent solid
					// background whose value passes the check.
					if ((isSelected & isApply) || rtb.Document.Background is SolidColorBrush documentBackground && documentBackground.Color != Colors.Transparent && !isApply && !textStyle.IsModifyPropertyString(TextElement.BackgroundProperty.Name, rtb.Document.GetValue(TextElement.BackgroundProperty)))
					{
						rtb.Document.SetValue(TextElement.BackgroundProperty, textStyle.Background);
					}
				}
			}
		}

		#endregion Methods
	}

	/// <summary>
	/// Holds a named WPF Style under StyleKey, with an optional BaseOnKey naming the style it
	/// derives from; Style and StyleName are stored as dependency properties on the instance.
	/// </summary>
	public class TextStyleData : DependencyObject
	{
		#region Fields

		private static readonly Type _typeOfThis = typeof(TextStyleData);

		public static DependencyProperty StyleProperty = DependencyProperty.Register("Style", typeof(Style), _typeOfThis);
		public static DependencyProperty StyleNameProperty = DependencyProperty.Register("StyleName", typeof(string), _typeOfThis);

		/// <summary>
		/// Null until UpdateStyle first runs; afterwards it holds a copy of the style that was
		/// replaced.
		/// </summary>
		private Style _oldStyle;

		#endregion Fields

		#region Events

		/// <summary>
		/// Static, so one raise reaches every instance built by the parameterized constructor,
		/// which subscribes each of them.
		/// </summary>
		public static event Delegate1<TextStyleData> StyleChanged;

		#endregion Events

		#region Methods

		public void UpdateStyle(string name, Style style, string basedOnKey, Style basedOnOldStyle)
		{
			// The copy is taken before Style is replaced, so OldStyle keeps the previous setters,
			// now based on the caller's old base style.
			_oldStyle = TextStyleBase.CloneStyle(Style);
			_oldStyle.BasedOn = basedOnOldStyle;
			Style = style;
			StyleName = name;
			BaseOnKey = basedOnKey;
			
			// Raised after the new Style is set, so instances whose BaseOnKey matches this key
			// rebuild on top of the updated style.
			StyleChanged?.Invoke(this);
		}

		public override string ToString()
		{
			return StyleName;
		}

		#endregion Methods

		#region Properties

		public Style OldStyle { get { return _oldStyle; } }

		internal static Style GetStyle(DependencyObject element)
		{
			return element.GetValue(StyleProperty) as Style;
		}

		internal static void SetStyle(DependencyObject element, Style value)
		{
			element.SetValue(StyleProperty, value);
		}

		internal static string GetStyleName(DependencyObject element)
		{
			return element.GetValue(StyleNameProperty) as string;
		}

		internal static void SetStyleName(DependencyObject element, string value)
		{
			element.SetValue(StyleNameProperty, value);
		}

		#endregion Properties

		#region Constructors

		public TextStyleData(string name, string key, Style style, string baseOnKey = null)
		{
			StyleKey = key;
			// The key doubles as the display name when no name is given.
			StyleName = name ?? key;
			Style = style;
			BaseOnKey = baseOnKey;

			StyleChanged += BasedOnStyleChanged;
		}

		/// <summary>
		/// Creates a new Style with the same target type, based on the changed style, and copies
		/// this style's own plain Setter entries into it. Other SetterBase kinds are left out by
		/// OfType.
		/// </summary>
		private void BasedOnStyleChanged(TextStyleData basedOn)
		{
			if (BaseOnKey == basedOn.StyleKey)
			{
				var style = new Style(Style.TargetType, basedOn.Style);

				foreach (var setter in Style.Setters.OfType<Setter>())
				{
					style.Setters.Add(new Setter(setter.Property, setter.Value));
				}

				Style = style;
			}
		}

		/// <summary>
		/// Leaves Style null and does not subscribe to StyleChanged, so such instances never
		/// rebuild on base changes.
		/// </summary>
		public TextStyleData()
		{
			StyleKey = string.Empty;
			StyleName = string.Empty;
			BaseOnKey = string.Empty;
		}

		#endregion Constructors

		#region Other

		public string StyleName
		{
			get { return GetStyleName(this); }
			set { SetStyleName(this, value); }
		}

		public string StyleKey { get; private set; }
		public string BaseOnKey { get; set; }

		public Style Style
		{
			get { return GetStyle(this); }
			set { SetStyle(this, value); }
		}

		/// <summary>
		/// Recurses into BasedOn first, so a derived setter overwrites a base entry with the same
		/// property name. For example, a base FontSize marked inherited is replaced by the style's
		/// own FontSize marked not inherited. FontSize values are converted from DIPs to points and
		/// rounded to one decimal.
		/// </summary>
		public Dictionary<string, TextStylePropertyInfoExt> GetSettersInternal(Style textStyle, Dictionary<string, TextStylePropertyInfoExt> setterCollection, bool isInherited = false)
		{
			if (textStyle.BasedOn != null)
			{
				GetSettersInternal(textStyle.BasedOn, setterCollection, true);
			}
			foreach (var setter in textStyle.Setters.OfType<Setter>())
			{
				var value = setter.Value;
				if (setter.Property.Name == "FontSize")
				{
					value = Math.Round(WpfUtils.DipsToPoints((double)value), 1);
				}
				setterCollection[setter.Property.Name] = new TextStylePropertyInfoExt(isInherited, value);
			}

			return setterCollection;
		}
		#endregion
	}

	/// <summary>
	/// Forwards style updates and new-style requests to whoever subscribed; with no subscribers
	/// both calls do nothing.
	/// </summary>
	public class TextStyleChangedHandler : ITextStyleChangedHandler
	{
		#region Events

		public event Delegate1<ICollection<TextStyleData>> StyleChanged;
        public event Delegate1<TextFormat> StyleCreateRequest;

		#endregion Events

		#region Methods

		public void UpdateStyle(ICollection<TextStyleData> textStyles)
		{
			StyleChanged?.Invoke(textStyles);
		}

        public void CreateNewStyle(TextFormat textFormat)
        {
            StyleCreateRequest?.Invoke(textFormat);
            
        }

		#endregion Methods
	}
}
