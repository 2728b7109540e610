/*
 * Maps a Codicons icon name string to its PackIconCodiconsKind for WPF bindings, reachable through
 * the static Default or as a XAML markup extension.
 */
using MahApps.Metro.IconPacks;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace QUAMEREX.PL.Converters
{
    [ValueConversion(typeof(string), typeof(PackIconCodiconsKind))]
    public class IconPackConverter : MarkupExtension, IValueConverter
    {
        private static IconPackConverter? _instance;
        private static readonly IconPackConverter defaultInstance = new IconPackConverter();

        public static IconPackConverter Default
        {
            get { return defaultInstance; }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // TryParse is case-sensitive here; a null, non-string or unknown name leaves kind at
            // its default value instead of throwing.
            Enum.TryParse(value as string, out PackIconCodiconsKind kind);
            return kind;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var id = (PackIconCodiconsKind)value;
            return "";
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // XAML use gets a lazily created shared instance, distinct from Default.
            return _instance ??= new IconPackConverter();
        }
    }
}
