using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Valbeza.IO;

namespace Valbeza.Wpf
{
	/// <summary>
	/// Renders, encodes and copies images for the clipboard and for packages.
	/// </summary>
	public static class ImageUtils
	{
		/// <summary>
		/// Renders the element at its current size and returns it as a PNG-encoded image.
		/// </summary>
		public static BitmapSource CreatePngFromElement(FrameworkElement element)
		{
			var width = Math.Max(1, (int)Math.Ceiling(element.ActualWidth));
			var height = Math.Max(1, (int)Math.Ceiling(element.ActualHeight));
			var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
			bitmap.Render(element);

			var stream = new MemoryStream();
			EncodePngImage(bitmap, stream);
			stream.Position = 0;
			return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
		}

		public static void EncodePngImage(BitmapSource image, Stream stream)
		{
			Encode(new PngBitmapEncoder(), image, stream);
		}

		/// <summary>
		/// Writes the image to the stream. When the source file still has the content whose hash was
		/// taken, its bytes are copied as they are; otherwise the image is encoded for its extension.
		/// </summary>
		public static void CopyImageToStream(string imageExtension, Uri imageSourceUri, Stream targetStream, BitmapSource image, byte[] originalStreamHash)
		{
			if (originalStreamHash != null && imageSourceUri != null && imageSourceUri.IsAbsoluteUri &&
				imageSourceUri.IsFile && File.Exists(imageSourceUri.LocalPath))
			{
				using (var source = PackageOperationsProvider.OpenFileStreamForReadWithFullShare(imageSourceUri.LocalPath))
				{
					if (StreamUtils.GetStreamHash(source).SequenceEqual(originalStreamHash))
					{
						// Hashing left the source at its end.
						source.Position = 0;
						StreamUtils.CopyStream(source, targetStream);
						return;
					}
				}
			}

			Encode(CreateEncoder(imageExtension), image, targetStream);
		}

		/// <summary>
		/// Copies the image at the URI (a pack URI into a package, say) to a temporary bitmap file
		/// and returns that file's URI.
		/// </summary>
		public static Uri CopyImageToTempBitmap(Uri imageUri)
		{
			var decoder = BitmapDecoder.Create(imageUri, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
			var tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
			using (var stream = new FileStream(tempPath, FileMode.Create))
			{
				Encode(new BmpBitmapEncoder(), decoder.Frames[0], stream);
			}
			return new Uri(tempPath, UriKind.Absolute);
		}

		private static void Encode(BitmapEncoder encoder, BitmapSource image, Stream stream)
		{
			encoder.Frames.Add(BitmapFrame.Create(image));
			encoder.Save(stream);
		}

		private static BitmapEncoder CreateEncoder(string imageExtension)
		{
			switch ((imageExtension ?? string.Empty).TrimStart('.').ToLowerInvariant())
			{
				case "jpg":
				case "jpeg":
					return new JpegBitmapEncoder();
				case "bmp":
					return new BmpBitmapEncoder();
				case "gif":
					return new GifBitmapEncoder();
				case "tif":
				case "tiff":
					return new TiffBitmapEncoder();
				default:
					return new PngBitmapEncoder();
			}
		}
	}
}
