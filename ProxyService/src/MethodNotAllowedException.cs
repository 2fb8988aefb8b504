/*
 * Exception type with only a parameterless constructor, so it carries the default Exception
 * message.
 */
using System;

namespace ProxyService
{
  public class MethodNotAllowedException : Exception
  {
    public MethodNotAllowedException() : base() { }

  }
}
