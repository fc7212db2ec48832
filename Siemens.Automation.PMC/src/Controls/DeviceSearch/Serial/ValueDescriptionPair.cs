namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    /// <summary>
    /// A placeholder class to put devexpress combobox elements in.
    /// Contains the generic 'value' and it's description as string
    /// </summary>
    /// <typeparam name="T">the type of the value</typeparam>
    public class ValueDescriptionPair<T>
    {
        /// <summary>
        /// Part of equality and the hash code, so it must not be null when those are used.
        /// </summary>
        public string Description { get; private set; }

        public T Value { get; private set; }

        /// <summary>
        /// No null checks; a null description or value makes Equals and GetHashCode throw.
        /// </summary>
        public ValueDescriptionPair(string desc, T value)
        {
            Description = desc;
            Value = value;
        }

        public bool Equals(ValueDescriptionPair<T> valueDescriptionPair)
        {
            if (valueDescriptionPair == null)
            {
                return false;
            }

            // Both description and value must match; equal values with different texts are
            // different pairs.
            if (Description.Equals(valueDescriptionPair.Description))
            {
                return Value.Equals(valueDescriptionPair.Value);
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ValueDescriptionPair<T> otherValueDescriptionPair))
            {
                return false;
            }

            return Equals(otherValueDescriptionPair);
        }

        public override int GetHashCode()
        {
            // XOR of both hashes keeps the hash consistent with Equals, which compares both
            // fields.
            return Description.GetHashCode() ^ Value.GetHashCode();
        }
    }
}
