// Stands in for the DevExpress.XtraBars category serialization: a form's resources hold a bar manager category
// as "Name, Guid".
using System;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.XtraBars
{
    public class BarManagerCategoryConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null) return base.ConvertFrom(context, culture, value);
            int comma = text.LastIndexOf(',');
            return comma < 0
                ? new BarManagerCategory(text.Trim(), Guid.NewGuid())
                : new BarManagerCategory(text.Substring(0, comma).Trim(), new Guid(text.Substring(comma + 1).Trim()));
        }
    }
}
