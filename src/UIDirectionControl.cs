/*
 * Each frame sets the object's world rotation to the parent's local rotation captured at Start, so
 * later parent turns don't rotate it.
 */
using UnityEngine;

public class UIDirectionControl : MonoBehaviour

{
    private Quaternion m_RelativeRotation;
    public bool m_UseRelativeRotation = true;  // fix rotation of object relative to parent


    private void Start()
    {
		m_RelativeRotation = transform.parent.localRotation;
	}


    private void Update()
    {
        if (m_UseRelativeRotation)
        {
            transform.rotation = m_RelativeRotation;
        }
    }
}
