// Stand-in for the host's UI message box (VisualComponents.UX.Shared.VcMessageBox): it writes the message to the
// console.
using System;

namespace VisualComponents.UX.Shared
{
    public static class VcMessageBox
    {
        public static void Show(string message, bool isError)
        {
            Console.WriteLine((isError ? "Error: " : string.Empty) + message);
        }
    }
}
