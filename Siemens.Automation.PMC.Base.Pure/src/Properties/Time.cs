/*
 * Time is an integer-backed property. It inherits Integer, keeps its value in the inherited Value,
 * forwards the transport and crumb arrays to the base fields, and reports four crumbs. Text
 * conversion writes the value as a 64-bit number and reads it back with int.TryParse, returning
 * either the parsed int or null together with an error message.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using log4net;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Properties
{
    [DataContract(Name = "Time")]
    public class Time : Integer
    {
        public Time ()
            : base( )
        {
            // A new Time starts with a boxed uint zero, not an int.
            this.Value = (uint)0;
        }


        #region Transport and Flash
        [XmlIgnore]
        [Browsable( false )]
        public override UInt16[] TransportValue
        {
            get
            {
                return this.TransportValueInt;
            }

            set
            {
                this.TransportValueInt = value;
            }
        }

        [XmlIgnore]
        [Browsable( false )]
        public override byte[] Crumbs
        {
            get
            {
                return this.CrumbsInt;
            }

            set
            {
                this.CrumbsInt = value;
            }
        }

        [XmlIgnore]
        [Browsable( false )]
        public override int CrumbCount
        {
            get
            {
                return 4;
            }

        }
        #endregion

        /// <summary>
        /// Both the property and the column are typed as int.
        /// </summary>
        protected override void Init ()
        {
            this.PropertyType = typeof ( int );
            this.ColumnType = typeof (int );
        }

        /// <summary>
        /// Column content is the raw Value, and values read back from a column are returned
        /// unchanged.
        /// </summary>
        public override object ConvertToColumnContent ()
        {
            return this.Value;
        }

        public override object ConvertFromColumnContent ( object value )
        {
            return value;
        }

        public override string ConvertToString ()
        {
            // Convert.ToInt64 also takes a uint above int.MaxValue and the DateTime binary value
            // that TimeTypeConverter stores.
            return Convert.ToInt64 ( this.Value ).ToString ( );
        }

        public override object ConvertFromString ( string text, out string errMsg )
        {
            int zahl = 0;
            // For example, "12a" or "3000000000" fail to parse, while "-5" gives -5.
            bool ok = int.TryParse ( text, out zahl );

            if ( ok )
            {
                errMsg = null;
                return zahl;
            }
            else
            {
                // On failure, the message quotes the rejected text and null is returned instead of
                // a value.
                errMsg = string.Format ( "Der Wert \"{0}\" ist falsch", text );
                return null;
            }
        }
    }
}
