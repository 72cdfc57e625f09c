/*
 * Groups four public boolean flags, all false until set elsewhere.
 */
using UnityEngine;

class INLOOPSTATE
{
    public bool m_Retry = false;
    public bool m_NextStage = false;
    public bool m_PauseStart = false;
    public bool m_PauseStop = false;
}
