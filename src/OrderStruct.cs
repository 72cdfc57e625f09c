/// <summary>
/// Holds an order state, target map position and three integers.
/// </summary>
public class OrderStruct
{
	public OBJECTSTATE m_Order;
	public XY_INT_POSITION m_TargetPos = new XY_INT_POSITION();
	public bool m_isCompleteDelete;

	public int Value1 = 0;
	public int Value2 = 0;
	public int Value3 = 0;
}
