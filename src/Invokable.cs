/*
 * A method that Invoker runs later.
 */
public delegate void Invokable();
