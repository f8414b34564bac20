// Stand-in for the host CAD program's API: only the members that the plug-in calls.
// There is no other language here, so nothing is translated.
using System.Windows.Forms;
namespace CamBam.Util
{
    public class TextTranslation
    {
        public static string Translate(string text)
        {
            return text;
        }
        public static void Translate(Form form)
        {
        }
    }
}
