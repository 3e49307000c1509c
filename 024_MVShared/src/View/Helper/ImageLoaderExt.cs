using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace MVShared.View.Helper
{
    /// <summary>
    /// Gives the image for an ImagesEnum name, in XAML as {ImageLoaderExt Image=...} or in code.
    /// The program's image library is not part of the sources, so every name gives a blank
    /// (transparent) 16x16 placeholder image; one frozen instance per name is cached.
    /// </summary>
    [MarkupExtensionReturnType(typeof(DrawingImage))]
    public class ImageLoaderExt : MarkupExtension
    {
        private static readonly Dictionary<ImagesEnum, DrawingImage> _cache = new Dictionary<ImagesEnum, DrawingImage>();
        private static readonly object _lock = new object();

        /// <summary>Null gives no image.</summary>
        public ImagesEnum? Image { get; set; }


        public ImageLoaderExt()
        {
        }

        public ImageLoaderExt(ImagesEnum image)
        {
            Image = image;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return GetImageFromEnum(Image);
        }

        /// <summary>Null for no image.</summary>
        public static DrawingImage GetImageFromEnum(ImagesEnum? image)
        {
            if (image == null)
            {
                return null;
            }
            lock (_lock)
            {
                DrawingImage drawingImage;
                if (!_cache.TryGetValue(image.Value, out drawingImage))
                {
                    GeometryDrawing blank = new GeometryDrawing(Brushes.Transparent, null, new RectangleGeometry(new Rect(0, 0, 16, 16)));
                    drawingImage = new DrawingImage(blank);
                    drawingImage.Freeze();
                    _cache.Add(image.Value, drawingImage);
                }
                return drawingImage;
            }
        }
    }
}
