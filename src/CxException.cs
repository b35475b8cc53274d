/*
 * Raised when an assembly does not hold exactly one matching class.
 */
using System;

namespace Cx
{
    public class CxException : ApplicationException
    {
        public CxException(string msg) : base(msg)
        {
        }
    }
}
