using System;
using System.Collections.Generic;
using System.IO;

namespace Evritra.PowerManager.PWMUICtl
{
	/// <summary>
	/// Dispose pattern with empty cleanup hooks; Dispose(true) followed by SuppressFinalize so
	/// callers may dispose it like any other resource holder.
	/// </summary>
	public partial class Resource : IDisposable
	{
		/// <summary>
		/// The string table (Strings.txt, "number text" a line), read once for all instances.
		/// </summary>
		private static Dictionary<uint, string> strings;

		public Resource()
		{
		}

		/// <summary>
		/// The text with that number, "" when the table has none.
		/// </summary>
		public string LoadStringW(uint id)
		{
			if (strings == null)
			{
				Dictionary<uint, string> table = new Dictionary<uint, string>();
				foreach (string line in ReadLines("Strings.txt"))
				{
					int space = line.IndexOf(' ');
					if (space > 0)
						table[uint.Parse(line.Substring(0, space))] = line.Substring(space + 1);
				}
				strings = table;
			}
			string text;
			return strings.TryGetValue(id, out text) ? text : "";
		}

		/// <summary>
		/// The lines of a data file embedded in the library.
		/// </summary>
		internal static List<string> ReadLines(string name)
		{
			List<string> lines = new List<string>();
			using (StreamReader reader = new StreamReader(typeof(Resource).Assembly.GetManifestResourceStream(name)))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
					lines.Add(line);
			}
			return lines;
		}

		public string Format(uint id, params object[] args)
		{
			return string.Format(LoadStringW(id), args);
		}

		/// <summary>
		/// Windows XP (5.1) or later, as the host reports the system.
		/// </summary>
		internal bool IsWindowsXPOrLater()
		{
			return NativeMethods.GetWindowsVersion() >= new Version(5, 1);
		}

		private void Destroy()
		{
		}

		private void Release()
		{
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

	}
}
