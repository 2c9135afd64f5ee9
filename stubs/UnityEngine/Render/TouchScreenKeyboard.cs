// Stands in for UnityEngine.TouchScreenKeyboard: the on-screen keyboard is done once the player has typed a line (the typed commands set TouchScreenKeyboard.typedText).
namespace UnityEngine
{
    public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

    public class TouchScreenKeyboard
    {
        // The line the player typed for the open keyboard; taken (and cleared) by the keyboard that is waiting.
        public static string typedText;

        private string m_Text;
        private bool m_Done;

        private TouchScreenKeyboard(string text)
        {
            m_Text = text ?? string.Empty;
        }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            return new TouchScreenKeyboard(text);
        }

        public string text
        {
            get { take(); return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public bool done
        {
            get { take(); return m_Done; }
        }

        public bool wasCanceled
        {
            get { return false; }
        }

        private void take()
        {
            if (m_Done || typedText == null) return;
            m_Text = typedText;
            typedText = null;
            m_Done = true;
        }
    }
}
