/*
 * Extends TextRange so that XAML-package saves and loads carry a per-run style key. On save, the
 * base class writes the package, then a style attribute is inserted into each run element of the
 * embedded XAML. On load, those attributes are read in document order and stripped so the XAML
 * parses, then reapplied to the loaded runs by position. Other formats go straight to the base
 * class.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Documents;
using Valbeza.Wpf;
using System.Text;
using System.Windows.Media;
using System.Text.RegularExpressions;

namespace Valbeza.Serialization
{
    public class TextRangeExtended : TextRange
    {
        public TextRangeExtended(TextPointer tpStart, TextPointer tpEnd) : base(tpStart, tpEnd)
        {
        }

        public void Save(Stream st, string format, bool preserveTextElements)
        {
            // Only the XAML package format takes the style-preserving path.
            if (format == DataFormats.XamlPackage)
            {
                SaveInternal(st,preserveTextElements);
            }
            else
            {
                base.Save(st, format, preserveTextElements);
            }
        }
        /// <summary>
        /// Matches a style attribute and captures its value; a value containing a dot or a quote
        /// does not match.
        /// </summary>
        const string StylePattern = @" style=""(?<style>[^.""]+)""";
        /// <summary>
        /// Pairs the i-th run in EnumerateRunsInRange order with the i-th Run, SubscriptRun or
        /// SuperscriptRun tag found in the XAML, so tag count and order must match the runs that
        /// loading produces. A tag without a style leaves a null entry in styleNames.
        /// </summary>
        public void LoadInternal(Stream st)
        {
            //To avoid issue 
            // "The package cannot be opened because access is denied. Writing is not supported on the package."
            MemoryStream mstNew = new MemoryStream();
            st.CopyTo(mstNew);
            // Checked before loading: when one of the two math font families is not installed
            // system-wide, runs using it are pointed at the copy embedded in the controls
            // assembly.
            bool isSysDefFont = Fonts.SystemFontFamilies.Contains(new FontFamily("Mathcad UniMath Prime"));
            bool isSysConFont = Fonts.SystemFontFamilies.Contains(new FontFamily("Mathcad UniMath"));
            //Load xaml
            string[] styleNames;
            // Opened read-write on the in-memory copy so the edited XAML part can be written back
            // into it.
            using (Package package = Package.Open(mstNew, FileMode.Open, FileAccess.ReadWrite))
            {
                Uri uriXaml = new Uri("/Xaml/Document.xaml", UriKind.Relative);
                PackagePart xamlDcmntPart = package.GetPart(uriXaml);
                string xamlText;
                using (StreamReader sr = new StreamReader(xamlDcmntPart.GetStream()))
                {
                    xamlText = sr.ReadToEnd(); //remove style to import element-styles only
                }
                MatchCollection runElementMatches = Regex.Matches(xamlText,
                    @"<(Run|Valbeza.Controls.Text:(SubscriptRun|SuperscriptRun))[^>]*>");
                styleNames = new string [runElementMatches.Count];
                for (int i = 0; i < runElementMatches.Count; i++)
                {
                    MatchCollection matches = Regex.Matches(runElementMatches[i].Value, StylePattern);
                    if (matches.Count > 0)
                        styleNames[i] = matches[0].Groups["style"].Value;
                }
                // Every matching style attribute is removed before the XAML is parsed; from here
                // the values live only in styleNames.
                xamlText = Regex.Replace(xamlText, StylePattern, "");
                using (Stream data = xamlDcmntPart.GetStream(FileMode.Create, FileAccess.Write))
                {
                    using (StreamWriter sw = new StreamWriter(data))
                        sw.Write(xamlText);
                }

            }
            // Runs after the package is disposed, which commits the rewritten XAML part to mstNew.
            this.LoadWithCustomContext(mstNew);
            if (styleNames.Length > 0)
            {
                int index = 0;
                this.EnumerateRunsInRange().Each(run =>
                {
                    if (index < styleNames.Length && styleNames[index].IsNotEmpty())
                    {
                        var styleName = styleNames[index];
                        TextElementAttachedProperties.SetStyleKey(run, styleName);
                        // A font source containing '#' is resolved against the application pack
                        // URI so fonts referenced by resource path can be found.
                        if (run.FontFamily.Source.Contains("#"))
                        {
                            run.FontFamily = new FontFamily(new Uri("pack://application:,,,"), run.FontFamily.Source);
                        }
                        if (!isSysDefFont && run.FontFamily.Source.Equals("Mathcad UniMath Prime"))
                        {
                            run.FontFamily = new FontFamily(new Uri("pack://application:,,,"), "Valbeza.Controls.Core" + ";component/"
                                + "Fonts/" + "#" + "Mathcad UniMath Prime");
                        }
                        if (!isSysConFont && run.FontFamily.Source.Equals("Mathcad UniMath"))
                        {
                            run.FontFamily = new FontFamily(new Uri("pack://application:,,,"), "Valbeza.Controls.Core" + ";component/"
                                + "Fonts/" + "#" + "Mathcad UniMath");
                        }
                        // Tag keeps the name too; SaveInternal falls back to it when the style key
                        // is null.
                        run.Tag = styleName;
                    }
                    // Advances for every run, styled or not, keeping the index in step with the
                    // tag list.
                    ++index;
                });
            }
        }
        
        /// <summary>
        /// Inserts each run's style key, or its Tag when no key is set, as a style attribute right
        /// after the run's tag name in the saved XAML. It then writes the whole updated package to
        /// st.
        /// </summary>
        public void SaveInternal(Stream st, bool preserveTextElements)
        {
            MemoryStream mst = new MemoryStream();
            //save xaml
            base.Save(mst, DataFormats.XamlPackage, preserveTextElements);
            using (Package package = Package.Open(mst, FileMode.Open, FileAccess.ReadWrite))
            {
                Uri uriXaml = new Uri("/Xaml/Document.xaml", UriKind.Relative);
                PackagePart xamlDcmntPart = package.GetPart(uriXaml);
                string xamlText;
                using (StreamReader sr = new StreamReader(xamlDcmntPart.GetStream()))
                {
                    xamlText = sr.ReadToEnd();
                }
                StringBuilder sb = new StringBuilder(xamlText);

                int runElementPosition = 0;
                int offset = 0;
                this.EnumerateRunsInRange()
                    .Each(run =>
                    {
                            var styleName = TextElementAttachedProperties.GetStyleKey(run)
                                    ?? (string)run.Tag;
                            // Runs implementing ICustomFontSizeOwner are written with a
                            // namespace-qualified tag, so the search pattern must include the
                            // namespace, e.g. "<Some.Namespace:SubscriptRun".
                            string className = run is ICustomFontSizeOwner
                            ? run.GetType().Namespace + ":" + run.GetType().Name
                            : run.GetType().Name;
                            string classSearchPattern = "<" + className;
                        // Each search starts one past the previous match, so runs are matched to
                        // tags in document order.
                        runElementPosition = xamlText.IndexOf(classSearchPattern, runElementPosition + 1, StringComparison.Ordinal);
                        //remove white spaces before current run element; a run whose tag is not
                        //found (-1) is left to the check below
                        while (runElementPosition > -1 && string.CompareOrdinal(xamlText, runElementPosition, "<Run> </Run>", 0, "<Run> </Run>".Length) == 0 && run.Text != " ")
                        {
                            runElementPosition = xamlText.IndexOf(classSearchPattern, runElementPosition + 1, StringComparison.Ordinal);
                        }
                        if (!IEnumeratorExtension.IsNullOrEmpty(styleName) &&
                            DebugTools.DevAssert(runElementPosition > -1).Passed)
                        {
                            string styleAttribute = " style=\"" + styleName + "\"";
                            // Positions come from the unchanged xamlText while inserts go into sb,
                            // so offset adds the length of every earlier insert. Example: after
                            // inserting ' style="A"' (10 characters) at the first tag, a tag found
                            // at 200 in xamlText is edited at 210 in sb.
                            sb.Insert(runElementPosition + offset + classSearchPattern.Length, styleAttribute);
                            offset += styleAttribute.Length; // shift for other elements with inserted attribute
                        }
                    });
                using (Stream data = xamlDcmntPart.GetStream(FileMode.Create, FileAccess.Write))
                {
                    using (StreamWriter sw = new StreamWriter(data))
                    {
                        sw.Write(sb.ToString());
                        sw.Flush();
                    }
                }
            }
            // Written after the package is disposed, since disposal stores the changed part;
            // WriteTo copies the whole buffer regardless of the stream position.
            mst.WriteTo(st);
        }

        /// <summary>
        /// Counterpart of Save: XAML packages go through LoadInternal so stored style attributes
        /// are reapplied to the runs.
        /// </summary>
        public void Load(Stream st, string format)
        {
            if (format == DataFormats.XamlPackage)
            {
                LoadInternal(st);
            }
            else
            {
                base.Load(st, format);
            }
        }
    }
}
