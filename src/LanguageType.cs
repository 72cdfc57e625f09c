/// <summary>
/// The language columns of the text tables, in table order.
/// </summary>
public enum LanguageType
{
	Kor = 0,
	Eng = 1,
	Jap = 2
}
