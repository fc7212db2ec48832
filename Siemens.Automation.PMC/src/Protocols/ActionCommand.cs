using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Protocols
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    [KnownType(typeof(ushort[]))]
    public class ActionCommand
    {
        /// <summary>
        /// Strings are enumerable, so a string command counts as multi-element here, while a bool
        /// or ushort counts as a single element.
        /// </summary>
        public bool HasSingleElement => !(Data is System.Collections.IEnumerable);

        /// <summary>
        /// Gets the length of the command (if it's a single data element, this will return 1, otherwise the array or string length).
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        public int Length => HasSingleElement ? 1 : Data is string ? ((string) Data).Length : ((Array) Data).Length;

        [DataMember]
        private object Data { get; set; }

        public ActionCommand(bool commandData)
        {
            Data = commandData;
        }

        public ActionCommand(byte[] commandData)
        {
            Data = commandData;
        }

        public ActionCommand(ushort commandData)
        {
            Data = commandData;
        }

        public ActionCommand(params ushort[] commandData)
        {
            Data = commandData;
        }

        public ActionCommand(string commandData)
        {
            Data = commandData;
        }

        /// <summary>
        /// Combines the two commands with a bitwise OR, element by element. The source must have
        /// the same shape as this command and at least as many elements.
        /// </summary>
        internal void Merge(ActionCommand sourceCommand)
        {
            if (HasSingleElement)
            {
                var own = ToUShort();
                var merge = sourceCommand.ToUShort();
                Data = (ushort)(own | merge);
            }
            else
            {
                var own = ToUShorts();
                var merge = sourceCommand.ToUShorts();
                // The array held in Data is changed in place, so any caller that passed the
                // ushort[] to the constructor sees the merged values.
                for (var index = 0; index < own.Length; index++)
                {
                    ((ushort[])Data)[index] = (ushort)(own[index] | merge[index]);
                }
            }
        }

        /// <summary>
        /// Gets the command as bool
        /// </summary>
        /// <returns>throws an InvalidCastException, if the stored data is no bool</returns>
        internal bool ToBool()
        {
            return (bool)Data;
        }

        /// <summary>
        /// Gets the command as byte array
        /// </summary>
        /// <returns>the single element wrapped in an array, if the command is a single element</returns>
        internal byte[] ToBytes()
        {
            if (HasSingleElement)
            {
                // Unboxing to byte throws InvalidCastException unless the stored value is a boxed
                // byte, and no constructor stores a single byte.
                return new[] { (byte)Data };
            }

            return (byte[])Data;
        }

        /// <summary>
        /// Gets the command as ushort
        /// </summary>
        /// <returns>throws an InvalidCastException, if the stored data is no ushort</returns>
        internal ushort ToUShort()
        {
            return (ushort)Data;
        }

        /// <summary>
        /// Gets the command as ushort array
        /// </summary>
        /// <returns>the single element wrapped in an array, if the command is a single element</returns>
        internal ushort[] ToUShorts()
        {
            if (HasSingleElement)
            {
                return new[] { (ushort)Data };
            }

            return (ushort[])Data;
        }

        public override string ToString()
        {
            // Only string commands have a readable text form; every other kind falls back to the
            // type name.
            return Data is string ? (string)Data : base.ToString();
        }
    }
}
