// Stand-in for NGUI's UILabel: keeps its text; no font, so the natural size is estimated from the characters.
public class UILabel : UIWidget
{
	public string text = string.Empty;
	public bool applyGradient;
	public int fontSize = 16;

	/// <summary>
	/// Each character counts as half the font size wide and each line as the font size high.
	/// </summary>
	public void AssumeNaturalSize()
	{
		string[] lines = (text ?? string.Empty).Split('\n');
		int longest = 0;
		foreach (string line in lines)
			if (line.Length > longest) longest = line.Length;
		SetDimensions(longest * fontSize / 2, lines.Length * fontSize);
	}
}
