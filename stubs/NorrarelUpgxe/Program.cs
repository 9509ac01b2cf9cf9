// Stand-in for the updater program that SysHandler.StartUpdate starts (FileConstants.UPDATE_EXE):
// the real one is a separate program that is not in this source. It downloads and installs nothing.
using System;

namespace NorrarelUpgxe
{
    internal static class Program
    {
        private static int Main()
        {
            Console.WriteLine("NorrarelUpgxe: updater stand-in started; nothing is downloaded or installed.");
            return 0;
        }
    }
}
