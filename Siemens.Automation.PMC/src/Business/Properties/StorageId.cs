using System.Globalization;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Number under which a property is stored and exchanged (mass parameterization rows);
    /// 0 is Empty. The device descriptions give Name and TypeId the ids below.
    /// </summary>
    public struct StorageId
    {
        private readonly ushort m_Id;

        private StorageId(ushort id)
        {
            m_Id = id;
        }

        public static readonly StorageId Empty = new StorageId();
        public static readonly StorageId Name = new StorageId(1);
        public static readonly StorageId TypeId = new StorageId(2);

        public bool IsEmpty
        {
            get { return m_Id == 0; }
        }

        public bool IsNotEmpty
        {
            get { return m_Id != 0; }
        }

        public static StorageId FromId(ushort id)
        {
            return new StorageId(id);
        }

        public ushort ToId()
        {
            return m_Id;
        }

        public string ToIdString()
        {
            return m_Id.ToString(CultureInfo.InvariantCulture);
        }

        public static bool operator ==(StorageId left, StorageId right)
        {
            return left.m_Id == right.m_Id;
        }

        public static bool operator !=(StorageId left, StorageId right)
        {
            return left.m_Id != right.m_Id;
        }

        public override bool Equals(object obj)
        {
            return obj is StorageId && ((StorageId)obj).m_Id == m_Id;
        }

        public override int GetHashCode()
        {
            return m_Id;
        }
    }
}
