using System.Diagnostics.CodeAnalysis;
using System.IO.Packaging;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Documents.Serialization;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Serialization;
namespace Valbeza.Xml;

/// <summary>
/// Contains the names to be given to specific <see cref="FrameworkElement" />s
/// when they have custom requirements to be processed after the <see cref="XpsDocumentCreator" />
/// creates the XPS document.
/// </summary>
[SuppressMessage("Naming", "CA1707:Identifiers should not contain underscores")]
public static class XpsCustomNames
{
	/// <summary>
	/// Tag for <see cref="PageOutputRow" /> to place graph in center, no border.
	/// </summary>
	public const string Body = "PageBody";
	/// <summary>
	/// Tag for graph in header of PDF page.
	/// </summary>
	public const string Header = "Header";
	/// <summary>
	/// Tag for graph in footer of PDF page.
	/// </summary>
	public const string Footer = "Footer";
	/// <summary>
	/// Tag for RenderPlaceHolderVisual to indicate this is not an I/O element so do not draw it (not used).
	/// </summary>
	public const string Region = "Region";

	/// <summary>
	/// Tag to indicate the element is an Adorner which is to be ignored by both Page Width adjustment and Clipping.
	/// </summary>
	public const string Adorner = "Adorner";

}
