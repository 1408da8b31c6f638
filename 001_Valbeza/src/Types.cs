using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Media.Imaging;
using System.Xml;
using Valbeza.Services;
using JetBrains.Annotations;
using System.Windows;

namespace Valbeza
{
	/// <summary>
	/// Cross-platform clipboard operations.
	/// </summary>
	public interface IClipboard
	{
		/// <summary>
		/// Text, Image, PrimeObject, XMLSpreadsheet and SExpression each have a Has query beside
		/// the getter. GetFormattedText and GetPrimeXamlStream have no such query.
		/// </summary>
		void Clear();
		string GetText();
		void SetText(string text);
		bool HasText();
		BitmapSource GetImage();
		bool HasImage();
		object GetPrimeObject();
		bool HasPrimeObject();
		XmlDocument GetXMLSpreadsheet();
		bool HasXMLSpreadsheet();
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#"), SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
		string GetFormattedText(out string dataFormat, out bool isPlainText);
		Stream GetPrimeXamlStream();
		void SetSExpression(string sExpression);
		bool HasSExpression();
		string GetSExpression();
	}

	/// <summary>
	/// Provides means to encrypt and verify data.
	/// </summary>
	public interface IEncryptor : Valbeza.Services.IService
	{
		/// <summary>
		/// Create encryption key given data.
		/// </summary>
		/// <param name="data">String to encrypt.</param>
		/// <returns>Encrypted data bytes.</returns>
		byte[] Encrypt(string data);

		/// <summary>
		/// Match given string against encrypted data.
		/// </summary>
		/// <param name="encryptedData">Encrypted bytes.</param>
		/// <param name="data">String.</param>
		bool MatchesEncrypted(byte[] encryptedData, string data);

		/// <summary>
		/// Indicate if encrypted data should be updated, given the version of the file being read.
		/// </summary>
		/// <param name="formatVersion">Version of file being read.</param>
		bool ShouldUpdateEncryption(Version formatVersion);

		/// <summary>
		/// Update encryption data so it matches the version that it is specified in the file. 
		/// </summary>
		/// <param name="encryptedData">Encrypted bytes.</param>
		/// <param name="formatVersion">Version of the file being read.</param>
		byte[] UpdateEncryption(byte[] encryptedData, Version formatVersion);
	}
	
	/// <summary>
	/// Defines a service for computing hashes.
	/// </summary>
	public interface IHashAlgorithmProvider : Valbeza.Services.IService
	{
		/// <summary>
		/// Compute has from a stream by an specific provider algorithm.
		/// </summary>
		/// <param name="stream">Stream wished to encrypt.</param>
		/// <returns>Bytes of encryption.</returns>
		byte[] ComputeHash(Stream stream);

		/// <summary>
		/// Compute has from an array of bytes by specific algorithm.
		/// </summary>
		/// <param name="sourceBytes">Bytes wished to encrypt.</param>
		/// <returns>Bytes of encryption.</returns>
		byte[] ComputeHash(byte[] sourceBytes);

		/// <summary>
		/// Create new instance of provider .
		/// </summary>
		/// <returns>HashAlgorithm.</returns>
		System.Security.Cryptography.HashAlgorithm GetDisposableHash();
	}

    /// <summary>
    /// Order a type to have some point retrieval members
    /// </summary>
    public interface IPositionProvider
    {
        #region Methods
        /// <summary>
        /// Transform a point relative to a specific element
        /// </summary>
        /// <param name="point">The point to translate.</param>
	    /// <param name="relativeTo">element giving the reference frame</param>
	    /// <returns>the translated point.</returns>
        Point TranslatePoint(Point point, UIElement relativeTo);

        /// <summary>
        /// Return the position of a point relative to the screen.
        /// </summary>
        /// <param name="point">The point in local frame.</param>
        /// <returns>The point in the screen frame</returns>
        Point PointToScreen(Point point);
        #endregion
        #region Properties
        /// <summary>
        /// Gets actual height.
        /// </summary>
        double ActualHeight { get; }

        /// <summary>
        /// Gets actual width.
        /// </summary>
        double ActualWidth { get; }

        /// <summary>
        /// Gets a value indicating whether is visible or not.
        /// </summary>
	    bool IsVisible { get; }
	    #endregion
	}

	/// <summary>
	/// Marks a visitor type; IVisitable and IVisitableFunc accept only visitors.
	/// </summary>
	public interface IVisitor
	{
	}

	/// <summary>
	/// Visits an untyped object, unlike IVisitable&lt;T&gt;, which is bound to one visitor type.
	/// </summary>
	public interface IReflectionVisitor : IVisitor
	{
		void Visit(object visitable);
	}

	/// <summary>
	/// Members with only a getter cannot be assigned through this interface; only the settable ones
	/// can be changed directly.
	/// </summary>
	public interface ITextStyle : ITextStyleObject

    {
        #region Properties
        Style Style { get; }

        double Weight { get; }

        Thickness? Margin { get; set; }

        double Stretch { get; }

        double? TextIndent { get; set; }

        /// <summary>
        /// Gets or sets the font family used for the text.
        /// </summary>
        [CanBeNull]
        System.Windows.Media.FontFamily FontFamily { get; set; }
        
