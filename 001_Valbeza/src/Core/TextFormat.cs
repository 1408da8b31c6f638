/*
 * Captures one set of character and paragraph formatting values as WPF dependency properties, so a
 * single object can describe the format of a selection, a style, a text box or a whole flow
 * document. Values come in through the constructors, which read a TextRange, a FlowDocument, a
 * TextBox, a Style or another instance. They go out through ApplyTextFormat,
 * ApplyAllTextFormatValuesToControl and the static SetTextFormat overloads. Where the runs of a
 * range disagree, the Mixed flags record it while the property itself keeps a neutral or earlier
 * value. Two instances can be merged with UpdateAccordingTo or with the two-format constructor,
 * and the change callbacks raise FormatChanged and PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Valbeza.Undo;
using Valbeza.Wpf;
using TextRange = System.Windows.Documents.TextRange;

namespace Valbeza.Core
{
    /// <summary>
    /// Each formatting value lives in a dependency property that shares its identity with the
    /// matching TextElement, Block, List, Paragraph or Typography property through AddOwner. The
    /// same key can therefore be passed straight to TextRange.ApplyPropertyValue or
    /// FlowDocument.SetValue. The Mixed flags are plain CLR state, not dependency properties.
    /// </summary>
    public class TextFormat : DependencyObject, ICloneable, ITextStyleObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Lists the WPF text properties, at character and block level, that make up clearable
        /// formatting.
        /// </summary>
        public static DependencyProperty[] ClearFormatPropsList = {
            TextElement.ForegroundProperty,
            TextElement.FontFamilyProperty,
            TextElement.FontWeightProperty,
            TextElement.FontStyleProperty,
            TextElement.FontSizeProperty,
            TextElement.BackgroundProperty,
            Inline.TextDecorationsProperty,
            Block.MarginProperty,
        };

        /// <summary>
        /// Size in points that SetDefaults uses, and that UpdateTextFormat(Style) uses before a
        /// style's own size is applied. FontSize itself is stored in the units that
        /// FontSizeInPoints converts from.
        /// </summary>
        public const double DefaultFontSizeInPoints = 11;
        /// <summary>
        /// Tolerance for comparing two FontSize doubles in the two-format constructor. For example,
        /// 14.666666666 and 14.6666666665 differ by 5e-10, which is below 1e-9, so they do not
        /// count as mixed.
        /// </summary>
        private const double FontSizeAccuracy = 1e-9;

        /// <summary>
        /// Family name that SetDefaults gives every new instance.
        /// </summary>
        public const string DefaultTextFormatFontFamiliy = "Tahoma";

        #region Dependency properties

        /// <summary>
        /// Most of these keys are AddOwner aliases of the built-in WPF text properties.
        /// TextAlignmentExt, StyleKey and Name are registered only for this class, in the static
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty;
        public static readonly DependencyProperty FontSizeProperty;
        public static readonly DependencyProperty FontWeightProperty;
        public static readonly DependencyProperty FontStyleProperty;
        public static readonly DependencyProperty TextDecorationsProperty;
        public static readonly DependencyProperty VariantsProperty;
        public static readonly DependencyProperty BackgroundProperty;
        public static readonly DependencyProperty ForegroundProperty;
        public static readonly DependencyProperty MarginProperty;
        public static readonly DependencyProperty TextAlignmentProperty;
        public static readonly DependencyProperty TextAlignmentExtProperty;
        public static readonly DependencyProperty StyleKeyProperty;
        public static readonly DependencyProperty NameProperty;
        public static readonly DependencyProperty MarkerStyleProperty;
        public static readonly DependencyProperty TextIndentProperty;

        #endregion

        /// <summary>
        /// Shared instance created at the end of the static constructor, holding the SetDefaults
        /// values.
        /// </summary>
        public static readonly TextFormat DefaultTextFormat;
        /// <summary>
        /// Backing field for MixedFontSize, so that the flag can notify FontSizeInPoints listeners
        /// when it flips.
        /// </summary>
        private bool _mixedFontSize;
        /// <summary>
        /// Attached, inheriting property registered on RichTextBox, so a TextFormat set on a box
        /// flows down to the box's descendants in the element tree.
        /// </summary>
        public static readonly DependencyProperty TextFormatProperty;

        #region Constructors

        /// <summary>
        /// DefaultTextFormat must be created after every registration here, because its constructor
        /// runs SetDefaults, which writes through all of these keys.
        /// </summary>
        static TextFormat()
        {
            // These three keys have no change callback, so writing them never raises
            // FormatChanged.
            TextAlignmentExtProperty = DependencyProperty.Register("TextAlignmentExt", typeof(TextAlignmentExt), typeof(TextFormat));
            StyleKeyProperty = DependencyProperty.Register("StyleKey", typeof(string), typeof(TextFormat));
            NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(TextFormat));
            TextFormatProperty = DependencyProperty.RegisterAttached(
                "TextFormat",
                typeof(TextFormat),
                typeof(RichTextBox),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.Inherits));

            // Margin, MarkerStyle and TextIndent are added without a change callback, so setting
            // them raises no FormatChanged either.
            MarginProperty = Block.MarginProperty.AddOwner(
                typeof(TextFormat));

            // AddOwner keeps the same property identity, so FontFamilyProperty is the very key
            // TextElement.FontFamilyProperty. The metadata only adds
            // HandleTextFormatPropertyChanged for TextFormat instances.
            FontFamilyProperty = TextElement.FontFamilyProperty.AddOwner(
                typeof(TextFormat),
                new FrameworkPropertyMetadata(HandleTextFormatPropertyChanged));

            FontSizeProperty = TextElement.FontSizeProperty.AddOwner(
                typeof(TextFormat),
                new FrameworkPropertyMetadata(HandleTextFormatPropertyChanged));

            FontWeightProperty = TextElement.FontWeightProperty.AddOwner(
                typeof(TextFormat),
                new FrameworkPropertyMetadata(HandleTextFormatPropertyChanged));
            FontStyleProperty = TextElement.FontStyleProperty.AddOwner(
                typeof(TextFormat),
                new FrameworkPropertyMetadata(HandleTextFormatPropertyChanged));
            TextDecorationsProperty = Inline.TextDecorationsProperty.AddOwner(
                typeof(TextFormat),
                new FrameworkPropertyMetadata(HandleTextFormatPropertyChanged));
            VariantsProperty = Typography.VariantsProperty.AddOwner(
                typeof(TextFormat),
                new FrameworkPropertyMetadata(HandleTextFormatPropertyChanged));
            // Brush properties also get HandleBrushCoerceValue, so any non-null brush stored here
            // is frozen.
            BackgroundProperty = TextElement.BackgroundProperty.AddOwner(
                typeof(TextFormat),
                new FrameworkPropertyMetadata(HandleTextFormatPropertyChanged, HandleBrushCoerceValue));
            ForegroundProperty = TextElement.ForegroundProperty.AddOwner(
                typeof(TextFormat),
                new FrameworkPropertyMetadata(HandleTextFormatPropertyChanged, HandleBrushCoerceValue));
            // TextAlignment has its own callback, which keeps TextAlignmentExt in step with it.
            TextAlignmentProperty = Block.TextAlignmentProperty.AddOwner(
                typeof(TextFormat),
                new FrameworkPropertyMetadata(HandleTextAlignmentChanged));
            MarkerStyleProperty = List.MarkerStyleProperty.AddOwner(
                typeof(TextFormat));

            TextIndentProperty = Paragraph.TextIndentProperty.AddOwner(
                typeof(TextFormat));

            DefaultTextFormat = new TextFormat();
        }

        /// <summary>
        /// SetDefaults runs before any subscriber can attach, so the change callbacks it triggers
        /// reach no handlers.
        /// </summary>
        public TextFormat()
        {
            SetDefaults();
        }

        /// <summary>
        /// Resets every formatting value to a neutral default and leaves the Mixed flags, StyleKey,
        /// Name and Margin untouched. Setting TextAlignment also changes TextAlignmentExt through
        /// HandleTextAlignmentChanged, so the explicit TextAlignmentExt assignment afterwards pins
        /// it to None.
        /// </summary>
        public void SetDefaults()
        {
            FontFamily = new FontFamily(DefaultTextFormatFontFamiliy);
            FontSizeInPoints = DefaultFontSizeInPoints;
            FontWeight = FontWeights.Normal;
            FontStyle = FontStyles.Normal;
            TextDecorations = new TextDecorationCollection();
            Variants = FontVariants.Normal;
            Background = Brushes.Transparent;
            Foreground = Brushes.Black;
            TextAlignment = TextAlignment.Left;
            TextAlignmentExt = TextAlignmentExt.None;
            MarkerStyle = TextMarkerStyle.None;
            TextIndent = 0;
        }

        /// <summary>
        /// Creates a new <see cref="TextFormat"/> forced to apply the specified style.
        /// </summary>
        public TextFormat(string styleKey)
            : this()
        {
            // A non-null key also hides Name in the StyleKey getter.
            StyleKey = styleKey;
        }

        /// <summary>
        /// Starts from the defaults, then takes the keys, the name and the style values from the
        /// style data.
        /// </summary>
        public TextFormat(TextStyleData textStyleData)
            : this()
        {
            UpdateTextStyleData(textStyleData);
        }

        /// <summary>
        /// Creates a new <see cref="TextFormat"/> as clone of given one.
        /// </summary>
        public TextFormat(TextFormat tf)
            : this()
        {
            // Delegates to UpdateTextFormat, which copies the values and the Mixed flags. A null
            // tf leaves the defaults in place.
            UpdateTextFormat(tf);
        }

        /// <summary>
        /// Copies the parent first. Any value the range cannot settle, such as a font size that
        /// differs across runs, keeps the parent's value, and only its Mixed flag is raised.
        /// </summary>
        public TextFormat(TextFormat parenTextFormat, TextRange textRange, bool onlyFirstRun = false)
            : this(parenTextFormat)
        {
            Initialize(textRange, onlyFirstRun);
        }

        /// <summary>
        /// Same reading as above, but it starts from the SetDefaults values instead of a parent.
        /// </summary>
        public TextFormat(TextRange textRange, bool onlyFirstRun = false)
            : this()
        {
            Initialize(textRange, onlyFirstRun);
        }

        /// <summary>
        /// Reads only document-level values. The Mixed flags stay false, and decorations, marker
        /// style and indent keep their defaults. A document without a background keeps the default
        /// transparent brush. Variants is read with GetValue because it is a Typography attached
        /// value rather than a FlowDocument property.
        /// </summary>
        public TextFormat(FlowDocument document)
            : this()
        {
            FontFamily = document.FontFamily;
            FontSize = document.FontSize;
            FontWeight = document.FontWeight;
            FontStyle = document.FontStyle;
            Background = document.Background ?? Background;
            Foreground = document.Foreground;
            TextAlignment = document.TextAlignment;
            Variants = (FontVariants)document.GetValue(VariantsProperty);
        }

        /// <summary>
        /// A TextBox has one uniform format, so every Mixed flag is cleared explicitly.
        /// TextAlignmentExt is forced back to None after the TextAlignment callback may have
        /// changed it.
        /// </summary>
        public TextFormat(TextBox control)
            : this()
        {
            FontFamily = control.FontFamily;
            FontSize = control.FontSize;
            FontWeight = control.FontWeight;
            FontStyle = control.FontStyle;
            TextDecorations = control.TextDecorations;
            Background = control.Background ?? Background;
            Foreground = control.Foreground;
            TextAlignment = control.TextAlignment;
            TextAlignmentExt = TextAlignmentExt.None;

            MixedFontFamily = false;
            MixedFontSize = false;
            MixedFontWeight = false;
            MixedFontStyle = false;
            MixedTextDecorations = false;
            MixedForeground = false;
            MixedBackground = false;
            MixedMarkerStyle = false;
            MixedTextAlignment = false;
        }

        /// <summary>
        /// Creates a new <see cref="TextFormat"/> as clone of given one, and updated to agree with another.
        /// </summary>
        public TextFormat(TextFormat tf, TextFormat agreesWith)
            : this(tf)
        {
            // Builds the common format of two formats. Each property on which the two differ is
            // first reset to a neutral default by SetTextFormatValuesAccordingTo. Each Mixed flag
            // is then set when either side already carries it or the values still differ after
            // that reset. Flags are only raised here, never cleared.
            if (agreesWith != null)
            {
                SetTextFormatValuesAccordingTo(agreesWith, true);

                if (MixedFontFamily || agreesWith.MixedFontFamily || !FontFamily.Equals(agreesWith.FontFamily))
                {
                    MixedFontFamily = true;
                }

                if (MixedFontSize || agreesWith.MixedFontSize ||
                    Math.Abs(agreesWith.FontSize - FontSize) > FontSizeAccuracy)
                {
                    MixedFontSize = true;
                }

                if (MixedFontWeight || agreesWith.MixedFontWeight ||
                    !FontWeight.Equals(agreesWith.FontWeight))
                {
                    MixedFontWeight = true;
                }
                if (MixedFontStyle || agreesWith.MixedFontStyle ||
                    !FontStyle.Equals(agreesWith.FontStyle))
                {
                    MixedFontStyle = true;
                }
                // The reference test comes first so that two null collections count as equal,
                // since TextDecorationsEquals returns false unless both sides are collections.
                if (MixedTextDecorations || agreesWith.MixedTextDecorations ||
                    !(TextDecorations == agreesWith.TextDecorations || TextDecorationsEquals(TextDecorations, agreesWith.TextDecorations)))
                {
                    MixedTextDecorations = true;
                }
                // The foreground comparison asserts on null brushes; the background comparison
                // below does not, because a null background is an expected state.
                if (MixedForeground || agreesWith.MixedForeground ||
                    !AreColorsEqual(Foreground, agreesWith.Foreground, true /* assert on null */))
                {
                    MixedForeground = true;
                }
                if (MixedBackground || agreesWith.MixedBackground ||
                    !AreColorsEqual(Background, agreesWith.Background, false))
                {
                    MixedBackground = true;
                }
                if (MixedMarkerStyle || agreesWith.MixedMarkerStyle ||
                    !MarkerStyle.Equals(agreesWith.MarkerStyle))
                {
                    MixedMarkerStyle = true;
                }
                if (MixedTextAlignment || agreesWith.MixedTextAlignment ||
                    !TextAlignment.Equals(agreesWith.TextAlignment))
                {
                    MixedTextAlignment = true;
                }
                // When the keys differed, StyleKey was set to an empty string above. That empty
                // key is then compared with agreesWith's key here.
                if (MixedStyle || agreesWith.MixedStyle || !StyleKey.Equals(agreesWith.StyleKey))
                {
                    MixedStyle = true;
                }
            }
        }

        /// <summary>
        /// Reads the formatting of a range. Marker style and margin come first. After that, values
        /// come either from the range as a whole, when there are no runs, or from a consensus taken
        /// per property over the runs. In the consensus, a result that is not of the expected type
        /// counts as disagreement and raises the matching Mixed flag.
        /// </summary>
        private void Initialize(TextRange textRange, bool onlyFirstRun)
        {
            bool mixed;
            MarkerStyle = GetMarkerStyleForRange(textRange, out mixed);
            MixedMarkerStyle = mixed;

            // GetPropertyValue returns DependencyProperty.UnsetValue when the range spans
            // differing margins, so the cast fails and an empty Thickness is used.
            Margin = textRange.GetPropertyValue(Block.MarginProperty) as Thickness? ?? new Thickness();
            // A nonzero left margin becomes the indent when no indent is set yet: Margin.Left 20
            // with TextIndent 0 gives TextIndent 20. When runs exist, TextIndent is read again
            // below and this value is replaced.
            if (Margin.Value.Left.IsValid() && !Margin.Value.Left.Equals(0) && TextIndent.Equals(0))
            {
                TextIndent = Margin.Value.Left;
            }

            // Runs inside the range; they are the units over which the consensus is taken.
            var runs = textRange.EnumerateRunsInRange();
            // Without runs, the values come from the range itself. Where the range reports no
            // single value, the cast fails and the current value, whether the default or the
            // parent's, is kept. The Mixed flags are not touched on this path.
            if (runs.IsNullOrEmpty())
            {
                FontFamily = textRange.GetPropertyValue(TextElement.FontFamilyProperty) as FontFamily ?? FontFamily;
                FontSize = textRange.GetPropertyValue(TextElement.FontSizeProperty) as double? ?? FontSize;
                FontWeight = textRange.GetPropertyValue(TextElement.FontWeightProperty) as FontWeight? ?? FontWeight;
                FontStyle = textRange.GetPropertyValue(TextElement.FontStyleProperty) as FontStyle? ?? FontStyle;
                Background = textRange.GetPropertyValue(TextElement.BackgroundProperty) as Brush ?? Background;
                Foreground = textRange.GetPropertyValue(TextElement.ForegroundProperty) as Brush ?? Foreground;
                TextDecorations = textRange.GetPropertyValue(Inline.TextDecorationsProperty) as TextDecorationCollection ?? TextDecorations;
                TextAlignment = textRange.GetPropertyValue(Block.TextAlignmentProperty) as TextAlignment? ?? TextAlignment;
                Variants = textRange.GetPropertyValue(Typography.VariantsProperty) as FontVariants? ?? Variants;
                return;
            }
            // onlyFirstRun narrows the consensus to the first run, so the result describes the
            // format at the start of the range rather than its common format.
            var convertedRuns = onlyFirstRun ? runs.First().AsEnumerable().ToList() : runs.ToList();

            // Paragraph indent of the range, or 0 when it differs across paragraphs, because
            // UnsetValue fails the cast.
            TextIndent = textRange.GetPropertyValue(Paragraph.TextIndentProperty) as double? ?? 0;

            var font = convertedRuns.GetFormattingPropertyFromRuns(TextElement.FontFamilyProperty) as FontFamily;
            if (font != null)
            {
                FontFamily = font;
                MixedFontFamily = false;
            }
            else
            {
                // An empty family name stands for mixed families, so no single family is reported.
                FontFamily = new FontFamily(string.Empty);
                MixedFontFamily = true;
            }

            var obj = convertedRuns.GetFormattingPropertyFromRuns(TextElement.FontSizeProperty);
            if (obj is double)
            {
                var fontSize = (double)obj;
                FontSize = fontSize;
                MixedFontSize = false;
            }
            else
            {
                // FontSize keeps its previous value, and FontSizeInPoints reports NaN because of
                // the flag.
                MixedFontSize = true;
            }

            obj = convertedRuns.GetFormattingPropertyFromRuns(TextElement.FontWeightProperty);
            if (obj is FontWeight)
            {
                var fontWeight = (FontWeight)obj;
                FontWeight = fontWeight;
                MixedFontWeight = false;
            }
            else
            {
                MixedFontWeight = true;
            }

            obj = convertedRuns.GetFormattingPropertyFromRuns(TextElement.FontStyleProperty);
            if (obj is FontStyle)
            {
                var fontStyle = (FontStyle)obj;
                FontStyle = fontStyle;
                MixedFontStyle = false;
            }
            else
            {
                MixedFontStyle = true;
            }

            // Decorations are compared by content through TextDecorationsEquals, since equal
            // decorations can sit in separate collection objects.
            var textDecorations = convertedRuns.GetFormattingPropertyFromRuns(Inline.TextDecorationsProperty, TextDecorationsEquals) as TextDecorationCollection;
            if (textDecorations != null)
            {
                TextDecorations = textDecorations;
                MixedTextDecorations = false;
            }
            else
            {
                MixedTextDecorations = true;
            }

            // Variants has no Mixed flag, so when the runs disagree the previous value stays.
            obj = convertedRuns.GetFormattingPropertyFromRuns(Typography.VariantsProperty);
            if (obj is FontVariants)
            {
                var variants = (FontVariants)obj;
                Variants = variants;
            }

            // Background colors are compared without asserting on null, since runs may carry no
            // background.
            var background = convertedRuns.GetFormattingPropertyFromRuns(TextElement.BackgroundProperty,
                (object first, object second) =>
                    AreColorsEqual(first as Brush, second as Brush, false)) as Brush;
            if (background != null)
            {
                Background = background;
                MixedBackground = false;
            }
            else
            {
                // No common background does not always mean mixed. With one run, or with every
                // run's Background null, the range simply has no background, so Background becomes
                // null and is not mixed. If this branch is reached with three runs, one
                // highlighted and two without a background, MixedBackground becomes true.
                if (convertedRuns.Count <= 1 ||
                    convertedRuns.Select(run => run.GetValue(TextElement.BackgroundProperty)).All(val => val == null))
                {
                    Background = null;
                    MixedBackground = false;
                }
                else
                {
                    MixedBackground = true;
                }
            }

            // Foreground uses AreColorsEqual with its default null assertion, so runs holding
            // separately created brushes of one color still agree.
            var foreground = convertedRuns.GetFormattingPropertyFromRuns(TextElement.ForegroundProperty,
                (object first, object second) =>
                    AreColorsEqual(first as Brush, second as Brush)) as Brush;
            if (foreground != null)
            {
                Foreground = foreground;
                MixedForeground = false;
            }
            else
            {
                MixedForeground = true;
            }

            obj = convertedRuns.GetFormattingPropertyFromRuns(Block.TextAlignmentProperty);
            if (obj is TextAlignment)
            {
                var textAlignment = ((TextAlignment)obj);
                // Assigning a different alignment fires HandleTextAlignmentChanged, which updates
                // TextAlignmentExt. An equal value fires no callback, so the else branch does the
                // same mapping by hand.
                if (TextAlignment != textAlignment)
                {
                    TextAlignment = textAlignment;
                }
                else
                {
                    if (EnumHelper.TryParse(textAlignment, out TextAlignmentExt textAlignmentExt))
                    {
                        if (TextAlignmentExt != textAlignmentExt)
                        {
                            TextAlignmentExt = textAlignmentExt;
                        }
                    }
                    else
                    {
                        DebugTools.DevAssert(false);
                    }
                }
                MixedTextAlignment = false;
            }
            else
            {
                MixedTextAlignment = true;
            }

            // StyleKey is taken only when every run carries the same key as the first run;
            // otherwise it becomes null and the getter falls back to Name. If the first run has no
            // key, StyleKey keeps its current value.
            var styleKeyStr = TextElementAttachedProperties.GetStyleKey(convertedRuns[0]);
            if (styleKeyStr != null)
            {
                StyleKey = convertedRuns.FirstOrDefault(run => TextElementAttachedProperties.GetStyleKey(run) != styleKeyStr) ==
                           null
                    ? styleKeyStr
                    : null;
            }
        }

        #endregion

        /// <summary>
        /// Stores the style data, copies its keys and name, then overwrites the formatting from its
        /// Style.
        /// </summary>
        public void UpdateTextStyleData(TextStyleData textStyleData)
        {
            TextStyleData = textStyleData;
            StyleKey = textStyleData.StyleKey;
            BasedOnKey = textStyleData.BaseOnKey;
            Name = textStyleData.StyleName;
            UpdateTextFormat(textStyleData.Style);
        }

        /// <summary>
        /// Applies a WPF Style, read through TextStyle. Font size, indent, variants and decorations
        /// are reset or overwritten every time, so values from an earlier style do not carry over.
        /// The remaining properties change only when the style defines them.
        /// </summary>
        public void UpdateTextFormat(Style style)
        {
            var textStyle = new TextStyle(style);

            // If there is font size in style set it otherwise set default font size
            FontSizeInPoints = DefaultFontSizeInPoints;
            if (textStyle.FontWeight != null)
            {
                FontWeight = textStyle.FontWeight.Value;
            }

            if (textStyle.FontStyle != null)
            {
                FontStyle = textStyle.FontStyle.Value;
            }

            if (textStyle.TextIndent != null)
            {
                TextIndent = textStyle.TextIndent.Value;
            }
            else
            {
                TextIndent = 0;
            }

            if (textStyle.FontFamily != null)
            {
                FontFamily = textStyle.FontFamily;
            }
            if (textStyle.MarkerStyle != null)
            {
                MarkerStyle = textStyle.MarkerStyle.Value;
            }
            if (textStyle.FontSize != null)
            {
                FontSize = textStyle.FontSize.Value;
            }
            // Decorations are assigned unconditionally, whatever the style supplies.
            TextDecorations = textStyle.TextDecorations;
            if (textStyle.FontVariants != null)
            {
                Variants = textStyle.FontVariants.Value;
            }
            else
            {
                Variants = FontVariants.Normal;
            }

            if (textStyle.Background != null)
            {
                Background = textStyle.Background;
            }
            // Foreground falls back to black only when no brush is set at all; an existing brush
            // survives a style without a foreground.
            if (textStyle.Foreground != null)
            {
                Foreground = textStyle.Foreground;
            }
            else if (Foreground == null)
            {
                Foreground = new SolidColorBrush(Colors.Black);
            }

            if (textStyle.TextAlignment != null)
            {
                TextAlignment = textStyle.TextAlignment.Value;
            }

            // Set after TextAlignment, so the style's value wins over the one the alignment
            // callback derived.
            if (textStyle.TextAlignmentExt != null)
            {
                TextAlignmentExt = textStyle.TextAlignmentExt.Value;
            }
        }

        /// <summary>
        /// Copies every value, key and Mixed flag from tf. TextDecorations is cloned so that the
        /// two instances do not share one collection; brushes are shared references.
        /// </summary>
        public void UpdateTextFormat(TextFormat tf)
        {
            if (tf == null)
            {
                return;
            }
            StyleKey = tf.StyleKey;
            BasedOnKey = tf.BasedOnKey;
            TextStyleData = tf.TextStyleData;
            Name = tf.Name;
            FontFamily = tf.FontFamily;
            FontSize = tf.FontSize;
            FontWeight = tf.FontWeight;
            FontStyle = tf.FontStyle;
            TextDecorations = tf.TextDecorations != null ? tf.TextDecorations.Clone() : null;
            Variants = tf.Variants;
            Background = tf.Background;
            Foreground = tf.Foreground;
            TextAlignment = tf.TextAlignment;
            // TextAlignmentExt must follow TextAlignment: the alignment callback rewrites it, and
            // this assignment restores the source's value.
            TextAlignmentExt = tf.TextAlignmentExt;
            MarkerStyle = tf.MarkerStyle;
            MixedFontFamily = tf.MixedFontFamily;
            MixedFontSize = tf.MixedFontSize;
            MixedFontWeight = tf.MixedFontWeight;
            MixedFontStyle = tf.MixedFontStyle;
            MixedTextDecorations = tf.MixedTextDecorations;
            MixedForeground = tf.MixedForeground;
            MixedBackground = tf.MixedBackground;
            MixedMarkerStyle = tf.MixedMarkerStyle;
            MixedTextAlignment = tf.MixedTextAlignment;
            MixedStyle = tf.MixedStyle;
            Margin = tf.Margin;
            TextIndent = tf.TextIndent;
        }

        /// <summary>
        /// Compares the List that encloses the start with the one at the end. Differing marker
        /// styles report mixed and return None, including the case where one end is inside a list
        /// and the other is not. For example, a start in a Disc list and an end in plain text
        /// compare Disc with null, so mixed is true.
        /// </summary>
        private static TextMarkerStyle GetMarkerStyleForRange(TextRange textRange, out bool mixed)
        {
            mixed = false;

            var paragraph = textRange.Start.Parent.FindLogicalAncestor<List>();
            var endParagraph = textRange.End.Parent.FindLogicalAncestor<List>();

            // if textRange.End is at the end of list (new text comes after %#) MarkerStyle control returns always TextMarkerStyle.None
            // additional checking is required to get proper end
            FlowDocument f = textRange.End.Parent as FlowDocument;
            // When End sits directly in the FlowDocument, the last top-level block is used
            // instead, and it counts as no list unless it is a List.
            if (f != null)
            {
                endParagraph = f.Blocks.LastBlock as List;
            }

            if (paragraph?.MarkerStyle != endParagraph?.MarkerStyle)
            {
                mixed = true;
                return TextMarkerStyle.None;
            }

            // Neither end is inside a list.
            if (paragraph == null)
            {
                return TextMarkerStyle.None;
            }
            return paragraph.MarkerStyle;
        }

        /// <summary>
        /// Creates a new <see cref="TextFormat"/> as clone of this one.
        /// </summary>
        public TextFormat Clone()
        {
            return new TextFormat(this);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        #region Static Members

        /// <summary>
        /// Combines the run consensus of the content with the document-level background. If the
        /// document's background differs from the content's, the result reports a transparent,
        /// mixed background. When the runs carry no background, result.Background is null, the
        /// comparison fails, and this branch runs as well.
        /// </summary>
        public static TextFormat GetTextFormatForWholeDocument(FlowDocument document)
        {
            var result = new TextFormat(new TextRange(document.ContentStart, document.ContentEnd));
            var df = new TextFormat(document);
            if (df.Background == null || !AreColorsEqual(result.Background, df.Background, false))
            {
                result.Background = Brushes.Transparent;
                result.MixedBackground = true;
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Occurs when value of one or more properties changes.
        /// </summary>
        public event Delegate1<DependencyPropertyChangedEventArgs> FormatChanged;

        /// <summary>
        /// Change callback for the aliased formatting properties. It ignores null-to-null changes
        /// and changes to an equal value. When FontSize changes it re-announces FontSizeInPoints,
        /// which is derived from it, and then it raises FormatChanged with the raw change
        /// arguments.
        /// </summary>
        private static void HandleTextFormatPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tf = d as TextFormat;
            if (tf == null || (e.NewValue == null && e.OldValue == null) ||
                (e.NewValue != null && e.NewValue.Equals(e.OldValue)))
            {
                return;
            }

            if (e.Property == FontSizeProperty)
            {
                tf.FirePropertyChanged(PropertyNames.FontSizeInPoints);
            }

            tf.FormatChanged?.Invoke(e);
        }

        /// <summary>
        /// Stores a frozen copy of an unfrozen brush, so later changes to the caller's brush do not
        /// reach this format and the stored brush can be read from other threads. Frozen brushes
        /// and null pass through unchanged.
        /// </summary>
        private static object HandleBrushCoerceValue(DependencyObject d, object basevalue)
        {
            var brush = basevalue as Brush;
            if (brush != null && !brush.IsFrozen)
            {
                return brush.GetCurrentValueAsFrozen();
            }
            return basevalue;
        }

        /// <summary>
        /// Maps the new TextAlignment onto TextAlignmentExt through EnumHelper.TryParse, writing
        /// only when the mapped value differs. It raises FormatChanged for every alignment change,
        /// without the equality filter of the other callback.
        /// </summary>
        private static void HandleTextAlignmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tf = d as TextFormat;
            if (tf != null)
            {
                if (EnumHelper.TryParse(e.NewValue, out TextAlignmentExt textAlignmentExt))
                {
                    if (tf.TextAlignmentExt != textAlignmentExt)
                    {
                        tf.TextAlignmentExt = textAlignmentExt;
                    }
                }
                else
                {
                    DebugTools.DevAssert(false);
                }

                if (tf.FormatChanged != null)
                {
                    tf.FormatChanged(e);
                }
            }
        }

        #region Properties

        /// <summary>
        /// The wrapper properties read and write the dependency properties. Writes go through
        /// SetValueSafely, so an invalid value is reported through DevAssert instead of thrown.
        /// </summary>
        public TextMarkerStyle MarkerStyle
        {
            get { return (TextMarkerStyle)GetValue(MarkerStyleProperty); }
            set { SetValueSafely(MarkerStyleProperty, value); }
        }

        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValueSafely(TextAlignmentProperty, value); }
        }

        public TextAlignmentExt TextAlignmentExt
        {
            get { return (TextAlignmentExt)GetValue(TextAlignmentExtProperty); }
            set { SetValueSafely(TextAlignmentExtProperty, value); }
        }

        public FontFamily FontFamily
        {
            get { return (FontFamily)GetValue(FontFamilyProperty); }
            set { SetValueSafely(FontFamilyProperty, value); }
        }

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValueSafely(FontSizeProperty, value); }
        }

        /// <summary>
        /// Reports the size in points rounded to one decimal, or NaN while MixedFontSize is set; a
        /// conversion result of 10.666 reads as 10.7. The setter ignores NaN, so writing back a
        /// mixed reading leaves FontSize alone, and it skips the write when the converted value
        /// already matches.
        /// </summary>
        public double FontSizeInPoints
        {
            get
            {
                return MixedFontSize ? double.NaN : Math.Round(WpfUtils.DipsToPoints(FontSize), 1);
            }
            set
            {
                if (!double.IsNaN(value) && FontSize != WpfUtils.PointsToDips(value))
                {
                    FontSize = WpfUtils.PointsToDips(value);
                }
            }
        }

        /// <summary>
        /// Nullable wrapper around a Thickness-typed dependency property.
        /// </summary>
        public Thickness? Margin
        {
            get { return (Thickness)GetValue(MarginProperty); }
            set { SetValueSafely(MarginProperty, value); }
        }

        public FontWeight FontWeight
        {
            get { return (FontWeight)GetValue(FontWeightProperty); }
            set { SetValueSafely(FontWeightProperty, value); }
        }

        /// <summary>
        /// Set only by UpdateTextStyleData or copied over by UpdateTextFormat(TextFormat).
        /// </summary>
        public TextStyleData TextStyleData { get; private set; }

        /// <summary>
        /// Falls back to Name when no key is stored.
        /// </summary>
        public string StyleKey
        {
            get
            {
                var styleKey = (string)GetValue(StyleKeyProperty);
                return styleKey == null ? (string)GetValue(NameProperty) : styleKey;
            }
            set { SetValueSafely(StyleKeyProperty, value); }
        }

        /// <summary>
        /// Plain CLR value: UpdateTextFormat(TextFormat) copies it, but nothing in this class
        /// compares it.
        /// </summary>
        public string BasedOnKey { get; set; }

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValueSafely(NameProperty, value); }
        }

        public FontStyle FontStyle
        {
            get { return (FontStyle)GetValue(FontStyleProperty); }
            set { SetValueSafely(FontStyleProperty, value); }
        }

        public TextDecorationCollection TextDecorations
        {
            get { return (TextDecorationCollection)GetValue(TextDecorationsProperty); }
            set { SetValueSafely(TextDecorationsProperty, value); }
        }

        public FontVariants Variants
        {
            get { return (FontVariants)GetValue(VariantsProperty); }
            set { SetValueSafely(VariantsProperty, value); }
        }

        public double TextIndent
        {
            get { return (double)GetValue(TextIndentProperty); }
            set { SetValueSafely(TextIndentProperty, value); }
        }

        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValueSafely(ForegroundProperty, value); }
        }

        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValueSafely(BackgroundProperty, value); }
        }

        /// <summary>
        /// The Mixed flags mark properties whose value differs across the formatted text. Apart
        /// from MixedFontSize, they raise no notification.
        /// </summary>
        public bool MixedFontFamily { get; set; }

        /// <summary>
        /// Notifies FontSizeInPoints because that getter returns NaN while this flag is set.
        /// </summary>
        public bool MixedFontSize
        {
            get { return _mixedFontSize; }
            set
            {
                if (value != _mixedFontSize)
                {
                    _mixedFontSize = value;
                    FirePropertyChanged(PropertyNames.FontSizeInPoints);
                }
            }
        }

        public bool MixedFontWeight { get; set; }

        public bool MixedFontStyle { get; set; }

        public bool MixedTextDecorations { get; set; }

        public bool MixedForeground { get; set; }

        public bool MixedBackground { get; set; }

        public bool MixedMarkerStyle { get; set; }

        public bool MixedStyle { get; set; }

        public bool MixedTextAlignment { get; set; }

        #endregion

        /// <summary>
        /// Pushes each value to the control through ITextFormatCreation, passing the optional block
        /// for the character-level properties. Controls that track a current format then receive a
        /// clone, so later edits to this instance do not alter their copy.
        /// </summary>
        public void ApplyAllTextFormatValuesToControl(ITextFormatCreation control, Block block = null)
        {
            control.ApplyTextFormatPropertyValueToControl(FontFamilyProperty, FontFamily, block);
            control.ApplyTextFormatPropertyValueToControl(FontSizeProperty, FontSize, block);
            control.ApplyTextFormatPropertyValueToControl(FontWeightProperty, FontWeight, block);
            control.ApplyTextFormatPropertyValueToControl(FontStyleProperty, FontStyle, block);
            control.ApplyTextFormatPropertyValueToControl(TextDecorationsProperty, TextDecorations, block);
            control.ApplyTextFormatPropertyValueToControl(VariantsProperty, Variants);
            control.ApplyTextFormatPropertyValueToControl(BackgroundProperty, Background, block);
            control.ApplyTextFormatPropertyValueToControl(ForegroundProperty, Foreground, block);
            control.ApplyTextFormatPropertyValueToControl(TextAlignmentProperty, TextAlignment);
            control.ApplyTextFormatPropertyValueToControl(MarkerStyleProperty, MarkerStyle);
            control.ApplyTextFormatPropertyValueToControl(MarginProperty, Margin);

            if (control is ICurrentTextFormatProperty)
            {
                ((ICurrentTextFormatProperty)control).CurrentTextFormat = Clone();
            }
        }

        #region SetTextFormat members

        /// <summary>
        /// Maps an aliased property onto the matching TextBox CLR property; any other property,
        /// such as Variants or MarkerStyle, is ignored. The value must already have the property's
        /// type, or the cast throws.
        /// </summary>
        public static void SetTextFormat(DependencyProperty property,
            object value, TextBox control)
        {
            if (property == FontFamilyProperty)
            {
                control.FontFamily = (FontFamily)value;
            }
            else if (property == FontSizeProperty)
            {
                control.FontSize = (double)value;
            }
            else if (property == FontWeightProperty)
            {
                control.FontWeight = (FontWeight)value;
            }
            else if (property == FontStyleProperty)
            {
                control.FontStyle = (FontStyle)value;
            }
            else if (property == TextDecorationsProperty)
            {
                control.TextDecorations = (TextDecorationCollection)value;
            }
            else if (property == BackgroundProperty)
            {
                control.Background = (Brush)value;
            }
            else if (property == ForegroundProperty)
            {
                control.Foreground = (Brush)value;
            }
            else if (property == TextAlignmentProperty)
            {
                control.TextAlignment = (TextAlignment)value;
            }
            else if (property == MarginProperty)
            {
                control.Margin = (Thickness)value;
            }
        }

        /// <summary>
        /// Applies one property to a whole FlowDocument, mostly as a document-level value.
        /// Decorations are additionally written onto inlines of top-level paragraphs.
        /// </summary>
        public static void SetTextFormat(DependencyProperty property,
            object value, FlowDocument document)
        {
            if (property == FontFamilyProperty)
            {
                document.FontFamily = (FontFamily)value;
            }
            else if (property == FontSizeProperty)
            {
                document.FontSize = (double)value;
            }
            else if (property == FontWeightProperty)
            {
                document.FontWeight = (FontWeight)value;
            }
            else if (property == FontStyleProperty)
            {
                document.FontStyle = (FontStyle)value;
            }
            else if (property == TextDecorationsProperty)
            {
                // The document-level value is set first; the loop then updates inlines that hold
                // their own decorations.
                document.SetValue(TextDecorationsProperty, value);

                // Only Paragraphs directly in document.Blocks are visited, not paragraphs nested
                // in lists or sections.
                foreach (var block in document.Blocks)
                {
                    var paragraph = block as Paragraph;
                    if (paragraph != null)
                    {
                        foreach (var inline in paragraph.Inlines)
                        {
                            var dec = (TextDecorationCollection)inline.GetValue(TextDecorationsProperty);

                            var newDecCount = ((TextDecorationCollection)value)?.Count;
                            // An inline is overwritten only when the new collection is non-empty,
                            // the inline has a collection, and the two counts differ. Applying one
                            // underline to an inline whose collection is empty replaces it. An
                            // inline holding one strikethrough keeps it, because both counts are
                            // 1. A null or empty value skips every inline.
                            if (value == null || dec == null || !(newDecCount > 0) || newDecCount == dec.Count)
                            {
                                continue;
                            }

                            inline.SetValue(TextDecorationsProperty, value);
                        } //foreach inline in paragraph.Inlines
                    }
                } //foreach block in document.Blocks
            }
            else if (property == VariantsProperty)
            {
                document.SetValue(VariantsProperty, value);
            }
            else if (property == BackgroundProperty)
            {
                document.SetValue(BackgroundProperty, value);
            }
            else if (property == ForegroundProperty)
            {
                document.SetValue(ForegroundProperty, value);
            }
            else if (property == MarginProperty)
            {
                document.SetValue(MarginProperty, value);
            }
            else if (property == TextAlignmentProperty)
            {
                document.SetValue(TextAlignmentProperty, value);
            }
            else if (property == MarkerStyleProperty)
            {
                // MarkerStyleProperty is an alias of List.MarkerStyleProperty, so either key
                // writes the same value.
                document.SetValue(List.MarkerStyleProperty, value);
            }
            else if (property == FrameworkElement.StyleProperty)
            {
                document.Style = (Style)value;
            }
            else if (property == StyleKeyProperty)
            {
                document.SetValue(StyleKeyProperty, value);
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged; within this class it is called only for FontSizeInPoints.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Names passed to PropertyChanged. nameof yields the text FontSizeInPoints, which matches
        /// the TextFormat property of that name.
        /// </summary>
        public static class PropertyNames
        {
            public const string FontSizeInPoints = nameof(FontSizeInPoints);
        }

        #region TextFormatting members

        /// <summary>
        /// Copies document-level formatting from one FlowDocument to another. Decorations, margins
        /// and marker style are not carried over.
        /// </summary>
        public static void CopyTextFormat(FlowDocument from, FlowDocument to)
        {
            to.FontFamily = from.FontFamily;
            to.FontSize = from.FontSize;
            to.FontWeight = from.FontWeight;
            to.FontStyle = from.FontStyle;
            to.Background = from.Background;
            to.Foreground = from.Foreground;
            to.TextAlignment = from.TextAlignment;
            to.SetValue(VariantsProperty, from.GetValue(VariantsProperty));
        }

        /// <summary>
        /// Range spanning the whole document of the box.
        /// </summary>
        public static TextRange TextRange(RichTextBox text)
        {
            return new TextRange(text.Document.ContentStart, text.Document.ContentEnd);
        }

        /// <summary>
        /// Writes every value onto the range through ApplyPropertyValueFormat, which skips nulls
        /// and values the range already has. A format with a null Background therefore leaves
        /// existing highlighting in place.
        /// </summary>
        public void ApplyTextFormat(TextRange textRange)
        {
            ApplyPropertyValueFormat(FontFamilyProperty, FontFamily, textRange);
            ApplyPropertyValueFormat(FontSizeProperty, FontSize, textRange);
            ApplyPropertyValueFormat(FontWeightProperty, FontWeight, textRange);
            ApplyPropertyValueFormat(FontStyleProperty, FontStyle, textRange);
            ApplyPropertyValueFormat(TextDecorationsProperty, TextDecorations, textRange);
            ApplyPropertyValueFormat(VariantsProperty, Variants, textRange);
            ApplyPropertyValueFormat(BackgroundProperty, Background, textRange);
            ApplyPropertyValueFormat(ForegroundProperty, Foreground, textRange);
            ApplyPropertyValueFormat(TextAlignmentProperty, TextAlignment, textRange);
            ApplyPropertyValueFormat(MarkerStyleProperty, MarkerStyle, textRange);
            ApplyPropertyValueFormat(MarginProperty, Margin, textRange);
        }

        /// <summary>
        /// Returns true if both brushes are Solid Color Brushes and have the same color. Otherwise false.
        /// </summary>
        public static bool AreColorsEqual(Brush first, Brush second, bool assertOnNull = true)
        {
            // Two nulls are equal, and one null against a brush is not; assertOnNull only controls
            // whether nulls are reported. Colors are compared only between SolidColorBrush
            // instances, so two separate red SolidColorBrush objects are equal. Any other brush
            // type goes to the AssertNotNull checks before any color is read.
            if (assertOnNull)
            {
                DebugTools.AssertNotNull(first);
                DebugTools.AssertNotNull(second);
            }

            if (first == null && second == null)
            {
                return true;
            }

            if (first == null || second == null)
            {
                return false;
            }

            var mfgSolidColorBrush = first as SolidColorBrush;
            var bkgrSolidColorBrush = second as SolidColorBrush;
            return DebugTools.AssertNotNull(mfgSolidColorBrush).Passed &&
                DebugTools.AssertNotNull(bkgrSolidColorBrush).Passed &&
                mfgSolidColorBrush.Color == bkgrSolidColorBrush.Color;
        }

        // Do not use the following method directly. Use above ApplyTextFormat instead.
        public static void ApplyPropertyValueFormat(DependencyProperty property, object value, TextRange textRange)
        {
            // A null value is never written. Each branch writes only when the range's current
            // value differs. A range with mixed values reports UnsetValue, which never equals the
            // new value, so such a range always receives the write.
            if (value == null) return;

            if (property == FontFamilyProperty &&
                !value.Equals(textRange.GetPropertyValue(FontFamilyProperty)))
            {
                textRange.ApplyPropertyValue(FontFamilyProperty, (FontFamily)value);
            }
            else if (property == FontSizeProperty &&
                     !value.Equals(textRange.GetPropertyValue(FontSizeProperty)))
            {
                double fontSize = (double)value;

                // Font size changes go through a command from
                // CreateSynchFontSizeOnScriptRunsWrapperCmd, executed on CommandBuffer, with the
                // actual ApplyPropertyValue call passed in as a delegate. If no command is
                // created, nothing is applied.
                SynchFontSizeOnScriptRunsWrapperCmd cmd =
                    SynchFontSizeOnScriptRunsWrapperCmd.CreateSynchFontSizeOnScriptRunsWrapperCmd(
                        textRange,
                        fontSize,
                        () => textRange.ApplyPropertyValue(TextElement.FontSizeProperty, fontSize),
                        "Set FontSize on text");
                if (cmd != null)
                {
                    CommandBuffer.Execute(cmd);
                }
            }
            else if (property == FontWeightProperty &&
                     !value.Equals(textRange.GetPropertyValue(FontWeightProperty)))
            {
                textRange.ApplyPropertyValue(FontWeightProperty, (FontWeight)value);
            }
            else if (property == FontStyleProperty &&
                     !value.Equals(textRange.GetPropertyValue(FontStyleProperty)))
            {
                textRange.ApplyPropertyValue(FontStyleProperty, (FontStyle)value);
            }
            else if (property == TextDecorationsProperty &&
                     !value.Equals(textRange.GetPropertyValue(TextDecorationsProperty)))
            {
                textRange.ApplyPropertyValue(TextDecorationsProperty, value);
            }
            else if (property == VariantsProperty &&
                     !value.Equals(textRange.GetPropertyValue(VariantsProperty)))
            {
                textRange.ApplyPropertyValue(VariantsProperty, value);
            }
            else if (property == BackgroundProperty &&
                     !value.Equals(textRange.GetPropertyValue(BackgroundProperty)))
            {
                textRange.ApplyPropertyValue(BackgroundProperty, (Brush)value);
            }
            else if (property == ForegroundProperty &&
                     !value.Equals(textRange.GetPropertyValue(ForegroundProperty)))
            {
                textRange.ApplyPropertyValue(ForegroundProperty, (Brush)value);
            }
            else if (property == TextAlignmentProperty &&
                     !value.Equals(textRange.GetPropertyValue(TextAlignmentProperty)))
            {
                textRange.ApplyPropertyValue(TextAlignmentProperty, (TextAlignment?)value);
            }
            else if (property == MarkerStyleProperty &&
                     !value.Equals(textRange.GetPropertyValue(MarkerStyleProperty)))
            {
                textRange.ApplyPropertyValue(MarkerStyleProperty, (TextMarkerStyle)value);
            }
            else if (property == MarginProperty &&
                     !value.Equals(textRange.GetPropertyValue(MarginProperty)))
            {
                textRange.ApplyPropertyValue(MarginProperty, (Thickness)value);
            }
        }

        /// <summary>
        /// Brings this format in line with tf. Alignment comes first, so its callback updates
        /// TextAlignmentExt before SetTextFormatValuesAccordingTo copies tf's TextAlignmentExt;
        /// then come the other values, the Mixed flags and finally the size. Each write happens
        /// only on a difference, so change events reflect real changes.
        /// </summary>
        public void UpdateAccordingTo(TextFormat tf)
        {
            if (tf != null && this != tf)
            {
                if (!tf.TextAlignment.Equals(TextAlignment))
                {
                    TextAlignment = tf.TextAlignment;
                }
                SetTextFormatValuesAccordingTo(tf, false);

                if (!tf.MixedFontFamily.Equals(MixedFontFamily))
                {
                    MixedFontFamily = tf.MixedFontFamily;
                }
                if (!tf.MixedFontSize.Equals(MixedFontSize))
                {
                    MixedFontSize = tf.MixedFontSize;
                }
                if (!tf.MixedFontWeight.Equals(MixedFontWeight))
                {
                    MixedFontWeight = tf.MixedFontWeight;
                }
                if (!tf.MixedFontStyle.Equals(MixedFontStyle))
                {
                    MixedFontStyle = tf.MixedFontStyle;
                }
                if (!tf.MixedTextDecorations.Equals(MixedTextDecorations))
                {
                    MixedTextDecorations = tf.MixedTextDecorations;
                }
                if (!tf.MixedForeground.Equals(MixedForeground))
                {
                    MixedForeground = tf.MixedForeground;
                }
                if (!tf.MixedBackground.Equals(MixedBackground))
                {
                    MixedBackground = tf.MixedBackground;
                }
                if (!tf.MixedMarkerStyle.Equals(MixedMarkerStyle))
                {
                    MixedMarkerStyle = tf.MixedMarkerStyle;
                }
                if (!tf.MixedTextAlignment.Equals(MixedTextAlignment))
                {
                    MixedTextAlignment = tf.MixedTextAlignment;
                }
                if (!tf.MixedStyle.Equals(MixedStyle))
                {
                    MixedStyle = tf.MixedStyle;
                }
                // Size is copied through points after MixedFontSize, so it is rounded to one
                // decimal. When tf is mixed, both sides read NaN; double.Equals treats NaN as
                // equal, so FontSize is left alone.
                if (!tf.FontSizeInPoints.Equals(FontSizeInPoints))
                {
                    FontSizeInPoints = tf.FontSizeInPoints;
                }
            }
        }

        /// <summary>
        /// For each property that differs from tf, writes either a neutral default
        /// (useDefaultValues true, used to build a common format) or tf's own value.
        /// TextDecorations and Background are compared only when this instance has a value. A
        /// differing StyleKey is cleared to an empty string whatever the flag. FontSize,
        /// TextAlignment, Margin and TextIndent are not handled here.
        /// </summary>
        private void SetTextFormatValuesAccordingTo(TextFormat tf, bool useDefaultValues)
        {
            if (!tf.FontFamily.Equals(FontFamily))
            {
                FontFamily = useDefaultValues ? new FontFamily(string.Empty) : tf.FontFamily;
            }
            if (!tf.FontWeight.Equals(FontWeight))
            {
                FontWeight = useDefaultValues ? FontWeights.Normal : tf.FontWeight;
            }
            if (!tf.FontStyle.Equals(FontStyle))
            {
                FontStyle = useDefaultValues ? FontStyles.Normal : tf.FontStyle;
            }
            if (TextDecorations != null && !TextDecorationsEquals(tf.TextDecorations, TextDecorations))
            {
                TextDecorations = useDefaultValues ? new TextDecorationCollection() : tf.TextDecorations;
            }
            if (!tf.Variants.Equals(Variants))
            {
                Variants = useDefaultValues ? FontVariants.Normal : tf.Variants;
            }
            if (Background != null && !AreColorsEqual(tf.Background, Background, false))
            {
                Background = useDefaultValues ? Brushes.Transparent : tf.Background;
            }
            // Foreground is compared with the null assertions on.
            if (!AreColorsEqual(tf.Foreground, Foreground))
            {
                Foreground = useDefaultValues ? Brushes.Black : tf.Foreground;
            }
            if (!tf.MarkerStyle.Equals(MarkerStyle))
            {
                MarkerStyle = useDefaultValues ? TextMarkerStyle.None : tf.MarkerStyle;
            }
            if (tf.StyleKey == null || !tf.StyleKey.Equals(StyleKey))
            {
                StyleKey = "";
            }
            if (!tf.TextAlignmentExt.Equals(TextAlignmentExt))
            {
                TextAlignmentExt = useDefaultValues ? TextAlignmentExt.None : tf.TextAlignmentExt;
            }
        }

        #endregion

        #region Helper members

        /// <summary>
        /// Returns true only when both arguments are TextDecoration collections with matching
        /// contents. Two nulls, or a null and a collection, give false.
        /// </summary>
        public static bool TextDecorationsEquals(object object1, object object2)
        {
            var decorations1 = object1 as ICollection<TextDecoration>;
            if (decorations1 != null)
            {
                var decorations2 = object2 as ICollection<TextDecoration>;
                if (decorations2 != null)
                {
                    return EqualsAllValues(decorations1, decorations2);
                }
            }
            return false;
        }

        /// <summary>
        /// The counts must match and every decoration of t1 must be in t2, so order is ignored: an
        /// underline followed by a strikethrough equals a strikethrough followed by an underline.
        /// </summary>
        internal static bool EqualsAllValues(ICollection<TextDecoration> t1, ICollection<TextDecoration> t2)
        {
            if (t1.Count != t2.Count)
            {
                return false;
            }

            foreach (TextDecoration d in t1)
            {
                if (!t2.Contains(d))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets the value of a dependency property on this object. Suppresses exceptions.
        /// </summary>
        /// <param name="prop">The property to set </param>
        /// <param name="value">The new value for this property.</param>
        public void SetValueSafely(DependencyProperty prop, object value)
        {
            // Only ArgumentException is caught, as raised for a value of the wrong type for the
            // property. It is reported through DevAssert and the property keeps its old value;
            // other exceptions still propagate.
            try
            {
                SetValue(prop, value);
            }
            catch (ArgumentException ex)
            {
                DebugTools.DevAssert(false, ex.Message);
            }
        }

        #endregion
    }
}
