/*
 * Shows this object's particle renderers only while the parent UIPanel's alpha is exactly 1. Start
 * finds the panel and particle systems, and Update reapplies visibility only when the alpha
 * changes.
 */
using UnityEngine;

public class PanelAlphaParticleInActive : MonoBehaviour
{
	public UIPanel m_ParentPanel = null;
	/// <summary>
	/// Starts at -1, outside the alpha range, so the first Update always applies a state.
	/// </summary>
	float	m_OldAlpha = -1;
	public ParticleSystem[]	m_Particles = null;
	
	void	Start()
	{
		if (m_ParentPanel == null)
		{
			m_ParentPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		}
		m_Particles = gameObject.GetComponents<ParticleSystem>();
	}
	
	void	Update()
	{
		if (m_ParentPanel != null && m_ParentPanel.alpha != m_OldAlpha)
		{
			m_OldAlpha = m_ParentPanel.alpha;
			if (m_ParentPanel.alpha != 1.0f)
			{
				for (int i = 0; i < m_Particles.Length; i++)
				{
					m_Particles[i].renderer.enabled = false;
				}
			}
			else
			{
				for (int i = 0; i < m_Particles.Length; i++)
				{
					m_Particles[i].renderer.enabled = true;
				}
			}
		}	
	}
}
