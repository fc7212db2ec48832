namespace CommunicationSettings.CPUtils.StationPlusExtensions
{
	using System;
	using System.Linq;

	/// <summary>
	/// Provides support for comparing MAC addresses of different representation.
	/// </summary>
	public class MacAddressUtility
	{
		/// <summary>
		/// Checks if the specified MAC addresses are equal.
		/// </summary>
		/// <param name="left">Left MAC address representation.</param>
		/// <param name="right">Right MAC address representation.</param>
		/// <returns>True if both MAC addresses are equal.</returns>
		/// <exception cref="System.ArgumentException">Occurres when MAC address has not valid representation.</exception>
		public static bool MacAddressesEqual(string left, string right)
		{
			// Null or empty input returns false rather than throwing.
			if (string.IsNullOrEmpty(left) || string.IsNullOrEmpty(right))
			{
				return false;
			}

			var rightChunks = SplitMacAddress(right);
			var leftChunks = SplitMacAddress(left);

			// Compares chunk by chunk, ignoring case, so "00:1B" and "00-1b" match. Addresses
			// with a different number of chunks are not equal.
			return rightChunks.Length == leftChunks.Length && !(rightChunks.Where((val, i) => !val.Equals(leftChunks[i], StringComparison.OrdinalIgnoreCase)).Any());
		}

		private static string[] SplitMacAddress(string value)
		{
			string[] chunks;
			// The separator is tried in the order ':', '-', '.'; a string with none of them, such
			// as a bare 12-digit hex run, throws ArgumentException.
			if (value.Contains(":"))
			{
				chunks = value.Split(new[] { ':' });
			}
			else if (value.Contains("-"))
			{
				chunks = value.Split(new[] { '-' });
			}
			else if (value.Contains("."))
			{
				chunks = value.Split(new[] { '.' });
			}
			else
			{
				throw new ArgumentException("Provided string MAC address is not valid.");
			}

			return chunks;
		}
	}
}
