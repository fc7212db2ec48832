/*
 * Adapts float-valued properties to the System.ComponentModel TypeConverter contract. Both
 * directions end in a string, produced by FloatConverter.ConvertToString with the caller's
 * culture. ConvertTo first parses trimmed text through FloatConverter.ConvertToFloat and then
 * formats it again, while ConvertFrom never yields a float.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Properties.TypeConverters
{
    /// <summary>
    /// 浮点型数据类型转换器
    /// </summary>
    public class FloatTypeConverter : TypeConverter
    {
        #region Methods

        /// <summary>
        /// 检查是否能转换到目的类型
        /// </summary>
        /// <param name="context">转换器的上下文</param>
        /// <param name="destinationType">目的类型</param>
        /// <returns>是否能转换为目的类型</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // 当属性值被更新时，将调用本方法
            if ((null != context)
                && (false == context.PropertyDescriptor.IsReadOnly))
            {
                // Reached only with a non-null context whose property is writable; destinationType
                // is never checked.
                return true;
            }

            // With no context, or with a read-only property, conversion is refused.
            return false;
        }

        /// <summary>
        /// 转换为string类型
        /// </summary>
        /// <param name="context">转换器上下文</param>
        /// <param name="culture">文化信息</param>
        /// <param name="value">数值</param>
        /// <param name="destinationType">目的类型</param>
        /// <returns>转换为string类型的结果</returns>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType)
        {
            float targetValue = 0.0f;
            // value 可能为 char[] 类型或 table 中的类型
            if (value is System.String)
            {
                // 字符串类型
                string strValue = value as string;
                // Both ends are trimmed, so padded input such as "  1.5 " is parsed as "1.5".
                strValue = strValue.TrimEnd();
                strValue = strValue.TrimStart();
                // Blank or whitespace-only text returns an empty string instead of being parsed as
                // a number.
                if (strValue == string.Empty)
                {
                    return string.Empty;
                }

                // The returned text is FloatConverter's formatting of the parsed value, not the
                // text as typed.
                targetValue = FloatConverter.ConvertToFloat(strValue);
            }
            else
            {
                // 浮点类型
                targetValue = (float)value;
            }

            // Every path except the blank-text return ends here, and the result is always a
            // string. A non-string value must be a boxed float, because unboxing a double or null
            // throws before this point.
            return FloatConverter.ConvertToString(targetValue, culture);
        }

        /// <summary>
        /// 检查是否能从数据类型转换到目的类型
        /// </summary>
        /// <param name="context">转换器的上下文</param>
        /// <param name="sourceType">原数据类型</param>
        /// <returns>是否能转换为目的类型</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // 当属性值被显示时，将调用本方法
            if ((null != context) && context.PropertyDescriptor.IsReadOnly)
            {
            }

            // 注意：尽管是 key-hooked 类型的，该方法也是被调用的
            return true;
        }

        /// <summary>
        /// 从浮点型或将字符串转换为浮点型
        /// </summary>
        /// <param name="context">转换器上下文</param>
        /// <param name="culture">文化信息</param>
        /// <param name="value">数值</param>
        /// <returns>已转换的数值</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // 将要转换的类型有两种，一种是float，一种是string
            string convertedValue;
            // A float is formatted with the caller's culture; any other value is passed on as a
            // string.
            if (value is float)
            {
                convertedValue = FloatConverter.ConvertToString((float)value, culture);
            }
            else
            {
                // The as operator yields null for anything that is not a string, such as a boxed
                // double, so such input returns null rather than throwing.
                convertedValue = value as string;
            }

            // The result is a string or null, never a float.
            return convertedValue;
        }

        #endregion
    }
}
