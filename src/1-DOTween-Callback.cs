/// <summary>
/// Shared callback delegates with zero to three arguments.
/// </summary>
public delegate void Callback1();
public delegate void Callback1<T> (T arg1);
public delegate void Callback1<T,U> (T arg1,U arg2);
public delegate void Callback1<T,U,V> (T arg1,U arg2,V arg3);
