/*
 * Gives a subclass one shared instance per T that survives scene loads. Instance finds an existing
 * T, or creates a hidden, unsaved object holding one. Awake keeps the first instance and destroys
 * the GameObject of any later copy, so subclasses that override Awake must call the base.
 */
using System;
using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (SingeltonBase<T>._instance == null)
            {
                SingeltonBase<T>._instance = (UnityEngine.Object.FindObjectOfType(typeof(T)) as T);
                if (SingeltonBase<T>._instance == null)
                {
                    // AddComponent runs the new component's Awake before this assignment, so Awake
                    // has already stored this same object.
                    SingeltonBase<T>._instance = (new GameObject
                    {
                        hideFlags = HideFlags.HideAndDontSave
                    }.AddComponent(typeof(T)) as T);
                }
            }
            return SingeltonBase<T>._instance;
        }
    }

    public virtual void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
        if (SingeltonBase<T>._instance == null)
        {
            SingeltonBase<T>._instance = (this as T);
        }
        else if (SingeltonBase<T>._instance != this)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
