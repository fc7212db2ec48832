/*
 * A DropDownList storing an Int32 where 0 means No, shown in a bool column. It converts the number
 * to bool for the column and a bool back to Int32.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    [DataContract(Name = "YesNo")]
    public class YesNo : DropDownList
    {
        public YesNo()
        {
            this.Value = 0; //Base data type is int; 0 is "No"
        }

        protected override void Init()
        {
            this.PropertyType = typeof(Int32);
            this.ColumnType = typeof(bool);
        }

        #region DropDownBaseList override
        public override object ConvertToColumnContent()
        {
            // Any nonzero Value gives true, and 0 gives false.
            return Convert.ToBoolean((Convert.ToBoolean(Value)));
        }

        public override object ConvertFromColumnContent(object value)
        {
            // true becomes 1 and false becomes 0. Non-bool input is returned unchanged.
            if (value is bool)
            {
                return Convert.ToInt32(value);
            }
            else
            {
                return value;
            }
        }
        #endregion
    }
}
