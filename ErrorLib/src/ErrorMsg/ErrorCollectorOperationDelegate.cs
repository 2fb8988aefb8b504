/*
 * Declares a delegate type for methods that take no arguments and return nothing.
 */
namespace ErrorLib.ErrorMsg; 

public delegate void ErrorCollectorOperationDelegate();
