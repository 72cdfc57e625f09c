using UnityEngine;
/// <summary>
/// One stat row in the upgrade preview, with an optional added value and a sale price.
/// </summary>
public class WeaponUpgradeStatPreview : MonoBehaviour
{
	public UILabel m_StatTypeLabel;						// 스텟 타입
	public UILabel m_StatValueLabel;					// 스텟 값
	public UILabel m_AddStatValueLabel;					// 추가 될 스텟 값
	public UILabel m_SellPriceTextLabel;				// 재료 판매 가격 정보 텍스트
	public UILabel m_SellPriceLabel;					// 재료 판매 가격

	public void SetData(string _ValueTypeString, int _Value, int _AddValue, float _MultipleAddValue)
	{
		m_StatTypeLabel.text = _ValueTypeString;
		m_StatValueLabel.text = string.Format("{0:N0}", _Value);

		// 스텟 미리보기에서는 이 부분이 null입니다.
		if (m_AddStatValueLabel != null)
		{
			m_AddStatValueLabel.text = string.Empty;
			if (_AddValue != 0)
			{
				// The added value shows only when it is non-zero, for example "(+1,200)".
				m_AddStatValueLabel.text = string.Format("(+{0:N0})", _AddValue);
			}
		}

		// 판매 가격
		// 곱하여 1자리 숫자까지 표현합니다.
		// 판매 가격은 %를 생략하고 10을 곱합니다.
		int iSalePrice = (int)(_MultipleAddValue * 10);
		m_SellPriceLabel.text = string.Format("[00FF37]{0:N0} [fff200]G", iSalePrice);
	}


	void Start()
	{
	}

	void Update()
	{
	}
}
