/*
 * Starts the desktop app by building a session and opening the main leads window on the given site
 * or the default one.
 */
using System;
using System.Windows.Forms;

namespace Obsalin
{
    internal static class Program
    {
        /// <summary>
        /// args[0] is the site's address.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            string site = args.Length > 0 ? args[0] : "https://www.propertypal.com";
            // The first argument is the session code, which the tests show as the prefix of the
            // session's saved .json files.
            var session = new AppSession("propertypal", "PropertyPal", new AppSettings());
            Application.EnableVisualStyles();
            Application.Run(new FrmPropertypalCom(session, site));
        }
    }
}
