using System.Globalization;

namespace Launcher.Common
{
    // The launcher's string table; Program sets its culture.
    internal class strings
    {
        internal static CultureInfo Culture { get; set; }
    }
}
