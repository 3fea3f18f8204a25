using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies are made active once so their Awake runs, then kept inactive until popped. An empty
/// pool grows by growCnt copies.
/// </summary>
public class ObjectPool<T> where T : Component
{
    private T prefab;
    private string name;
    private Transform parent;
    private int growCnt;
    private Stack<T> pool = new Stack<T>();

    public ObjectPool(T prefab, string name, Transform parent, int initCnt, int growCnt)
    {
        this.prefab = prefab;
        this.name = name;
        this.parent = parent;
        this.growCnt = growCnt;
        Grow(initCnt);
    }

    private void Grow(int cnt)
    {
        for (int i = 0; i < cnt; i++)
        {
            T obj = Object.Instantiate(prefab, parent);
            obj.gameObject.name = name;
            obj.gameObject.SetActive(true);
            Push(obj);
        }
    }

    public T Pop(bool active = true)
    {
        if (pool.Count == 0)
            Grow(growCnt);

        T obj = pool.Pop();
        obj.gameObject.SetActive(active);
        return obj;
    }

    public void Push(T obj)
    {
        obj.gameObject.SetActive(false);
        pool.Push(obj);
    }
}
