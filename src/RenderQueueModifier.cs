/*
 * Keeps every cached renderer one render-queue slot after or before its parent UIPanel's starting
 * queue. FixedUpdate first finds the panel by ID, then by searching parents. It caches the child
 * renderers once. It rewrites their material queues only when the panel's starting queue changes.
 */
using UnityEngine;

public class RenderQueueModifier : MonoBehaviour {
	public 	enum	RenderType
	{
		FRONT   = 0,
		BACK      = 1,
	};
	
	Renderer[] _renderers;
	int _lastQueue;
	public RenderType   m_FrontOrBack = RenderType.FRONT;
	public UIPanel m_pParentPanel;
    public int m_ParentPanelGUIIndex = 0;
	public int	m_CurRenderQueue;
	float		m_UpdateTime;

	public	bool	m_NewMaterial = false;

	void FixedUpdate ()
	{
		if (!gameObject.activeSelf)
		{
			return;
		}
		if (m_pParentPanel == null)
		{
            if (m_ParentPanelGUIIndex != 0)
            {
                m_pParentPanel = NGUI_IDManager.FindInID<UIPanel>(m_ParentPanelGUIIndex);
            }
			if (m_pParentPanel == null)
			{
				m_pParentPanel = NGUITools.FindInParents<UIPanel>(gameObject);
			}
		}
		
		if (m_pParentPanel == null)
		{
			return;
		}
		if (_renderers == null)
			_renderers = GetComponentsInChildren<Renderer>();
		// For example, a starting queue of 3000 gives 3001 for FRONT and 2999 for BACK.
		if (_renderers != null && _lastQueue != m_pParentPanel.startingRenderQueue)
		{
			_lastQueue = m_pParentPanel.startingRenderQueue;
			foreach(Renderer renderer in _renderers)
			{
				if (m_FrontOrBack == RenderType.FRONT)
				{
					m_CurRenderQueue = _lastQueue + 1; 
				}
				else
				{
					m_CurRenderQueue = _lastQueue - 1; 	
				}
				if (renderer != null)
				{
					renderer.material.renderQueue = m_CurRenderQueue;
				}
			}
		}
	}
}
