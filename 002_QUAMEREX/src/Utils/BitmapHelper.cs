/*
 * Converts images between WPF BitmapSource and ImageSource, GDI+ Bitmap, byte arrays, shell
 * thumbnails and pack URIs, and builds images for AppIcon models. Color strings become brushes,
 * with black as the fallback. GetImageSource is the icon entry point: it checks a static
 * dictionary, otherwise builds either a pack-URI bitmap or a MaterialDesign vector drawing, stores
 * it on the AppIcon and caches that icon. CreateAppIcon wraps this for a freshly constructed icon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MaterialDesignThemes.Wpf;
using Microsoft.WindowsAPICodePack.Shell;
using QUAMEREX.DL.Models;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using Pen = System.Windows.Media.Pen;

namespace QUAMEREX.Utils;

public static class BitmapHelper {
    #region Getting Image

    /// <summary>
    /// Accepts any name or hex form that ColorConverter understands; any exception from parsing is
    /// swallowed and the result stays Black, so callers never see a parse failure.
    /// </summary>
    public static Color GetColorFromString(string colorValue) {
        var c = Colors.Black;
        try {
            var colorFromString = ColorConverter.ConvertFromString(colorValue);
            if (colorFromString != null) c = (Color)colorFromString;
        }
        catch (Exception) {
        }

        return c;
    }

    public static SolidColorBrush GetBrushFromColor(string color_value) {
        var solidColor = new SolidColorBrush(GetColorFromString(color_value));
        return solidColor;
    }

    /// <summary>
    /// Any failure while building the URI or the image is rethrown as a plain Exception carrying
    /// the image name and the original message; the inner exception is not kept.
    /// </summary>
    public static BitmapImage GetBitmapImage(string name, string app_path = "", string img_dir = "") {
        BitmapImage result = null;
        try {
            var uriStr = GetImageUriStr(name, app_path, img_dir);
            var uri = new Uri(uriStr);
            result = new BitmapImage(uri);
        }
        catch (Exception e) {
            throw new Exception("Loi lay anh " + name + ": " + e.Message);
        }

        return result;
    }

    private static string GetImageUriStr(string image_name, string app_path = "", string img_dir = "") {
        var path = string.Empty;
        if (!string.IsNullOrEmpty(app_path) && !string.IsNullOrEmpty(img_dir)) path = app_path + "\\" + img_dir;

        return $"pack://application:,,,{path}/{image_name}";
    }

    /// <summary>
    /// Extension method that asks the Windows shell for the file's extra-large thumbnail as a GDI+
    /// Bitmap.
    /// </summary>
    public static Bitmap GetThumb(this string fileFullPath) {
        var file = ShellFile.FromFilePath(fileFullPath);
        var img = file.Thumbnail.ExtraLargeBitmap;
        return img;
    }

    /// <summary>
    /// Round-trips through an in-memory BMP; copying into a new Bitmap lets both the stream and the
    /// temporary bitmap be disposed, since a GDI+ Bitmap built from a stream needs that stream to
    /// stay open.
    /// </summary>
    public static Bitmap ToWinFormsBitmap(this BitmapSource bitmapsource) {
        using (var stream = new MemoryStream()) {
            BitmapEncoder enc = new BmpBitmapEncoder();
            enc.Frames.Add(BitmapFrame.Create(bitmapsource));
            enc.Save(stream);

            using (var bitmap = new Bitmap(stream)) {
                return new Bitmap(bitmap);
            }
        }
    }

    #endregion
    /// <summary>
    /// Each axis scales by target over pixel size, so a 200x100 source resized to 50x50 uses
    /// factors 0.25 and 0.5; the aspect ratio is not kept.
    /// </summary>
    public static BitmapSource ResizeBitmapSource(BitmapSource origin, double width, double height) {
        var result = new TransformedBitmap(origin, new ScaleTransform(
                width / origin.PixelWidth
            , height / origin.PixelHeight));
        return result;
    }

    /// <summary>
    /// Same scaling with one size for both axes: a 200x100 source with size 50 scales by 0.25 and
    /// 0.5 and comes out 50x50.
    /// </summary>
    public static BitmapSource ResizeBitmapSource(BitmapSource origin, double size) {
        var result = new TransformedBitmap(origin, new ScaleTransform(
                size / origin.PixelWidth
            , size / origin.PixelHeight));
        return result;
    }

    /// <summary>
    /// Builds a BitmapSource from a GDI bitmap handle with no palette and the full area; the caller
    /// still owns the handle.
    /// </summary>
    public static BitmapSource GetImage(IntPtr bm) {
        var orgn = Imaging.CreateBitmapSourceFromHBitmap(bm, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        return orgn;
    }

    /// <summary>
    /// Same BMP round-trip as ToWinFormsBitmap, taking a BitmapImage.
    /// </summary>
    public static Bitmap Convert(BitmapImage bitmapImage) {
        using (var outStream = new MemoryStream()) {
            //Convert to stream
            BitmapEncoder encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
            encoder.Save(outStream);

            //to WinForms Stream
            using var bitmap = new Bitmap(outStream);
            return new Bitmap(bitmap);
        }
    }

    public static BitmapSource ImagePathToBitmapSource(string path) {
        var fleInfor = new FileInfo(path);
        if (!fleInfor.Exists) throw new Exception("Not found image file at path ");
        using Stream imageStreamSource = new FileStream(fleInfor.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
        // Decodes as PNG only; other formats throw. OnLoad reads the whole image now, so the file
        // stream is closed when the method returns.
        var decoder = new PngBitmapDecoder(imageStreamSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
        var bitmapSource = decoder.Frames[0];

        return bitmapSource;
    }

    /// <summary>
    /// Encodes as PNG; any ImageSource that is not a BitmapSource, such as the DrawingImage made by
    /// CreatePackIcon, yields null.
    /// </summary>
    public static byte[] ImageSourceToBytes(this ImageSource imageSource) {
        var useThis = new PngBitmapEncoder();
        byte[] bytes = null;

        var bitmapSource = imageSource as BitmapSource;

        if (bitmapSource != null) {
            useThis.Frames.Add(BitmapFrame.Create(bitmapSource));
            using (var ms = new MemoryStream()) {
                useThis.Save(ms);
                bytes = ms.ToArray();
            }
        }

        return bytes;
    }

    /// <summary>
    /// The MemoryStream is not disposed here; it stays referenced as the image's StreamSource.
    /// </summary>
    public static ImageSource ByteToImageSource(this byte[] imageData) {
        var biImg = new BitmapImage();
        var ms = new MemoryStream(imageData);
        biImg.BeginInit();
        biImg.StreamSource = ms;
        biImg.EndInit();

        ImageSource imgSrc = biImg;

        return imgSrc;
    }

    public static BitmapImage ByteToBitmapImage(byte[] array) {
        using (var memStream = new MemoryStream(array)) {
            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // OnLoad decodes the whole image during EndInit, which is what lets the using block
            // dispose the stream before the image is used.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.StreamSource = memStream;
            bitmapImage.EndInit();
            return bitmapImage;
        }
    }

    /// <summary>
    /// Icon cache keyed by AppIcon.GetHashCode; it is static and unsynchronised, so entries last
    /// for the process and are shared by every caller.
    /// </summary>
    private static readonly Dictionary<int, AppIcon> appIconsDictionary = new();

    /// <summary>
    /// Names that are not defined PackIconKind members fall back to AccessPoint. The glyph path is
    /// drawn as a 1-unit outline in the given brush with a transparent fill, and freezing makes the
    /// drawing read-only and usable across threads.
    /// </summary>
    private static ImageSource CreatePackIcon(string name, SolidColorBrush color) {
        var iconResource = new PackIcon();
        if (Enum.IsDefined(typeof(PackIconKind), name))
            iconResource.Kind = (PackIconKind)Enum.Parse(typeof(PackIconKind), name, true);
        else
            iconResource.Kind = PackIconKind.AccessPoint;
        Geometry geo = Geometry.Parse(iconResource.Data);
        var geoDraw = new GeometryDrawing();
        geoDraw.Geometry = geo;
        geoDraw.Brush = Brushes.Transparent;
        geoDraw.Pen = new Pen(color, 1.0d);
        var drawingImage = new DrawingImage(geoDraw);

        drawingImage.Freeze();
        return drawingImage;
    }


    private static ImageSource CreateBitmapImage(string name, string appPath, string imgDir) {
        var bitmapImage = new BitmapImage();
        // Unlike GetImageUriStr, the separator and folder are always inserted, even when appPath
        // or imgDir is empty.
        var path = appPath + "\\" + imgDir;
        var uriStr = $"pack://application:,,,{path}/{name}";

        bitmapImage.BeginInit();
        bitmapImage.UriSource = new Uri(uriStr);
        bitmapImage.EndInit();

        return bitmapImage;
    }

    private static ImageSource GetAppIconInDic(AppIcon appIcon) {
        ImageSource dictionaryIconSr = null;
        AppIcon dictionaryIconAppIcon = null;
        // A hit requires a cached icon with the same hash code and returns the ImgSrc stored on
        // that cached instance, not on the argument.
        var keyIcon = appIcon.GetHashCode();
        appIconsDictionary.TryGetValue(keyIcon, out dictionaryIconAppIcon);
        if (dictionaryIconAppIcon != null) dictionaryIconSr = dictionaryIconAppIcon.ImgSrc;
        return dictionaryIconSr;
    }

    private static void CacheAppIcon(AppIcon appIcon) {
        AppIcon dictionaryIconAppIcon;
        var keyIcon = appIcon.GetHashCode();
        appIconsDictionary.TryGetValue(keyIcon, out dictionaryIconAppIcon);
        // The first icon cached for a given hash is kept; later icons with the same hash are
        // skipped, so Add is never reached for a duplicate key.
        if (dictionaryIconAppIcon == null) appIconsDictionary.Add(keyIcon, appIcon);
    }

    /// <summary>
    /// The cache is checked first, so a repeated icon reuses the first ImageSource built for its
    /// hash. Path icons load from the pack URI, and every other IconType is treated as a PackIcon
    /// kind drawn in appIcon.Color.
    /// </summary>
    public static ImageSource GetImageSource(AppIcon appIcon, string appPath, string imgDir) {
        var source = GetAppIconInDic(appIcon);
        if (source != null) return source;

        if (appIcon.IconType == IconSourceType.Path)
            source = CreateBitmapImage(appIcon.Name, appPath, imgDir);
        else
            source = CreatePackIcon(appIcon.Name, appIcon.Color);

        appIcon.ImgSrc = source;
        CacheAppIcon(appIcon);
        return source;
    }

    public static AppIcon CreateAppIcon(IconSourceType imageSourceType, string name, string appPath, string imgDir,
        string color = "Black") {
        var appIcon = new AppIcon(imageSourceType, name, color);

        // GetImageSource has already set ImgSrc on this icon, so this assignment stores the same
        // result again.
        appIcon.ImgSrc = GetImageSource(appIcon, appPath, imgDir);
        return appIcon;
    }
}
