/*
 * Shares one stored value: every holder of this instance sees whatever Set last stored.
 */
using System;
using UnityEngine;

public class DelegateReference<Type>
{
    Type _delegate;

    public DelegateReference(Type del)
    {
        Set(del);
    }

    public void Set(Type del)
    {
        _delegate = del;
    }

    public Type Get()
    {
        return _delegate;
    }
}
