/*
 * Lets the object be dragged with the left mouse button, keeping it at the camera depth it had
 * when grabbed. OnMouseDown runs as a coroutine that follows the cursor until the button is
 * released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Drag : MonoBehaviour
{
    private Vector3 m_Offset;
    private Vector3 m_TargetScreenVec;

    IEnumerator OnMouseDown()
    {
        // The screen depth is recorded so the cursor is projected back at the same distance. The
        // offset keeps the grab point under the cursor instead of snapping the pivot to it.
        m_TargetScreenVec = Camera.main.WorldToScreenPoint(this.transform.position);
        //求偏移量
        m_Offset = this.transform.position - Camera.main.ScreenToWorldPoint(
            new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_TargetScreenVec.z));
        while (Input.GetMouseButton(0))
        {
            this.transform.position = Camera.main.ScreenToWorldPoint(
                new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_TargetScreenVec.z)) + m_Offset;
            // Moves once per physics step.
            yield return new WaitForFixedUpdate();
        }
    }
}
