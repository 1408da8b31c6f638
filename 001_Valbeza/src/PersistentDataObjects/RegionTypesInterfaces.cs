/*
 * Defines the shape every worksheet region shares: ID, size, conversion-loss data, tag and border.
 * Two derived contracts add a canvas position for whiteboard regions and a caret position for
 * regions inside text.
 */
using System.Windows;
using Valbeza.Serialization;

namespace Valbeza.PersistentDataObjects
{
	/// <summary>
	/// Every region must also support the serialization hooks of IS11NConsumer and
	/// IHasPreSerialize.
	/// </summary>
	public interface IRegionType : IS11NConsumer, IHasPreSerialize
	{
		string regionid { get; set; }
		/// <summary>
		/// Height and width are read-only here and change through SetHeight and SetWidth. Each has
		/// a paired Specified flag, which follows the XmlSerializer pattern in which a false flag
		/// leaves the value out.
		/// </summary>
		double height { get; }
		bool heightSpecified { get; }
		void SetHeight(double newHeight);

		double width { get; }
		bool widthSpecified { get; }
		void SetWidth(double newWidth);

		double actualWidth { get; set; }
		bool actualWidthSpecified { get; set; }
		double actualHeight { get; set; }
		bool actualHeightSpecified { get; set; }
		string[] mc14conversionlossannotations { get; set; }

		object Item { get; set; }
		bool mc14conversionloss { get; }
		bool ConvertedFromMC14 { get; }

		string Tag { get; set; }
		bool ShowBorder { get; set; }
	}

	public interface IRegionInWhiteboardType : IRegionType
	{
		double top { get; set; }
		double left { get; set; }
		/// <summary>
		/// Location presents the top and left coordinates as a single Point.
		/// </summary>
		Point Location { get; set; }
	}

	public interface IRegionInTextType : IRegionType
	{
		string textcaretposition { get; set; }
	}
}
