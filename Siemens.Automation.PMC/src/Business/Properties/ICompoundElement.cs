/*
 * Slice of a compound located by bit and byte offsets and counts, with its raw content and a group
 * mask.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using Siemens.Automation.PMC.Protocols;

    public interface ICompoundElement : IProperty, IChannel
    {
        bool Active { get; set; }

        int BitOffset { get; }

        int BitCount { get; }

        int ByteOffset { get; }

        int ByteCount { get; }

        ICompound Compound { get; }

        byte[] Content { get; set; }

        long GroupMask { get; }

        bool IsEvaluationOnUploadNeeded { get; set; }

        void SetValueWithCheckIsEvaluationOnUploadNeeded(object value, int scale);

        /// <summary>
        /// Three overloads: one reads from the element's own state, one reads from a transport
        /// value array, and one converts a double into a long.
        /// </summary>
        double GetBitCrumbValue();

        double GetBitCrumbValue(ushort[] transportValue);

        long GetBitCrumbValue(double value);
    }
}
