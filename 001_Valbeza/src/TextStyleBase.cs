/*
 * Wraps a WPF Style that describes text formatting and keeps typed fields in step with its
 * setters. Every property setter goes through Update, which copies the Style, writes or removes
 * the setter, and refreshes the field from the local or inherited value. _htPropertyToIndex holds
 * the position of each local setter, so lookups and removals go straight to it. Inheritance runs
 * through Style.BasedOn: UpdateBasedOn rebases onto another style and drops setters that repeat
 * the inherited value, while MergeBasedOn flattens the chain into local setters. A snapshot of an
 * earlier style feeds the IsDeletedProperty and IsModify checks. Keys carry a '~' suffix built
 * from clock ticks, so styles with the same name get distinct keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using JetBrains.Annotations;
using Valbeza.Core;
using Valbeza.Wpf;
namespace Valbeza
{
    public abstract class TextStyleBase : ITextStyle, ITextStyleObject
    {
        protected string _baseOnKey;
        protected FontFamily _fontFamily;
        protected FontWeight? _fontWeight;
        protected FontStyle? _fontStyle;
        protected FontStretch _fontStretch;
        protected Thickness? _margin;
        protected Brush _background;
        protected Brush _foreground;
        protected TextEffectCollection _textEffectCollection;
        [CanBeNull]
        protected TextDecorationCollection _textDecorationCollection;
        protected BaselineAlignment? _baselineAlignment;
        protected TextAlignment? _textAlignment;
        protected TextMarkerStyle? _markerStyle;
        protected double? _fontSize;
        protected double? _textIndent;
        protected FontVariants? _fontVariants;
        /// <summary>
        /// Maps a property name to its index in Style.Setters for setters held locally. A name
        /// missing here means the value, if any, comes from the BasedOn chain. Indexes must be kept
        /// in step whenever setters are added or removed.
        /// </summary>
        protected Hashtable _htPropertyToIndex = new Hashtable();
        /// <summary>
        /// Names of setters the old style had and the current style lacks. It is filled from the
        /// old style first, then CloneSetters removes every name the new style still sets.
        /// </summary>
        protected Hashtable _htDeletedPropertyToIndex = new Hashtable();
        /// <summary>
        /// The old style's values by property name, with defaults for a few text properties. These
        /// values are the baseline for the IsModify and IsDeletedProperty checks.
        /// </summary>
        protected Hashtable _htOldPropertyToIndex = new Hashtable();
        /// <summary>
        /// Separator between a style's name and the unique suffix in its key, e.g. 'Body~123'.
        /// </summary>
        public const char StyleUniqueKeySign = '~';
        public const int FontSizeRoundingDecimal = 3;

        protected TextStyleBase([NotNull] TextStyleData textStyleData, bool basedOnValues = true)
        {
            // Null data returns at once and leaves Style null.
            if (textStyleData == null)
                return;
            // The old style must be read before cloning, because cloning takes every name the new
            // style still sets off the deleted list.
            UpdateDeletedProperties(textStyleData.OldStyle);
            Style = CloneStyleAndSetters(textStyleData.Style);
            StyleKey = textStyleData.StyleKey;
            Name = textStyleData.StyleName;
            _baseOnKey = textStyleData.BaseOnKey;
            // With basedOnValues false, fields for properties that only the base sets stay
            // unfilled.
            if (!basedOnValues)
                return;
            UpdateBasedOnMembersValue(Style.BasedOn);
        }

        /// <summary>
        /// Records each old setter's index and value by name; a null old style records nothing. For
        /// Foreground, Background, FontWeight, FontStyle and FontSize, a missing local value comes
        /// from the old style's base chain. Failing that it gets a default (black, transparent,
        /// normal, normal, 11 points in device-independent pixels), so these five always have an
        /// old value to compare against.
        /// </summary>
        public void UpdateDeletedProperties([CanBeNull] Style oldStyle)
        {
            if (oldStyle != null)
            {
                int index = 0;
                foreach (Setter setter in oldStyle.Setters.OfType<Setter>())
                {
                    _htDeletedPropertyToIndex[(object)setter.Property.Name] = (object)index;
                    _htOldPropertyToIndex[(object)setter.Property.Name] = setter.Value;
                    ++index;
                }
                if (!_htOldPropertyToIndex.ContainsKey((object)TextElement.ForegroundProperty.Name))
                    _htOldPropertyToIndex[(object)TextElement.ForegroundProperty.Name] = GetBasedOnSetterValue(oldStyle, TextElement.ForegroundProperty.Name) ?? (object)new SolidColorBrush(Colors.Black);
                if (!_htOldPropertyToIndex.ContainsKey((object)TextElement.BackgroundProperty.Name))
                    _htOldPropertyToIndex[(object)TextElement.BackgroundProperty.Name] = GetBasedOnSetterValue(oldStyle, TextElement.BackgroundProperty.Name) ?? (object)new SolidColorBrush(Colors.Transparent);
                if (!_htOldPropertyToIndex.ContainsKey((object)TextElement.FontWeightProperty.Name))
                    _htOldPropertyToIndex[(object)TextElement.FontWeightProperty.Name] = GetBasedOnSetterValue(oldStyle, TextElement.FontWeightProperty.Name) ?? (object)FontWeights.Normal;
                if (!_htOldPropertyToIndex.ContainsKey((object)TextElement.FontStyleProperty.Name))
                    _htOldPropertyToIndex[(object)TextElement.FontStyleProperty.Name] = GetBasedOnSetterValue(oldStyle, TextElement.FontStyleProperty.Name) ?? (object)FontStyles.Normal;
                if (!_htOldPropertyToIndex.ContainsKey((object)TextElement.FontSizeProperty.Name))
                    _htOldPropertyToIndex[(object)TextElement.FontSizeProperty.Name] = GetBasedOnSetterValue(oldStyle, TextElement.FontSizeProperty.Name) ?? (object)WpfUtils.PointsToDips(11.0);
            }
        }

        /// <summary>
        /// Copies the given style so later edits leave it alone; the base style itself is shared,
        /// not copied. Fields are filled from local setters during the clone, then from the base
        /// chain for the rest.
        /// </summary>
        protected TextStyleBase(Style style)
        {
            Style = CloneStyleAndSetters(style);
            UpdateBasedOnMembersValue(Style.BasedOn);
        }

        /// <summary>
        /// Builds a fresh style from a text format. For each property whose Mixed flag is set, a
        /// fixed default is used instead of the format's value. With reset true, the format's value
        /// is always taken.
        /// </summary>
        protected TextStyleBase(Valbeza.Core.TextFormat textFormat, bool reset = false)
        {
            Style = new Style(typeof(IFrameworkInputElement));
            // An empty base key is stored as null.
            BasedOnKey = textFormat.BasedOnKey.IsNullOrEmpty<char>() ? (string)null : textFormat.BasedOnKey;
            // A format without a key gets a unique one made from 'New', i.e. 'New~' plus the
            // current ticks.
            StyleKey = textFormat.StyleKey ?? TextStyleUniqueKeyGenerator(StyleActionTypeEnum.New.ToString());
            // Name has not been assigned yet in this constructor, so it is taken from the key
            // minus its suffix, e.g. 'Body~123' gives 'Body'.
            if (Name == null || Name == "areaLayoutStyle" || (Name == "headerLayoutStyle" || Name == "footerLayoutStyle"))
                Name = TextStyleStripKeyGenerator(StyleKey);
            // An empty font family source falls back to Tahoma unless reset is true.
            if (textFormat.FontFamily.Source.IsNotEmpty<char>() | reset)
                FontFamily = textFormat.FontFamily;
            else
                FontFamily = new FontFamily("Tahoma");
            if (!textFormat.MixedFontWeight | reset)
                FontWeight = new FontWeight?(textFormat.FontWeight);
            else
                FontWeight = new FontWeight?(FontWeights.Normal);
            if (!textFormat.MixedFontSize | reset)
                FontSize = new double?(textFormat.FontSize);
            else
                FontSize = new double?(WpfUtils.PointsToDips(11.0));
            if (!textFormat.MixedFontStyle | reset)
                FontStyle = new FontStyle?(textFormat.FontStyle);
            else
                FontStyle = new FontStyle?(FontStyles.Normal);
            // A null format background is stored as transparent.
            if (!textFormat.MixedBackground | reset)
                Update("Background", textFormat.Background ?? (Brush)new SolidColorBrush(Colors.Transparent));
            else if (textFormat.MixedBackground)
                Update("Background", (Brush)new SolidColorBrush(Colors.Transparent));
            // A null foreground adds no setter, since Update with null only removes an existing
            // local setter.
            if (!textFormat.MixedForeground | reset)
                Update("Foreground", textFormat.Foreground);
            else
                Update("Foreground", (Brush)new SolidColorBrush(Colors.Black));
            // A zero margin is skipped unless reset is true: Thickness(0) leaves no Margin setter,
            // while Thickness(5,0,0,0) is stored. A null margin compares unequal and goes to
            // Update, which stores nothing for null.
            Thickness? margin = textFormat.Margin;
            Thickness thickness = new Thickness();
            if (!margin.Equals((object)thickness) | reset)
                Margin = textFormat.Margin;
            if (!textFormat.MixedMarkerStyle | reset)
                MarkerStyle = new TextMarkerStyle?(textFormat.MarkerStyle);
            else if (textFormat.MixedMarkerStyle)
                MarkerStyle = new TextMarkerStyle?(TextMarkerStyle.None);
            // Text indent is stored whatever the Mixed flags say.
            Update("TextIndent", (object)textFormat.TextIndent);
            if (!textFormat.MixedTextAlignment | reset)
                TextAlignment = new TextAlignment?(textFormat.TextAlignment);
            else
                TextAlignment = new TextAlignment?(System.Windows.TextAlignment.Left);
            // The lifted comparison is false only when the collection is null. Any non-null
            // collection is stored, even an empty one (0 >= 0). A null one is passed only with
            // reset and then adds no setter.
            int? count = textFormat.TextDecorations?.Count;
            int num = 0;
            if (count >= num | reset)
                Update("TextDecorations", (object)textFormat.TextDecorations);
            // Variants are stored only when they differ from Normal, or when reset is true.
            if (textFormat.Variants != System.Windows.FontVariants.Normal | reset)
                FontVariants = new FontVariants?(textFormat.Variants);
        }

        /// <summary>
        /// Starts from an empty style whose key is made unique from the name, e.g. 'Body' gives
        /// 'Body~' plus the ticks.
        /// </summary>
        protected TextStyleBase(
          string name)
          : this(new TextStyleData(name, TextStyleUniqueKeyGenerator(name), new Style(), (string)null))
        {
        }

        /// <summary>
        /// Same as above, but keeps the caller's key.
        /// </summary>
        protected TextStyleBase(
          string name,
          string key)
          : this(new TextStyleData(name, key, new Style(), (string)null))
        {
        }

        public double Weight { get; }

        /// <summary>
        /// Each property setter below goes through Update. Assigning null removes the local setter,
        /// and the getter then returns the value inherited from the base chain, if any.
        /// </summary>
        public double? TextIndent
        {
            get => _textIndent;
            set => Update("TextIndent", (object)value);
        }

        public FontStyle? FontStyle
        {
            get => _fontStyle;
            set => Update("FontStyle", (object)value);
        }

        public string Name { get; set; }

        public string StyleKey { get; set; }

        public Style Style { get; private set; }

        public string BasedOnKey
        {
            get => _baseOnKey;
            set => _baseOnKey = value;
        }

        public FontWeight? FontWeight
        {
            get => _fontWeight;
            set => Update("FontWeight", (object)value);
        }

        public double? FontSize
        {
            get => _fontSize;
            set => Update("FontSize", (object)value);
        }

        public Thickness? Margin
        {
            get => _margin;
            set => Update("Margin", (object)value);
        }

        public double Stretch { get; }

        public FontFamily FontFamily
        {
            get => _fontFamily;
            set => Update("FontFamily", (object)value);
        }

        public bool Bold { get; }

        public bool Italic { get; }

        public bool Normal { get; }

        public bool Oblique { get; }

        public Brush Background
        {
            get => _background;
            set => Update("Background", (object)value);
        }

        public Brush Foreground
        {
            get => _foreground;
            set => Update("Foreground", (object)value);
        }

        public TextMarkerStyle? MarkerStyle
        {
            get => _markerStyle;
            set => Update("MarkerStyle", (object)value);
        }

        [CanBeNull]
        public TextDecorationCollection TextDecorations
        {
            get => _textDecorationCollection;
            set => Update("TextDecorations", (object)value);
        }

        /// <summary>
        /// Stored under 'Variants', the name that both UpdateMemberValue and the dependency
        /// property lookup use.
        /// </summary>
        public FontVariants? FontVariants
        {
            get => _fontVariants;
            set => Update("Variants", (object)value);
        }

        public TextEffectCollection TextEffects => _textEffectCollection;

        public BaselineAlignment? BaselineAlignment
        {
            get => _baselineAlignment;
            set => Update("BaselineAlignment", (object)value);
        }

        public TextAlignmentExt? TextAlignmentExt => new TextAlignmentExt?();

        public TextAlignment? TextAlignment
        {
            get => _textAlignment;
            set => Update("TextAlignment", (object)value);
        }

        public bool Condenst { get; }

        /// <summary>
        /// Collects effective setters by property name. The base chain is visited first with
        /// isInherited true, then this style's own setters overwrite those entries with isInherited
        /// false, so each entry shows its nearest source. FontSize is converted from
        /// device-independent pixels to points and rounded to one decimal. The passed dictionary is
        /// filled and returned.
        /// </summary>
        public Dictionary<string, TextStylePropertyInfoExt> GetSetters(
          Style textStyle,
          Dictionary<string, TextStylePropertyInfoExt> setterCollection,
          bool isInherited = false)
        {
            if (textStyle.BasedOn != null)
                GetSetters(textStyle.BasedOn, setterCollection, true);
            foreach (Setter setter1 in textStyle.Setters.OfType<Setter>())
            {
                object value = setter1.Value;
                if (setter1.Property.Name == "FontSize")
                    value = (object)Math.Round(WpfUtils.DipsToPoints((double)value), 1);
                setterCollection[setter1.Property.Name] = new TextStylePropertyInfoExt(isInherited, value);
            }
            return setterCollection;
        }

        /// <summary>
        /// The copy keeps the same BasedOn instance. CloneSetters refreshes the index table and the
        /// fields against the copy's setter list.
        /// </summary>
        protected Style CloneStyleAndSetters(Style style)
        {
            Style style1 = new Style(style.TargetType, style.BasedOn);
            CloneSetters(style.Setters, style1);
            return style1;
        }

        /// <summary>
        /// Plain copy of the setters that leaves this object's tables and fields untouched; null
        /// gives null.
        /// </summary>
        public static Style CloneStyle(Style style)
        {
            if (style == null)
                return (Style)null;
            Style style1 = new Style(style.TargetType, style.BasedOn);
            foreach (Setter setter in style.Setters.OfType<Setter>())
                style1.Setters.Add((SetterBase)new Setter(setter.Property, setter.Value));
            return style1;
        }

        /// <summary>
        /// Any existing suffix is stripped first, so 'Body~111' becomes 'Body~' plus the current
        /// ticks instead of gaining a second suffix. Two calls within the same tick give the same
        /// key.
        /// </summary>
        public static string TextStyleUniqueKeyGenerator(string key) => TextStyleStripKeyGenerator(key) + "~" + DateTime.Now.Ticks;

        /// <summary>
        /// Keeps the text up to the last '~': 'A~B~C' gives 'A~B', and a key without '~' is
        /// returned unchanged.
        /// </summary>
        public static string TextStyleStripKeyGenerator(string key) => key.Split('~').Length != 1 ? key.Substring(0, key.LastIndexOf('~')) : key;

        /// <summary>
        /// Turns the inheritance chain into local setters and detaches the base, so every property
        /// ends up held locally.
        /// </summary>
        public void MergeBasedOn()
        {
            _baseOnKey = (string)null;
            // Must run before the index table is cleared. It resets only fields whose property is
            // not set locally, and it reads that from the table.
            ClearHeritageProperties();
            _htPropertyToIndex.Clear();
            if (Style.BasedOn == null)
                return;
            Style style = CloneStyleAndSetters(Style);
            MergeBasedOnSetters(style, style.BasedOn);
            style.BasedOn = (Style)null;
            Style = style;
            // Rebuilds indexes over local and merged setters alike, and each field takes its
            // merged value.
            int index = 0;
            foreach (Setter setter in Style.Setters.OfType<Setter>())
            {
                _htPropertyToIndex[(object)setter.Property.Name] = (object)index;
                ++index;
                UpdateMemberValue(setter.Property.Name, setter.Value);
            }
        }

        /// <summary>
        /// Appends to style's own setter collection and leaves this object's index table alone;
        /// MergeBasedOn rebuilds that table afterwards.
        /// </summary>
        public static void MergeBasedOnSetters(Style style, Style basedOn)
        {
            foreach (Setter setter in basedOn.Setters.OfType<Setter>())
            {
                // Local setters win. A base value is added only when the style has nothing for
                // that property. Because the recursion runs the farthest ancestor last, the
                // nearest base that has a value is the one that fills the gap.
                if (style.GetSetterValue(setter.Property) == null)
                    style.Setters.Add((SetterBase)new Setter(setter.Property, setter.Value));
            }
            if (basedOn.BasedOn != null)
                MergeBasedOnSetters(style, basedOn.BasedOn);
        }

        /// <summary>
        /// Rebases this style onto basedOn, or onto nothing when it is null, and rebuilds Style
        /// with only the local setters that still matter. With isFixInHeritage true, a setter equal
        /// to the value basedOn already supplies is dropped so it follows the base. With false,
        /// every setter is kept.
        /// </summary>
        public void UpdateBasedOn(
          ITextStyle basedOn,
          ICollection<TextStyleData> stylesCollection,
          bool isFixInHeritage = true)
        {
            Style checkedBasedOn = (Style)null;
            _baseOnKey = (string)null;
            // Resets fields that came from the old base while the index table still describes the
            // old style.
            ClearHeritageProperties();
            if (basedOn != null)
            {
                // The base is first rebased onto the style its BasedOnKey names in
                // stylesCollection. That call repeats the step further up, so the whole chain is
                // rebuilt before it is used.
                if (basedOn.BasedOnKey != null & isFixInHeritage)
                {
                    TextStyle basedOn1 = new TextStyle(stylesCollection.FirstOrDefault<TextStyleData>((Func<TextStyleData, bool>)(styleData => styleData.StyleKey == basedOn.BasedOnKey)), true);
                    basedOn.UpdateBasedOn((ITextStyle)basedOn1, stylesCollection);
                }
                _baseOnKey = basedOn.StyleKey;
                checkedBasedOn = basedOn.Style;
            }
            // The new style keeps the target type and points at the new base's Style.
            Style checkedStyle = new Style(Style.TargetType, (Style)checkedBasedOn);
            _htPropertyToIndex.Clear();
            foreach (Setter setter in Style.Setters.OfType<Setter>())
            {
                // Without a base every setter is kept as a local value.
                object setterValue = basedOn?.GetSetterValue(setter.Property.Name, isFixInHeritage);
                bool flag;
                // Brushes compare by their ToString text, so two distinct SolidColorBrush objects
                // with the same color count as equal.
                if (setterValue is Brush brush)
                {
                    flag = brush.ToString() != ((object)setter.Value).ToString();
                }
                else if (setterValue is double num)
                {
                    // Doubles compare after rounding to three decimals: 14.6666 and 14.6667 both
                    // become 14.667, so the setter is dropped as redundant.
                    double? nullable = new double?(Math.Round(num, 3));
                    double d = Math.Round((double)setter.Value, 3);
                    flag = !nullable.HasValue || nullable.GetValueOrDefault() != d;
                }
                else if (setterValue is TextDecorationCollection decorationCollection)
                {
                    // Decoration collections compare by count only; other values use Equals.
                    int count1 = decorationCollection.Count;
                    TextDecorationCollection textDecorationCollection = (TextDecorationCollection)setter.Value;
                    flag = count1 != textDecorationCollection.Count;
                }
                else
                    flag = setterValue != null && !setterValue.Equals(setter.Value);
                // A setter is kept when the base has no value, the value differs, or fixing is
                // off. Kept setters get new indexes in checkedStyle and refresh their fields.
                if (setterValue == null | flag || !isFixInHeritage)
                {
                    checkedStyle.Setters.Add((SetterBase)new Setter(setter.Property, setter.Value));
                    _htPropertyToIndex[(object)setter.Property.Name] = (object)(checkedStyle.Setters.Count - 1);
                    UpdateMemberValue(setter.Property.Name, setter.Value);
                }
            }
            // Fields of properties not kept locally then take the new base chain's values; Style
            // is swapped last, after the index table was built for checkedStyle.
            UpdateBasedOnMembersValue(checkedStyle.BasedOn);
            Style = checkedStyle;
        }

        /// <summary>
        /// Nulls the fields of properties that the direct base sets and this style does not; only
        /// the direct base's setters are looked at.
        /// </summary>
        protected void ClearHeritageProperties()
        {
            if (Style.BasedOn == null)
                return;
            foreach (Setter setter in Style.BasedOn.Setters.OfType<Setter>())
            {
                if (!_htPropertyToIndex.ContainsKey((object)setter.Property.Name))
                    UpdateMemberValue(setter.Property.Name, (object)null);
            }
        }

        /// <summary>
        /// Maps a property name to its cached field and ignores unknown names; null clears the
        /// field. Values are unboxed by cast, so a value of another type throws. MarkerStyle is the
        /// exception: its 'as' yields null instead.
        /// </summary>
        protected void UpdateMemberValue(string propertyName, object value)
        {
            switch (propertyName)
            {
                case "BaselineAlignment":
                    _baselineAlignment = (BaselineAlignment?)value;
                    break;
                case "Background":
                    _background = (Brush)value;
                    break;
                case "FontFamily":
                    _fontFamily = (FontFamily)value;
                    break;
                case "FontSize":
                    _fontSize = (double?)value;
                    break;
                case "FontStyle":
                    _fontStyle = (FontStyle?)value;
                    break;
                case "FontWeight":
                    _fontWeight = (FontWeight?)value;
                    break;
                case "Foreground":
                    _foreground = (Brush)value;
                    break;
                case "TextAlignment":
                    _textAlignment = (TextAlignment?)value;
                    break;
                case "TextEffects":
                    _textEffectCollection = (TextEffectCollection)value;
                    break;
                case "TextDecorations":
                    _textDecorationCollection = (TextDecorationCollection)value;
                    break;
                case "MarkerStyle":
                    _markerStyle = value as TextMarkerStyle?;
                    break;
                case "TextIndent":
                    _textIndent = (double?)value;
                    break;
                case "Variants":
                    _fontVariants = (FontVariants?)value;
                    break;
                case nameof(Margin):
                    _margin = (Thickness?)value;
                    break;
            }
        }

        /// <summary>
        /// Recurses to the farthest ancestor first and works back, so a nearer base overwrites a
        /// farther one. A grandparent FontSize of 12 and a parent FontSize of 14 leave the field at
        /// 14. Properties set locally are skipped.
        /// </summary>
        protected void UpdateBasedOnMembersValue(Style style)
        {
            if (style == null)
                return;
            UpdateBasedOnMembersValue(style.BasedOn);
            foreach (Setter setter in style.Setters.OfType<Setter>())
            {
                if (!_htPropertyToIndex.ContainsKey((object)setter.Property.Name))
                    UpdateMemberValue(setter.Property.Name, setter.Value);
            }
        }

        /// <summary>
        /// Appends copies and records their positions in the target style's collection, which the
        /// index table refers to once that style becomes Style. A name set here is taken off the
        /// deleted list.
        /// </summary>
        protected void CloneSetters(SetterBaseCollection setters, Style style)
        {
            foreach (Setter setter in setters.OfType<Setter>())
            {
                style.Setters.Add((SetterBase)new Setter(setter.Property, setter.Value));
                _htPropertyToIndex[(object)setter.Property.Name] = (object)(style.Setters.Count - 1);
                _htDeletedPropertyToIndex.Remove((object)setter.Property.Name);
                UpdateMemberValue(setter.Property.Name, setter.Value);
            }
        }

        /// <summary>
        /// True when the property is on the deleted list and value prints the same text as the old
        /// value; a null value gives false.
        /// </summary>
        public bool IsDeletedProperty(string propertyName, object value) => _htDeletedPropertyToIndex.ContainsKey((object)propertyName) && value != null && _htOldPropertyToIndex[(object)propertyName].ToString().Equals(value.ToString());

        /// <summary>
        /// Compares with Equals against the old value or the default UpdateDeletedProperties filled
        /// in. A null value, or a property with no old entry, gives false.
        /// </summary>
        public bool IsModifyProperty(string propertyName, object value) => value != null && _htOldPropertyToIndex.ContainsKey((object)propertyName) && !_htOldPropertyToIndex[(object)propertyName].Equals(value);

        /// <summary>
        /// Only the counts of the old and new collections are compared.
        /// </summary>
        public bool IsModifyPropertyCollection(string propertyName, ICollection value) => value != null && _htOldPropertyToIndex.ContainsKey((object)propertyName) && ((ICollection)_htOldPropertyToIndex[(object)propertyName]).Count != value.Count;

        public bool IsModifyPropertyString(string propertyName, object value) => value != null && _htOldPropertyToIndex.ContainsKey((object)propertyName) && !_htOldPropertyToIndex[(object)propertyName].ToString().Equals(value.ToString());

        /// <summary>
        /// Parses the old value's text as a double. An old value of 14.6667, a value of 14.6 and a
        /// tolerance of 0.01 give a gap of 0.0667, so the result is true. A missing old entry gives
        /// false.
        /// </summary>
        public bool IsModifyProperty(string propertyName, double value, double tolerance) => _htOldPropertyToIndex.ContainsKey((object)propertyName) && Math.Abs(double.Parse(_htOldPropertyToIndex[(object)propertyName].ToString()) - value) > tolerance;

        /// <summary>
        /// Every property setter ends here. Style is first replaced by a copy, so the change lands
        /// on a new object instead of one that may already be in use. The setter is then written or
        /// removed, and the field is refreshed from the effective value, local first and then the
        /// base chain.
        /// </summary>
        protected void Update(string propertyName, object value)
        {
            Style = CloneStyleAndSetters(Style);
            SetSetterValue(propertyName, value);
            UpdateMemberValue(propertyName, this.GetSetterValue(propertyName, true));
        }

        /// <summary>
        /// Looks for a public static field named propertyName plus 'Property', e.g. 'FontSize'
        /// finds FontSizeProperty; returns null when the type has none.
        /// </summary>
        public FieldInfo GetDependencyProperties(Type type, string propertyName)
        {
            IEnumerable<FieldInfo> source = ((IEnumerable<FieldInfo>)type.GetFields(BindingFlags.Static | BindingFlags.Public)).Where<FieldInfo>((Func<FieldInfo, bool>)(p => p.Name == propertyName + "Property"));
            return source.Count<FieldInfo>() <= 0 ? null : source.FirstOrDefault<FieldInfo>();
        }

        /// <summary>
        /// Reads the local value through the index table. Otherwise it walks the base chain only
        /// when isFixInHeritage is true, and returns null when it is false.
        /// </summary>
        public object GetSetterValue(string propertyName, bool isFixInHeritage = false)
        {
            if (_htPropertyToIndex[(object)propertyName] != null)
                return ((Setter)Style.Setters[(int)_htPropertyToIndex[(object)propertyName]]).Value;
            return isFixInHeritage ? GetBasedOnSetterValue(Style, propertyName) : (object)null;
        }

        /// <summary>
        /// Starts at the base, not at style itself, and returns the first non-null value found up
        /// the chain.
        /// </summary>
        public static object GetBasedOnSetterValue(Style style, string propertyName)
        {
            if (style?.BasedOn != null)
            {
                Style basedOn = style.BasedOn;
                do
                {
                    object setterValue = GetSetterValue(basedOn, propertyName);
                    if (setterValue != null)
                        return setterValue;
                    basedOn = basedOn.BasedOn;
                }
                while (basedOn != null);
            }
            return (object)null;
        }

        /// <summary>
        /// Returns the first setter whose property has that name; null for a null style or no
        /// match.
        /// </summary>
        public static object GetSetterValue(Style style, string propertyName)
        {
            if (style != null)
            {
                Setter setter = (Setter)style.Setters.FirstOrDefault<SetterBase>((Func<SetterBase, bool>)(prop => ((Setter)prop).Property.Name == propertyName));
                if (setter != null)
                    return setter.Value;
            }
            return (object)null;
        }

        /// <summary>
        /// Null removes the local setter; a non-null value overwrites the local setter or adds a
        /// new one.
        /// </summary>
        public void SetSetterValue(string propertyName, object value)
        {
            if (value == null)
            {
                if (!_htPropertyToIndex.ContainsKey((object)propertyName))
                    return;
                // Removing a setter shifts every later setter down by one: renumber their indexes.
                int removedIndex = (int)_htPropertyToIndex[(object)propertyName];
                Style.Setters.RemoveAt(removedIndex);
                _htPropertyToIndex.Remove((object)propertyName);
                // Keys are copied to a list first because entries change inside the loop. For
                // example, removing index 1 of three setters moves index 2 to 1.
                foreach (object key in _htPropertyToIndex.Keys.Cast<object>().ToList())
                {
                    if ((int)_htPropertyToIndex[key] > removedIndex)
                        _htPropertyToIndex[key] = (object)((int)_htPropertyToIndex[key] - 1);
                }
            }
            else
            {
                if (_htPropertyToIndex.ContainsKey((object)propertyName))
                {
                    ((Setter)Style.Setters[(int)_htPropertyToIndex[(object)propertyName]]).Value = value;
                }
                else
                {
                    // The dependency property is looked up by name on these types in this order,
                    // and the first match wins. A name none of them declares is dropped without
                    // adding a setter.
                    FieldInfo fieldInfo = GetDependencyProperties(typeof(TextElement), propertyName) ?? GetDependencyProperties(typeof(Inline), propertyName) ?? GetDependencyProperties(typeof(Block), propertyName) ?? GetDependencyProperties(typeof(TextFormat), propertyName) ?? GetDependencyProperties(typeof(Paragraph), propertyName) ?? GetDependencyProperties(typeof(Typography), propertyName);
                    if (!(fieldInfo != null))
                        return;
                    Style.Setters.Add((SetterBase)new Setter((DependencyProperty)fieldInfo.GetValue((object)null), value));
                    _htPropertyToIndex[(object)propertyName] = (object)(Style.Setters.Count - 1);
                }
            }
        }
    }
}
