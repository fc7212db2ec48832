using System;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Names a dialog whose answer the user can store; default(DialogId) is Undefined.
    /// </summary>
    public struct DialogId : IEquatable<DialogId>
    {
        public static readonly DialogId Undefined = default(DialogId);
        public static readonly DialogId LoadOptions = new DialogId("LoadOptions");
        public static readonly DialogId MaxNumberOfLoadedHandles = new DialogId("MaxNumberOfLoadedHandles");
        public static readonly DialogId CheckPasswordSafeImport = new DialogId("CheckPasswordSafeImport");
        public static readonly DialogId PacFirmwareMinorCheck = new DialogId("PacFirmwareMinorCheck");
        public static readonly DialogId ATCFirmwareWarning = new DialogId("ATCFirmwareWarning");
        public static readonly DialogId Incompatibilities3VA = new DialogId("Incompatibilities3VA");
        public static readonly DialogId MassParameterizationImport = new DialogId("MassParameterizationImport");
        public static readonly DialogId UnknownETUFirmware = new DialogId("UnknownETUFirmware");

        private readonly string m_Id;

        private DialogId(string id)
        {
            m_Id = id;
        }

        public static DialogId FromSaveString(string saveString)
        {
            return new DialogId(saveString);
        }

        public string ToSaveString()
        {
            return m_Id ?? "";
        }

        public bool Equals(DialogId other)
        {
            return ToSaveString() == other.ToSaveString();
        }

        public override bool Equals(object obj)
        {
            return obj is DialogId && Equals((DialogId)obj);
        }

        public override int GetHashCode()
        {
            return ToSaveString().GetHashCode();
        }

        public static bool operator ==(DialogId left, DialogId right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(DialogId left, DialogId right)
        {
            return !left.Equals(right);
        }
    }
}
