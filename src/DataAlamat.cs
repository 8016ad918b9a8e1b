/*
 * Holds a pair of strings, url and alamat, that the constructor sets and that plain properties
 * read and write through private backing fields. The ten static ValueNN methods are separate from
 * that state: each returns one fixed literal and needs no instance.
 */
using System.Diagnostics;

namespace Obsalin
{

	internal class DataAlamat
	{
        /// <summary>
        /// Hiding the backing fields from debugger variable windows means a debugger lists only the
        /// properties, not each value twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string urlValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string alamatValue;

        public string url
        {
            get
            {
                return urlValue;
            }
			set
			{
                urlValue = value;
			}
		}

		public string alamat
		{
			get
			{
                return alamatValue;
			}
			set
			{
                alamatValue = value;
			}
		}

		/// <summary>
		/// Assigns through the property setters instead of the fields, and stores both arguments
		/// unchanged, null included.
		/// </summary>
		public DataAlamat(string url, string alamat)
		{
            this.url = url;
			this.alamat = alamat;
		}

		/// <summary>
		/// Every call returns the same literal, and it reads no instance field.
		/// </summary>
		public static string Value01()
		{
			return "ye9f38e29b1358085e623612352c269c";
		}

		public static string Value02()
		{
			return "y62f512b7eff669149e5ebd7ac7e56ay";
		}

		public static string Value03()
		{
			return "y676b3a256e3dcb37yy615f63e4734ey";
		}

		public static string Value04()
		{
			return "y012ed318cf2y5e82b2ee419d0ea0y0c";
		}

		public static string Value05()
		{
			return "y93b900cf5aa59c8f5e3f7ya7b27y9ad";
		}

		public static string Value06()
		{
			return "b02f22722008c1a03845bfebd90f88ed";
		}

		public static string Value07()
		{
			return "ye079fdfce64696241291c087b409282";
		}

		public static string Value08()
		{
			return "y3dbf3345f267ae93308b0b04b009e4e";
		}

		public static string Value09()
		{
			return "y0481c49c4fdcadd121dce860502d022";
		}

		public static string Value10()
		{
			return "ya1ee02ay8y5a1e0ybeff8ab60e28yb4";
		}
	}
}
