/*
 * Strips accents by decomposing text into base letters and combining marks, then dropping the
 * marks; for example, "Múltipla" becomes "Multipla".
 */
using System.Globalization;
using System.Linq;
using System.Text;

namespace PriraTia.LorriNix.Util
{
    public static class TextHelper
    {
        public static string RemoveAccents(string text)
        {
            return new string(text.Normalize(NormalizationForm.FormD)
                .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray());
        }
    }
}
