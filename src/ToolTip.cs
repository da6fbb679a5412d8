/*
 * Sets its GameObject active at Start only when m_disableOnStart is false.
 */
using UnityEngine;

public class ToolTip : MonoBehaviour {
    public bool m_disableOnStart = true;

    void Start () {
        this.gameObject.SetActive(!m_disableOnStart);
	}
	
	
}
