using System;
using System.Linq;

namespace Launcher.Common.DeepLinking
{
    /// <summary>
    /// Finds the deep link in the command line: the first argument after the executable's path that is an
    /// absolute URI and not a file path.
    /// </summary>
    public class DeepLinkArgumentDetector
    {
        private readonly string[] args;

        public DeepLinkArgumentDetector(string[] args)
        {
            this.args = args;
        }

        public string GetDeepLinkArgument()
        {
            return args.Skip(1).FirstOrDefault(arg => Uri.TryCreate(arg, UriKind.Absolute, out Uri uri) && !uri.IsFile);
        }
    }
}
