/*
 * Holds one parsed SIMARIS value, stored as object, under its parameter name. GetValue<T> hands
 * the value back only when it already is a T. Any other type, and a null value, throws
 * InvalidDataException.
 */
using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Automation.PMC.Business.SimarisImport
{
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "d")]
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "i")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal class Parameter
    {
        public SimarisParameterNames Name { get; private set; }
        public object Value { get; private set; }

        public Parameter(SimarisParameterNames name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// A mismatch is never converted. For example, a stored int read as double throws rather
        /// than widening.
        /// </summary>
        public T GetValue<T>()
        {
            if (Value is T)
            {
                return (T)Value;
            }
            throw new InvalidDataException();
        }
    }
}
