/// <summary>
/// Ids of texts in the ErrorList table (600-604).
/// </summary>
public enum ErroList
{
	Current_Layer = 600,
	HOUR_ACCU = 601,
	Rainbow_Bug_ActiveText = 602,
	Clean_Bug_Return = 603,
	Clean_Bug_ActiveText = 604
}
