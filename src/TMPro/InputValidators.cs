/*
 * Provides two TextMeshPro input validators. Both append the typed character to the end of the
 * text themselves and return char 0 to reject it. The digit validator accepts only 0–9. The phone
 * validator also accepts only digits, but builds the "(ddd) ddd-dddd" punctuation around them as
 * they are typed.
 */
using TMPro;
using UnityEngine;

namespace TMPro
{

	[System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // The character is appended at the end of text, whatever pos was, and pos only moves
            // forward by one.
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }


	[System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
			Debug.Log("Trying to validate...");
            // A non-digit is rejected before text or pos is touched.
            if (ch < '0' || ch > '9') { return (char)0; }

            int length = text.Length;
            // The loop runs i from 0 to length, but only the pass where i == length appends
            // anything. Earlier passes just overwrite pos, so the final caret comes from the case
            // that matches the current length. Example: "(12" has length 3, so case 3 turns it
            // into "(123) " with pos 6.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        // An empty text gets the opening parenthesis with the first digit: typing
                        // 5 gives "(5" with pos 2.
                        if (i == length) { text = "(" + ch; }
                        pos = 2;
                        break;
                    case 1:
                        if (i == length) { text += ch; }
                        pos = 2;
                        break;
                    case 2:
                        if (i == length) { text += ch; }
                        pos = 3;
                        break;

                    case 3:
                        if (i == length) { text += ch + ") "; }
                        pos = 6;
                        break;
                    case 4:
                        // Cases 4, 5 and 9 handle text that ends where a separator should be. For
                        // example, "(123" gains ") " before the digit, and "(123)" gains only the
                        // space.
                        if (i == length) { text += ") " + ch; }
                        pos = 7;
                        break;
                    case 5:
                        if (i == length) { text += " " + ch; }
                        pos = 7;
                        break;
                    case 6:
                        if (i == length) { text += ch; }
                        pos = 7;
                        break;

                    case 7:
                        if (i == length) { text += ch; }
                        pos = 8;
                        break;
                    case 8:
                        // "(123) 45" has length 8, so typing 6 gives "(123) 456-" with pos 10.
                        // Each later digit then fills the last four places, up to 14 characters.
                        if (i == length) { text += ch + "-"; }
                        pos = 10;
                        break;
                    case 9:
                        if (i == length) { text += "-" + ch; }
                        pos = 11;
                        break;
                    case 10:
                        if (i == length) { text += ch; }
                        pos = 11;
                        break;

                    case 11:
                        if (i == length) { text += ch; }
                        pos = 12;
                        break;
                    case 12:
                        if (i == length) { text += ch; }
                        pos = 13;
                        break;
                    case 13:
                        if (i == length) { text += ch; }
                        pos = 14;
                        break;

                    // At 14 characters or more, no case matches the length, so text stays
                    // unchanged. pos keeps 14 from the case 13 pass, and ch is still returned.
                    default:
                        break;

                }



            }

            return ch;
        }
    }
}
