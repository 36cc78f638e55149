/// <summary>
/// Holds obj with a reference count. AddRef increments it, and DecRef decrements it and calls
/// onDestroy when the count reaches zero or below, returning true. forceDestroy calls onDestroy
/// regardless of the count. DecRef on a fresh object takes the count to -1 and destroys.
/// </summary>
public class RefCountObj<T>
{
    int refCount = 0;
    public object data;

    public T obj
    {
        get;
        set;
    }

    public int RefCont
    {
        get
        {
            return refCount;
        }
    }

    public void AddRef()
    {
        refCount++;
    }

    public bool DecRef()
    {
        refCount--;

        if (refCount <= 0)
        {
            onDestroy(obj);
            return true;
        }
        return false;
    }

    /// <summary>强制销毁，不管引用计数是多少</summary>
    public void forceDestroy()
    {
        onDestroy(obj);
    }


    protected virtual void onDestroy(T obj)
    {
    }
}
