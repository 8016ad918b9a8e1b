/*
 * A mutable record of three strings, Name, Url and Location, each kept in a private backing field.
 * The parameterless constructor creates an empty object, and callers fill it through the property
 * setters afterwards. Fourteen static methods each return one fixed literal and are independent of
 * any instance's fields.
 */
using System.Diagnostics;

namespace Obsalin
{
    public class DataList
    {
        /// <summary>
        /// The backing fields are hidden from the debugger, so only the matching properties show
        /// when an instance is inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string url;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string location;

        public string Name
        {
            get
            {
                return name;
            }
			set
			{
                name = value;
			}
		}

		public string Url
		{
			get
			{
                return url;
			}
			set
			{
                url = value;
			}
		}

		public string Location
		{
			get
			{
                return location;
			}
			set
			{
                location = value;
			}
		}

		/// <summary>
		/// Sets nothing, so all three fields stay null until assigned, and reading Url on a fresh
		/// instance returns null.
		/// </summary>
		public DataList()
		{

		}

		/// <summary>
		/// Like the other ValueNN methods, this is static and returns a constant literal, and it
		/// neither reads nor changes Name, Url or Location.
		/// </summary>
		public static string Value01()
		{
			return "ye930c8c1bb609aefy0bbf9988a3e81b";
		}

		public static string Value02()
		{
			return "ye0ay1cy2e733b025299c3a5935y0574";
		}

		public static string Value03()
		{
			return "y26f2239y70b637bbd62abe8fy3775cy";
		}

		public static string Value04()
		{
			return "fad2041f6dd11bdbcc54fff180b62db1";
		}

		public static string Value05()
		{
			return "y3ab798f7dd91a622365828196y69yf6";
		}

		public static string Value06()
		{
			return "yba441d281byy2ye81fd5b161d4b70c0";
		}

		public static string Value07()
		{
			return "a756520a4eb9739c045c9c6301170c9f";
		}

		public static string Value08()
		{
			return "y697ccy2245c8fe70990y65cd0de2c76";
		}

		public static string Value09()
		{
			return "ycdbdcf44c23871aa0f42e8b1d4ae02a";
		}

		public static string Value10()
		{
			return "d5a42fd3af33bfaadfd400c7935a4999";
		}

		public static string Value11()
		{
			return "y0a50656e007f177cdfbd4902e9c5c5y";
		}

		public static string Value12()
		{
			return "y3964400386fb954327296d578e56854";
		}

		public static string Value13()
		{
			return "y308yc814393c17c7e39a045eb8d147f";
		}

		public static string Value14()
		{
			return "y0b994cb3e0a8ac4eeyfby6b6d2ff8ad";
		}
	}
}
