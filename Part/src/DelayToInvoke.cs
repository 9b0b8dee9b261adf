/*
 * Coroutine helper that waits delaySeconds of scaled game time and then runs action once.
 */
using UnityEngine;
using System.Collections;
using System;

public class DelayToInvoke : MonoBehaviour
{

    public static IEnumerator DelayToInvokeDo(Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }

}
