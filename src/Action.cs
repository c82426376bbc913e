/*
 * Base component whose empty virtual startAction subclasses override to run their behaviour.
 */
using UnityEngine;

public class Action : MonoBehaviour
{
    public virtual void startAction()
    {
    }
}
