using System.Globalization;

namespace Tools.PatchLibrary
{
    // The manifest reader's string table; Program sets its culture.
    internal class strings
    {
        internal static CultureInfo Culture { get; set; }
    }
}
