namespace Valbeza.Wpf.ImageManipulation
{
	/// <summary>
	/// What a provider needs to pack an image (see IS11NProvider.PackImage): the image, the file
	/// extension of its format, the URI it was read from and the hash of the original stream.
	/// </summary>
	public class ImagePackagingInformation
	{
		public System.Windows.Media.Imaging.BitmapSource Image { get; set; }
		public string ImageExtension { get; set; }
		public Uri ImageSourceUri { get; set; }
		public byte[] OriginalStreamHash { get; set; }
	}
}
