/*
 * A null-object error. IsNull is true, and Text and Details are get-only auto-properties that are
 * never set, so both read as null.
 */
namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class DeviceActionErrorNull : DeviceActionError
    {
        #region Public properties

        public override string Text { get;  }

        public override string Details { get;  }

        public override bool IsNull
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