        /// <summary>
        /// Gets or sets the weight of the text.
        /// </summary>
        System.Windows.FontWeight? FontWeight { get; set; }
        /// <summary>
        /// Gets or sets the font variant used for the text.
        /// </summary>
        FontVariants? FontVariants { get; set; }
        /// <summary>
        /// Gets or sets the font style used for the text.
        /// </summary>
        System.Windows.FontStyle? FontStyle { get; set; }
        /// <summary>
        /// Gets or sets the area between the baseline up to the height of ascenders.
        /// </summary>
        double? FontSize { get; set; }
        bool Bold { get; }
        bool Normal { get; }
        bool Italic { get; }
        bool Oblique { get; }

        /// <summary>
        /// Gets or sets the style to the marked text
        /// </summary>
        TextMarkerStyle? MarkerStyle { get; set; }
        System.Windows.Media.TextEffectCollection TextEffects { get; }
        
        /// <summary>
        /// Gets or sets a value that indicates the vertical alignment of inline elements.
        ///     Run, Span, InlineUIContainer.
        /// </summary>
        BaselineAlignment? BaselineAlignment { get; set; }
        /// <summary>
        /// Gets or sets a value of how a text block aligns its text. Corresponds to the text-align CSS attribute
        /// </summary>
        System.Windows.TextAlignment? TextAlignment { get; set; }

        Valbeza.Core.TextAlignmentExt? TextAlignmentExt { get; }

        System.Windows.Media.Brush Background { get; set; }
        System.Windows.Media.Brush Foreground { get; set; }
        bool Condenst { get; }
        #endregion
        #region Methods
        /// <summary>
        /// isInherited defaults to false.
        /// </summary>
        Dictionary<string, TextStylePropertyInfoExt> GetSetters(Style textStyle, Dictionary<string, TextStylePropertyInfoExt> setterCollection, bool isInherited = false);
        /// <summary>
        /// isFixInHeritage defaults to false here but to true in UpdateBasedOn, so the two calls
        /// differ when the argument is omitted.
        /// </summary>
        object GetSetterValue(string propertyName, bool isFixInHeritage = false);
        void UpdateBasedOn(ITextStyle basedOn, ICollection<TextStyleData> stylesCollection, bool isFixInHeritage = true);
        bool IsDeletedProperty(string propertyName, object value);
        bool IsModifyProperty(string propertyName, object value);
        bool IsModifyPropertyCollection(string propertyName, ICollection value);
        bool IsModifyPropertyString(string propertyName, object value);
        /// <summary>
        /// Overload for doubles that compares within the given tolerance rather than exactly.
        /// </summary>
        bool IsModifyProperty(string propertyName, double value, double tolerance);

        void MergeBasedOn();
        #endregion
    }
	
	/// <summary>
	/// StyleChanged carries style collections and StyleCreateRequest carries a TextFormat, matching
	/// UpdateStyle and CreateNewStyle.
	/// </summary>
	public interface ITextStyleChangedHandler
	{
		event Delegate1<ICollection<TextStyleData>> StyleChanged;
		event Delegate1<Valbeza.Core.TextFormat> StyleCreateRequest;
		void UpdateStyle(ICollection<TextStyleData> textStyles);
		void CreateNewStyle(Valbeza.Core.TextFormat textFormat);
	}

	public interface ITextStyleObject
	{
        string Name { get; set; }
        string StyleKey { get; set; }
        string BasedOnKey { get; set; }
		TextDecorationCollection TextDecorations { get; set; } 

	}

	/// <summary>
	/// Like IVisitable&lt;T&gt;, but the visit returns a value of type R.
	/// </summary>
	public interface IVisitableFunc<T, R> where T : IVisitor
	{
		/// <summary>
		/// Accepts a visitor.
		/// </summary>
		/// <param name="visitor">The visitor.</param>
		R Accept(T visitor);
	}

	/// <summary>
	/// T is contravariant, so an IVisitable&lt;IVisitor&gt; also serves as IVisitable of any
	/// derived visitor type.
	/// </summary>
	public interface IVisitable<in T> where T : IVisitor
	{
		/// <summary>
		/// Accepts a visitor.
		/// </summary>
		/// <param name="visitor">The visitor.</param>
		void Accept(T visitor);
	}

	#region Enums
	
	/// <summary>
	/// Values are implicit from 0 in declared order. Inserting a member shifts later ones, which
	/// matters wherever values are stored or compared.
	/// </summary>
	public enum OSVersions
	{
		Unknown, WindowsBeforeXP, WindowsXP, WindowsServer2003, WindowsVistaOrServer2008,
		Windows7, Windows8, Windows8Point1, Windows10
	}

	/// <summary>
	/// Indicates whether math is protected
	/// </summary>
	[Flags]
	public enum ProtectionLevel
	{
		/// <summary>
		/// The flags are spaced apart, so combinations add: Activation | Selection = 17, and all
		/// three = 273.
		/// </summary>
		None = 0,
		Activation = 1,
		Selection = 16,
		DisplayState = 256
	}

    /// <summary>
    /// Flags which indicate if Rich Text contains embedded elements.
    /// </summary>
    [Flags]
    public enum RichTextEmbeddedItemsInfo
    {
        /// <summary>
        /// HasEmbeddedImagesAndMath is 1 | 2 = 3, so test single flags with HasFlag or a mask
        /// rather than equality.
        /// </summary>
        None = 0,
        HasEmbeddedMath = 1,
        HasImages = 2,
        HasEmbeddedImagesAndMath = HasEmbeddedMath | HasImages
    }

	/// <summary>
	/// Edit is 0 and is therefore the default value.
	/// </summary>
	public enum StyleActionTypeEnum
	{
		Edit,
		New
	}

	#endregion
}
