/// <summary>
/// The argument of a DataEventHandlerFunction.
/// </summary>
public class CEvent
{
}
