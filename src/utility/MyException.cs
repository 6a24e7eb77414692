/*
 * Exception carrying only a message; the tests expect it when no usable ticket exists.
 */
using System;

namespace NewMem.utility
{
    public class MyException : Exception
    {
        public MyException(string message) : base(message)
        {
        }
    }
}
