/*
 * Loads XAML content into a TextRange from a XAML package, a clipboard string or an already parsed
 * object. Package loading registers the package in PackageStore under a fresh pack URI so the
 * parser context can resolve parts relative to it, then parses the first XAML part. The result
 * either replaces a whole document's blocks for export, or has a loaded Section's blocks spliced
 * in after the insertion point and selected.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using Valbeza.Core;

namespace Valbeza.Serialization
{
    public static class TextRangeExtensionMethods
    {
        /// <summary>
        /// The package is opened read-only. Its store registration is removed in finally even when
        /// parsing throws, and the package itself is disposed after that, at the end of the method.
        /// A package without a XAML part loads nothing.
        /// </summary>
        public static void LoadWithCustomContext(this TextRange range, Stream packageStream, bool export = false)
        {
            // A new GUID per call keeps separate loads from colliding in the process-wide
            // PackageStore.
            var packageUri = new Uri($"pack://temp_{Guid.NewGuid():N}.pkg");
            using var package = Package.Open(packageStream, FileMode.Open, FileAccess.Read);
            PackageStore.AddPackage(packageUri, package);

            try
            {
                var xamlPart = GetXamlPart(package);
                if (xamlPart == null)
                    return;

                var context = ParserContextFactory.Create(packageUri, xamlPart.Uri);

                object content;
                using (var xamlStream = xamlPart.GetStream())
                    content = XamlReader.Load(xamlStream, context);

                if (export)
                    range.LoadElementToExport(content);
                else
                    range.LoadElementFromFile(content);
            }
            finally
            {
                PackageStore.RemovePackage(packageUri);
            }
        }
        /// <summary>
        /// Picks the first part whose content type mentions xaml in any letter case, or whose URI
        /// ends in .xaml. Since &amp;&amp; binds tighter than ||, either test alone is enough.
        /// </summary>
        private static PackagePart GetXamlPart(Package package)
        {
            return package.GetParts().FirstOrDefault(p =>
                p.ContentType != null && p.ContentType.IndexOf("xaml", StringComparison.OrdinalIgnoreCase) >= 0
                || p.Uri.ToString().EndsWith(".xaml", StringComparison.OrdinalIgnoreCase));
        }
        #region Loading methods

        /// <summary>
        /// The string is read as UTF-8 XAML; afterwards the selection collapses to the end of the
        /// range.
        /// </summary>
        public static void LoadElementFromClipboard(this TextRange textRange, string pasteXaml)
        {
            using (var pasteStream = new MemoryStream(Encoding.UTF8.GetBytes(pasteXaml)))
            {                
                // Attempt to load the pasted or imported block    
                textRange.Load(pasteStream, DataFormats.Xaml);
                textRange.Select(textRange.End, textRange.End);
            }
        }

        /// <summary>
        /// Only a Block is passed on, and InsertBlock only moves the children of a Section, so any
        /// other content leaves the document and selection unchanged. When something was inserted,
        /// the range is reselected from the first to the last moved block.
        /// </summary>
        public static void LoadElementFromFile(this TextRange textRange, object content)
        {
            Block firstInsertedBlock = null;
            Block lastInsertedBlock = null;

            var block = content as Block;
            if (block != null)
            {
                InsertBlock(textRange, block, out firstInsertedBlock, out lastInsertedBlock);
            }

            // Re-select inserted content, now that it is in document.
            if (firstInsertedBlock != null && lastInsertedBlock != null)
            {
                textRange.Select(firstInsertedBlock.ElementStart, lastInsertedBlock.ElementEnd);
            }
        }

        /// <summary>
        /// Replaces the content of the document that the range starts in. A Section's blocks are
        /// moved into the document one by one, and a Paragraph is added as the only block. For
        /// either type the range text is cleared first, even when the range start is not directly
        /// in a FlowDocument and nothing else changes.
        /// </summary>
        public static void LoadElementToExport(this TextRange textRange, object content)
        {
            var section = content as Section;
            if (section != null)
            {
                textRange.Text = String.Empty;
                var fd = textRange.Start.Parent as FlowDocument;
                if (fd != null)
                {
                    // Copied to a list because each block is removed from the section during the
                    // loop; a block must leave the section before joining the document, since a
                    // WPF element has one parent.
                    var blocks = section.Blocks.ToList();
                    fd.Blocks.Clear();

                    foreach (var block in blocks)
                    {
                        section.Blocks.Remove(block);
                        fd.Blocks.Add(block);
                    }
                }
            }
            else
            {
                var paragraph = content as Paragraph;
                if (paragraph != null)
                {
                    textRange.Text = String.Empty;
                    var fd = textRange.Start.Parent as FlowDocument;
                    if (fd != null)
                    {
                        fd.Blocks.Clear();
                        fd.Blocks.Add(paragraph);
                    }
                }
            }
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Finds the block collection that holds the insertion point: the FlowDocument or Section
        /// that directly contains it, or the one containing its Paragraph. Any other container,
        /// such as a list item or table cell, leaves blockCollection null and nothing is inserted.
        /// </summary>
        private static void InsertBlock(TextRange textRange, Block block, out Block firstInsertedBlock, out Block lastInsertedBlock)
        {
            firstInsertedBlock = null;
            lastInsertedBlock = null;

            // Figure the container for new block, depending on insertion point
            var blocks = textRange.Start;

            BlockCollection blockCollection = null;

            var flowDocumentAsParent = blocks.Parent as FlowDocument;

            if (flowDocumentAsParent != null)
            {
                blockCollection = flowDocumentAsParent.Blocks;
            }
            else
            {
                var sectionAsParent = blocks.Parent as Section;
                if (sectionAsParent != null)
                {
                    blockCollection = sectionAsParent.Blocks;
                }
                else
                {
                    var paragraphAsParent = blocks.Parent as Paragraph;
                    if (paragraphAsParent != null)
                    {
                        var p = paragraphAsParent;
                        var flowDocAsGrandParent = p.Parent as FlowDocument;
                        if (flowDocAsGrandParent != null)
                        {
                            blockCollection = flowDocAsGrandParent.Blocks;
                        }
                        else
                        {
                            var sectionAsGrandParent = p.Parent as Section;
                            if (sectionAsGrandParent != null)
                            {
                                blockCollection = sectionAsGrandParent.Blocks;
                            }
                        }
                    }
                }
            }
            if (blockCollection != null)
            {
                var section = block as Section;
                if (section != null)
                {
                    var sectionBlocks = section.Blocks;

                    // Insertion starts after the paragraph that holds the insertion point, or after
                    // the container's first block when the point is outside a paragraph, so the
                    // new blocks follow it in their original order.
                    var lastBlock = blocks.Paragraph ?? blockCollection.FirstBlock;
                    foreach (var insertedBlock in sectionBlocks.ToList())
                    {
                        sectionBlocks.Remove(insertedBlock);
                        if (lastBlock != null)
                        {
                            blockCollection.InsertAfter(lastBlock, insertedBlock);
                            lastBlock = insertedBlock;
                        }
                        else
                        {
                            // Empty container.
                            blockCollection.Add(insertedBlock);
                        }

                        // Set only once, for the first block moved.
                        firstInsertedBlock ??= insertedBlock;
                        lastInsertedBlock = insertedBlock;
                    }
                }
            }
        }
        #endregion
    }
}
