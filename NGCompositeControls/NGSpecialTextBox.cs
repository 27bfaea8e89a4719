using System.Windows.Controls;

namespace NGCompositeControls
{
    /// <summary>
    /// A text box for values that may hold control characters. RawData is the value; the box shows
    /// each control character by its caption (see SpecialCharacterMap), and typing edits the shown
    /// text, from which RawData is read back.
    /// </summary>
    public class NGSpecialTextBox : TextBox
    {
        private SpecialCharacterMap _Map = new SpecialCharacterMap();

        /// <summary>
        /// The raw characters of the value.
        /// </summary>
        public string RawData
        {
            get { return this._Map.ToRaw(this.Text); }
            set { this.Text = this._Map.ToDisplay(value); }
        }

        /// <summary>
        /// Inserts the character at the caret, shown by its caption. The description is the
        /// character's long name; the box shows only the caption.
        /// </summary>
        public void InsertSpecialChracter(char character, string caption, string description)
        {
            this._Map.SetCaption(character, caption);

            int caretIndex;
            this.Text = this._Map.InsertCharacter(this.Text, this.CaretIndex, character, out caretIndex);
            this.CaretIndex = caretIndex;
        }
    }
}
