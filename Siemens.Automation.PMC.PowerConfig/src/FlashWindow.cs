using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// Flashes a window's caption and task bar button to draw the user's attention.
	/// </summary>
	internal static class FlashWindow
	{
		private const uint FLASHW_ALL = 3;

		[StructLayout(LayoutKind.Sequential)]
		private struct FLASHWINFO
		{
			public uint cbSize;
			public IntPtr hwnd;
			public uint dwFlags;
			public uint uCount;
			public uint dwTimeout;
		}

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

		/// <summary>
		/// Flashes the form count times; where the system call does not exist (not Windows), the
		/// form is activated instead.
		/// </summary>
		internal static bool Flash(Form form, uint count)
		{
			var info = new FLASHWINFO
			{
				cbSize = (uint)Marshal.SizeOf(typeof(FLASHWINFO)),
				hwnd = form.Handle,
				dwFlags = FLASHW_ALL,
				uCount = count,
				dwTimeout = 0
			};
			try
			{
				return FlashWindowEx(ref info);
			}
			catch (Exception)
			{
				form.Activate();
				return false;
			}
		}
	}
}
