/*
 * Base for delayed reactions. CallInit must run first to build the delay, and CallReaction then
 * runs React after that delay, on the caller's coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Reaction : MonoBehaviour
{
    public float delay;
    protected WaitForSeconds wait;

    public void CallReaction(MonoBehaviour mono)
    {
        mono.StartCoroutine(ReactCoroutine());
    }

    protected IEnumerator ReactCoroutine()
    {
        // Null before CallInit, which waits a single frame instead of the delay.
        yield return wait;
        React();
    }

    public void CallInit()
    {
        wait = new WaitForSeconds(delay);
        Init();
    }

    protected virtual void Init()
    {

    }

    protected abstract void React();
}
