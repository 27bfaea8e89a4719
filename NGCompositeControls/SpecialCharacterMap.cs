using System.Collections.Generic;
using System.Text;

namespace NGCompositeControls
{
    /// <summary>
    /// How NGSpecialTextBox shows raw characters: a control character (or one given a caption) is
    /// shown as its caption in angle brackets, such as "&lt;CR&gt;"; any other character as itself.
    /// The control characters start with their ASCII names until a caption is set.
    /// </summary>
    public class SpecialCharacterMap
    {
        private static readonly string[] AsciiNames = new string[]
        {
            "NUL", "SOH", "STX", "ETX", "EOT", "ENQ", "ACK", "BEL", "BS", "HT", "LF", "VT", "FF", "CR", "SO", "SI",
            "DLE", "DC1", "DC2", "DC3", "DC4", "NAK", "SYN", "ETB", "CAN", "EM", "SUB", "ESC", "FS", "GS", "RS", "US"
        };

        private Dictionary<char, string> _Tokens = new Dictionary<char, string>();
        private Dictionary<string, char> _Characters = new Dictionary<string, char>();

        public SpecialCharacterMap()
        {
            for (int i = 0; i < AsciiNames.Length; i++)
            {
                this.SetCaption((char)i, AsciiNames[i]);
            }
            this.SetCaption((char)0x7F, "DEL");
        }

        /// <summary>
        /// Shows the character by this caption from now on.
        /// </summary>
        public void SetCaption(char character, string caption)
        {
            string oldToken;
            if (this._Tokens.TryGetValue(character, out oldToken))
            {
                this._Characters.Remove(oldToken);
            }

            string token = "<" + caption + ">";
            this._Tokens[character] = token;
            this._Characters[token] = character;
        }

        public string ToDisplay(string raw)
        {
            StringBuilder display = new StringBuilder();
            foreach (char character in raw)
            {
                string token;
                display.Append(this._Tokens.TryGetValue(character, out token) ? token : character.ToString());
            }
            return display.ToString();
        }

        public string ToRaw(string display)
        {
            StringBuilder raw = new StringBuilder();
            foreach (Segment segment in this.Parse(display))
            {
                raw.Append(segment.Character);
            }
            return raw.ToString();
        }

        /// <summary>
        /// Inserts the character at the caret of the displayed text (after the caption the caret is
        /// in, if any) and returns the new displayed text with the caret after the insertion.
        /// </summary>
        public string InsertCharacter(string display, int caretIndex, char character, out int newCaretIndex)
        {
            List<Segment> segments = this.Parse(display);
            StringBuilder raw = new StringBuilder();
            int position = 0;
            int rawIndex = 0;
            foreach (Segment segment in segments)
            {
                if (position < caretIndex)
                {
                    position += segment.Length;
                    rawIndex++;
                }
                raw.Append(segment.Character);
            }

            raw.Insert(rawIndex, character);
            string result = this.ToDisplay(raw.ToString());
            newCaretIndex = this.ToDisplay(raw.ToString(0, rawIndex + 1)).Length;
            return result;
        }

        /// <summary>
        /// A raw character and the length of its displayed form.
        /// </summary>
        private struct Segment
        {
            public char Character;
            public int Length;
        }

        /// <summary>
        /// Splits the displayed text into raw characters: "&lt;" up to the next "&gt;" is one character
        /// when it is a known caption token; any other character stands for itself.
        /// </summary>
        private List<Segment> Parse(string display)
        {
            List<Segment> segments = new List<Segment>();
            int index = 0;
            while (index < display.Length)
            {
                Segment segment = new Segment() { Character = display[index], Length = 1 };
                if (display[index] == '<')
                {
                    int close = display.IndexOf('>', index + 1);
                    char character;
                    if (close > index && this._Characters.TryGetValue(display.Substring(index, close - index + 1), out character))
                    {
                        segment.Character = character;
                        segment.Length = close - index + 1;
                    }
                }
                segments.Add(segment);
                index += segment.Length;
            }
            return segments;
        }
    }
}
