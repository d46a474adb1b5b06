/*
 * Turns a name into a form used for folder names: accents are stripped and spaces become
 * underscores, e.g. "Café Noir" becomes "Cafe_Noir".
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BL
{
    public class Diacritics
    {
        public static string RemoveDiacritics(string stIn)
        {
            // FormD splits "é" into "e" plus a combining accent of category NonSpacingMark, which
            // the loop drops; FormC then recombines what remains.
            string stFormD = stIn.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();
            
            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(stFormD[ich]);
                }
            }
            //WERE: we add string replace, 'cause to print is not printed
            return sb.ToString().Normalize(NormalizationForm.FormC).Replace(" ", "_");
        }
    }
}
