// Stand-in for UnityEngine.TouchScreenKeyboard: there is no keyboard, so an opened one is done at once.
namespace UnityEngine
{
	public enum TouchScreenKeyboardType
	{
		Default,
		ASCIICapable,
		NumbersAndPunctuation,
		URL,
		NumberPad,
		PhonePad,
		NamePhonePad,
		EmailAddress
	}

	public class TouchScreenKeyboard
	{
		/// <summary>What the user types into the next keyboard that opens (host/tests); null: nothing typed.</summary>
		public static string typedText;

		string mText;
		string mTyped;

		TouchScreenKeyboard(string text)
		{
			mText = text;
			mTyped = typedText;
			typedText = null;
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			return new TouchScreenKeyboard(text ?? string.Empty);
		}

		/// <summary>The typed text if the user typed one, else the text the game set.</summary>
		public string text
		{
			get { return mTyped ?? mText; }
			set { mText = value ?? string.Empty; }
		}

		public bool done
		{
			get { return true; }
		}

		public bool wasCanceled
		{
			get { return false; }
		}

		public bool active
		{
			get { return false; }
		}
	}
}
