/// <summary>
/// One object of a map file: the arguments of Stage.ADDIngameObject.
/// </summary>
public class CreateObj
{
	public string _ObjType;
	public int _Type;
	public int _nX;
	public int _nY;
	public int _Level;
}
