/*
 * Shared callback delegate types: a no-argument callback, single-value callbacks for common
 * primitive and Unity types, and a parameterless predicate returning bool.
 */
using System;

public delegate void CallbackEmpty();

public delegate void CallbackBoolean(bool flag);

public delegate void CallbackInt(int value);
public delegate void CallbackFloat(float value);
public delegate void CallbackString(string msg);
public delegate void CallbackObject(System.Object obj);
public delegate void CallbackLong(System.Int64 value);
public delegate void CallbackTexture(UnityEngine.Texture texture);
public delegate void CallbackGameObject(UnityEngine.GameObject obj);

public delegate bool CallbackConditionChecker();
