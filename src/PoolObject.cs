/*
 * Keeps a stack of inactive objectPrefab instances parented to this object, filled with poolCount
 * copies in Start. The parameterless getPoolItem activates the top item, or instantiates a new one
 * when the stack is empty. The other overloads set scale or parent on a popped item. TakeBack
 * deactivates an object and pushes it, so it is the next one handed out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolObject : MonoBehaviour {

    public int poolCount;
    public GameObject objectPrefab;
    public Stack<GameObject> objectList;
    // Use this for initialization
    void Start () {

        // The stack is created here and not at its declaration, so every pool method needs Start
        // to have run first.
        objectList = new Stack<GameObject>();

        for(int i=0;i<poolCount; i++)
        {
            GameObject _tmp = Instantiate(objectPrefab);
            _tmp.SetActive(false);
            _tmp.transform.SetParent(transform);
            objectList.Push(_tmp);
        }
	}


    public GameObject getPoolItem()
    {

       GameObject _tmp = null;
        if (objectList.Count > 0)
        {


             _tmp = objectList.Pop();
            _tmp.SetActive(true);
            
            return _tmp;
        }
        
        // An instance made here joins the stack only when it is later passed to TakeBack.
        _tmp= Instantiate(objectPrefab);
        _tmp.SetActive(true);
        _tmp.transform.SetParent(transform);
        
        return _tmp;

    }

    public void TakeBack(GameObject obj)
    {
        objectList.Push(obj);
        obj.SetActive(false);

    }

    public GameObject getPoolItem(Vector2 localScale)
    {
        // Unlike the parameterless overload, this does not grow the pool: an empty pool returns
        // null.
        GameObject _obj = objectList.Count > 0 ? objectList.Pop() : null;
        if(_obj!=null)
        {
            _obj.transform.localScale = localScale;
            _obj.SetActive(true);
        }

        return _obj;
    }

    public GameObject getPoolItem(Transform _parent)
    {
        // An empty pool returns null, as the overload above does.
        GameObject _obj = objectList.Count > 0 ? objectList.Pop() : null;
        
        
        if(_obj!=null)
        {
            _obj.transform.parent = _parent;
            _obj.SetActive(true);
        }

        return _obj;
    }
}
